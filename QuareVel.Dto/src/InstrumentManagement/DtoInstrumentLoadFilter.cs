/*
 * Holds filter criteria for loading instruments. The user and facility ids are collections, and
 * id, serial, manufacturer code, device type and access flag are single values. Every member can
 * be null.
 */
using QuareVel.InstrumentManagement.Model;
using System;
using System.Collections.Generic;

namespace QuareVel.Dto.InstrumentManagement
{
	/// <summary>
	/// DTO with filter data for load instruments.
	/// </summary>
	public class DtoInstrumentLoadFilter
	{
		public IEnumerable<Guid> UserIds { get; set; }
		public IEnumerable<Guid> FacilityIds { get; set; }
		public Guid? InstrumentId { get; set; }
		public string Serial { get; set; }
		public int? ManufacturerCode { get; set; }
		public int? DeviceType { get; set; }
		public bool? AccessPermissionFlag { get; set; }
	}
}
