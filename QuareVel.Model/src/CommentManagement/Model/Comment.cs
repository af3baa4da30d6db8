/*
 * Base comment type whose creation date is serialized as a data member while Source is not.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

namespace QuareVel.CommentManagement.Model;

[DataContract]
public class Comment
{
	#region Properties

	[DataMember]
	public virtual DateTime? CreationDate { get; set; } = null;

	// ignore for datacontract
	public virtual object Source { get; set; } = null;

	#endregion
}
