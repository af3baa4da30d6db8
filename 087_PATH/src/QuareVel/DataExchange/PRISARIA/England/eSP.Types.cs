namespace QuareVel.DataExchange.PRISARIA.England {
    public class espSyncAllResponse { }
    public class eSPTestResults { }
    public class eSPTestResultType { }
    public class PatientType { }
    public class TestType { }
    public class FacilityDetails { }
    public class UserDetails { }
    public class DeviceDetails { }
    public class RiskFactor { }
}
