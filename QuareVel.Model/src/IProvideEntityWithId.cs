/*
 * Contract for entities that expose a Guid id and created and modified timestamps.
 */
#region

using System;

#endregion

namespace QuareVel
{
	public interface IProvideEntityWithId
	{
		Guid Id { get; set; }
		DateTime Created { get; set; }
		DateTime Modified { get; set; }
	}
}
