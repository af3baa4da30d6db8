/*
 * Settings applied when the application initializes: forced initialization, system language code
 * and tracking system id.
 */
using System;

namespace QuareVel.ApplicationManagement.Model;

public class ApplicationInitializationConfiguration
{
	public bool ForceInitialization { get; set; }
	public string SystemLanguageCode { get; set; }
	public Guid TrackingSystemId { get; set; }
}
