#region

using System;

#endregion

namespace QuareVel.CommentManagement.Model;

/// <summary>
/// Reusable comment text keyed by language. As IProvideEntityWithId it exposes Id, Created and
/// Modified. IsActive is nullable, so unset is a third state.
/// </summary>
public class PredefinedComment : Comment, IProvideEntityWithId
{
	#region Properties

	// Property signature required for NHibernate
	public virtual Guid Id { get; set; }

	// Property signature required for NHibernate
	public virtual string CommentLanguageId { get; set; }

	// Property signature required for NHibernate
	public virtual bool? IsActive { get; set; }

	// Property signature required for NHibernate
	public virtual Guid? UserAccountId { get; set; }
        
	// Property signature required for NHibernate
	public override DateTime? CreationDate { get; set; } = null;

	// Property signature required for NHibernate
	public virtual DateTime Created { get; set; }

	// Property signature required for NHibernate
	public virtual DateTime Modified { get; set; }

	#endregion
}
