#region

using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.PatientManagement.Contracts.Model;

#endregion

namespace QuareVel.CommentManagement.Model;

/// <summary>
/// Free-text comment with a ReferenceId and an optional patient and test link. It may carry photo
/// bytes.
/// </summary>
[DebuggerDisplay("Comment {Id} {Text}")]
[DataContract]
[Serializable]
public class FreeTextComment : Comment, IProvideOptionalPatientReference, IProvideAdditionalTestDetailData
{
	#region Variables
        
#pragma warning disable SYSLIB0050 // Type or member is obsolete
	/// <summary>
	/// Backing store for PhotoRawData. The setter keeps the array reference as given.
	/// </summary>
	private byte[] _photoRawData;
#pragma warning restore SYSLIB0050 // Type or member is obsolete

	#endregion

	#region Properties

	// Property signature required for NHibernate
	public virtual Guid Id { get; set; }

	// Property signature required for NHibernate
	public virtual Guid ReferenceId { get; set; }
        
	// Property signature required for NHibernate
	public virtual Guid? PatientId { get; set; }

	// Property signature required for NHibernate
	public virtual Guid? AudiologyTestInformationId { get; set; }

	// Property signature required for NHibernate
	public virtual string Text { get; set; }

	// Property signature required for NHibernate
	public override DateTime? CreationDate { get; set; } = null;

	// Property signature required for NHibernate
	public virtual Guid? UserAccountId { get; set; }
        
	// Property signature required for NHibernate
	public virtual byte[] PhotoRawData
	{
		get => _photoRawData;
		set
		{
			_photoRawData = value;
			// HasPhoto follows the bytes: null or a zero-length array gives false, and one or more
			// bytes give true.
			HasPhoto = value is { Length: > 0 };
		}
	}

	// Property signature required for NHibernate
	public virtual DateTime Created { get; set; }

	// Property signature required for NHibernate
	public virtual DateTime Modified { get; set; }
        
	/// <summary>
	/// The PhotoRawData setter assigns this, but it is public and not virtual. Setting it directly
	/// can disagree with the stored bytes until PhotoRawData is assigned again.
	/// </summary>
	public bool HasPhoto { get; set; }

	#endregion
}
