/*
 * Holds one nullable configuration id, which the constructor sets to null.
 */
using System;

namespace QuareVel.TrackingManagement.Model;

public class TrackingSystemConfiguration
{
    public Guid? TrackingSystemConfigurationId { get; set; }

    public TrackingSystemConfiguration()
    {
        this.TrackingSystemConfigurationId = null;
    }
}
