/*
 * Contract tying one Tag, and its TagId, to an entity of type T and its ReferenceId, with
 * timestamps.
 */
using System;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Model
{
	public interface ISupportEntityTagging<T>
	{
		Guid TagId { get; set; }

		Guid ReferenceId { get; set; }

		Guid? UserAccountId { get; set; }

		DateTime Created { get; set; }

		DateTime? Modified { get; set; }

		T Reference { get; set; }
        
		Tag Tag { get; set; }
	}
}
