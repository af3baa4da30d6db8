/*
 * Declares how NoraTestEntity objects are rebuilt from a manufacturer private data byte array plus
 * session and action metadata. Both methods take identical arguments.
 */
using System;
using System.Collections.Generic;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Serialization
{
	public interface IProvideNoahCustomizedDeserializationService
	{
		NoraTestEntity DeserializeSingleTest(DateTime noahSessionId, int noahActionId, DateTime noahActionGroup,
			string noahActionDescription, string noahActionUserInitials, DateTime noahActionCreateDate,
			byte[] manufacturerPrivateData);

		/// <summary>
		/// Takes the same inputs as DeserializeSingleTest but yields a sequence of entities from
		/// one byte array.
		/// </summary>
		IEnumerable<NoraTestEntity> DeserializeMultipleTests(DateTime noahSessionId, int noahActionId, DateTime noahActionGroup,
			string noahActionDescription, string noahActionUserInitials, DateTime noahActionCreateDate, 
			byte[] manufacturerPrivateData);
	}
}
