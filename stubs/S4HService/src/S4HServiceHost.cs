// Stand-in for the England S4H web service, which can't be had here. It listens on this machine
// (HTTPS, self-signed certificate for localhost) and answers the SOAP operations of the DataUpload
// service: downloadSyncData hands back the users, devices, risk factors and facilities stored for
// the requesting site, uploadData checks and stores the test results, validateEquipment checks
// device codes against the stored devices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace S4HService;

/// <summary>The data the service keeps for one site.</summary>
public class S4HSite
{
    /// <summary>
    /// A background loop accepts each loopback TCP connection and serves it on its own task. Each
    /// connection gets TLS 1.2 with the embedded certificate, one HTTP request read by hand up to
    /// its Content-Length, one SOAP answer, and then the connection closes. Answer picks the
    /// operation from the first element of the SOAP body and passes the text of that element's
    /// first child element to the matching handler. Any exception is turned into a SOAP Client
    /// fault sent with status 500. Sites and the accepted results are read and written under one
    /// lock shared by the connection tasks. Uploaded results are stored only when every
    /// eSPTestResult in the message passes its checks, keyed by MessageRef so that a repeated
    /// reference replaces the earlier result.
    /// </summary>
    public string ManufacturerId { get; set; }
    public List<(string EspUserId, string ScreenerId)> Users { get; } = new();
    public List<(string EspDeviceCode, string DeviceName, string SerialNumber)> Devices { get; } = new();
    public List<(string RiskFactorId, string RiskFactorValue)> RiskFactors { get; } = new();
    public List<(string FacilityId, string FacilityName, string FacilityType)> Facilities { get; } = new();
}

public sealed class S4HServiceHost : IDisposable
{
    private const string ServiceNamespace = "http://www.myapp.org";
    private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace TestResultNamespace = "http://tempuri.org/XMLSchema.xsd";

    private readonly TcpListener _listener;
    private readonly X509Certificate2 _certificate;
    private readonly object _lock = new();
    private readonly Dictionary<string, XElement> _testResults = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Sites by site code.</summary>
    public Dictionary<string, S4HSite> Sites { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Starts listening on the loopback address; port 0 takes a free port.</summary>
    public S4HServiceHost(int port = 0)
    {
        using (var stream = typeof(S4HServiceHost).Assembly.GetManifestResourceStream("S4HService.localhost.pfx"))
        using (var memory = new MemoryStream())
        {
            stream.CopyTo(memory);
            _certificate = new X509Certificate2(memory.ToArray(), string.Empty, X509KeyStorageFlags.Exportable);
        }

        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Task.Run(AcceptLoop);
    }

    /// <summary>The address of the service, for the preset's S4H remote address.</summary>
    public string Address => $"https://localhost:{((IPEndPoint)_listener.LocalEndpoint).Port}/csp/esp/ProxyService.cls";

    /// <summary>The certificate the service presents, for a caller that trusts it.</summary>
    public X509Certificate2 Certificate => _certificate;

    /// <summary>The accepted test results (eSPTestResult elements) by message reference.</summary>
    public IReadOnlyDictionary<string, XElement> TestResults
    {
        get { lock (_lock) return new Dictionary<string, XElement>(_testResults, StringComparer.OrdinalIgnoreCase); }
    }

    public void Dispose() => _listener.Stop();

    private async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return; // stopped
            }

            _ = Task.Run(() => Serve(client));
        }
    }

    private void Serve(TcpClient client)
    {
        using (client)
        using (var ssl = new SslStream(client.GetStream()))
        {
            try
            {
                ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string line;
                ReadLine(ssl); // request line
                while (!string.IsNullOrEmpty(line = ReadLine(ssl)))
                {
                    var colon = line.IndexOf(':');
                    if (colon > 0)
                        headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }

                var length = headers.TryGetValue("Content-Length", out var text) ? int.Parse(text) : 0;
                var body = new byte[length];
                for (var read = 0; read < length;)
                {
                    var count = ssl.Read(body, read, length - read);
                    if (count <= 0)
                        break;
                    read += count;
                }

                var (status, answer) = Answer(Encoding.UTF8.GetString(body));
                var content = Encoding.UTF8.GetBytes(answer);
                var head = Encoding.ASCII.GetBytes(
                    $"HTTP/1.1 {status}\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
                ssl.Write(head);
                ssl.Write(content);
                ssl.Flush();
            }
            catch (Exception)
            {
                // The connection is dropped; the client reports the failure.
            }
        }
    }

    private static string ReadLine(Stream stream)
    {
        var bytes = new List<byte>();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
        {
            if (b != '\r')
                bytes.Add((byte)b);
        }

        return Encoding.ASCII.GetString(bytes.ToArray());
    }

    private (string status, string envelope) Answer(string request)
    {
        XElement operation;
        try
        {
            operation = XDocument.Parse(request).Root?.Element(XName.Get("Body", SoapNamespace))?.Elements().FirstOrDefault();
        }
        catch (Exception e)
        {
            return Fault("Client", e.Message);
        }

        var argument = (string)operation?.Elements().FirstOrDefault();
        try
        {
            switch (operation?.Name.LocalName)
            {
                case "downloadSyncData":
                    return Response("downloadSyncData", DownloadSyncData(argument));
                case "uploadData":
                    return Response("uploadData", UploadData(argument));
                case "validateEquipment":
                    return Response("validateEquipment", ValidateEquipment(argument));
                default:
                    return Fault("Client", $"Unknown operation '{operation?.Name.LocalName}'.");
            }
        }
        catch (Exception e)
        {
            return Fault("Client", e.Message);
        }
    }

    private string DownloadSyncData(string syncAllXml)
    {
        var request = XElement.Parse(syncAllXml);
        var messageRef = (string)request.Element("MessageRef");
        var siteCode = (string)request.Element("SiteCode");
        var manufacturerId = (string)request.Element("ManufacturerID");

        var response = new XElement("espSyncAllResponse",
            new XElement("MessageRef", messageRef),
            new XElement("MessageDateTime", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss")));

        S4HSite site;
        lock (_lock)
            Sites.TryGetValue(siteCode ?? string.Empty, out site);
        if (site == null || !string.Equals(site.ManufacturerId, manufacturerId, StringComparison.OrdinalIgnoreCase))
        {
            response.Add(new XElement("RequestResult", "fail"),
                new XElement("FailureReason", site == null ? $"Unknown site '{siteCode}'." : $"Unknown manufacturer '{manufacturerId}'."));
            return response.ToString(SaveOptions.DisableFormatting);
        }

        response.Add(new XElement("RequestResult", "pass"),
            new XElement("DeviceUsers", site.Users.Select(u =>
                new XElement("User", new XElement("espUserID", u.EspUserId), new XElement("ScreenerId", u.ScreenerId)))),
            new XElement("RiskFactors", site.RiskFactors.Select(r =>
                new XElement("RiskFactor", new XElement("RiskFactorId", r.RiskFactorId), new XElement("RiskFactorValue", r.RiskFactorValue)))),
            new XElement("ScreeningDevices", site.Devices.Select(d =>
                new XElement("Device", new XElement("espDeviceCode", d.EspDeviceCode), new XElement("DeviceName", d.DeviceName),
                    new XElement("SerialNumber", d.SerialNumber)))),
            new XElement("SiteFacilityData", site.Facilities.Select(f =>
                new XElement("Facility", new XElement("FacilityID", f.FacilityId), new XElement("FacilityName", f.FacilityName),
                    new XElement("FacilityType", f.FacilityType)))));
        return response.ToString(SaveOptions.DisableFormatting);
    }

    private string UploadData(string messageXml)
    {
        var results = XElement.Parse(messageXml).Elements(TestResultNamespace + "eSPTestResult").ToList();
        var messageRef = results.Select(r => (string)r.Element(TestResultNamespace + "MessageRef")).FirstOrDefault();

        var failures = new List<string>();
        if (results.Count == 0)
            failures.Add("No eSPTestResult.");
        foreach (var result in results)
        {
            var patient = result.Element(TestResultNamespace + "Patient");
            if (string.IsNullOrWhiteSpace((string)result.Element(TestResultNamespace + "MessageRef")))
                failures.Add("MessageRef is missing.");
            if (string.IsNullOrWhiteSpace((string)patient?.Element(TestResultNamespace + "NHSNumber")))
                failures.Add("Patient NHSNumber is missing.");
            var tests = patient?.Elements(TestResultNamespace + "Test").ToList() ?? new List<XElement>();
            if (tests.Count == 0)
                failures.Add("Test is missing.");
            if (tests.Any(t => string.IsNullOrWhiteSpace((string)t.Element(TestResultNamespace + "TestId"))
                               || string.IsNullOrWhiteSpace((string)t.Element(TestResultNamespace + "TestOutcome"))))
                failures.Add("TestId or TestOutcome is missing.");
        }

        if (failures.Count == 0)
        {
            lock (_lock)
            {
                foreach (var result in results)
                    _testResults[(string)result.Element(TestResultNamespace + "MessageRef")] = result;
            }
        }

        var acknowledgement = new XElement("espAcknowledgement",
            new XElement("MessageRef", messageRef),
            new XElement("ResultStatus", failures.Count == 0 ? "complete" : "failed"));
        if (failures.Count > 0)
            acknowledgement.Add(new XElement("FailureDetails", string.Join(" ", failures)));
        return acknowledgement.ToString(SaveOptions.DisableFormatting);
    }

    private string ValidateEquipment(string equipmentXml)
    {
        var codes = XElement.Parse(equipmentXml).DescendantsAndSelf()
            .Where(e => e.Name.LocalName == "espDeviceCode").Select(e => e.Value.Trim()).ToList();
        bool known;
        lock (_lock)
            known = codes.Count > 0 && codes.All(c => Sites.Values.Any(s => s.Devices.Any(d => d.EspDeviceCode == c)));
        return new XElement("espEquipmentValidation", new XElement("ResultStatus", known ? "pass" : "fail"))
            .ToString(SaveOptions.DisableFormatting);
    }

    private static (string, string) Response(string operation, string resultXml)
    {
        XNamespace service = ServiceNamespace;
        var envelope = new XElement(XName.Get("Envelope", SoapNamespace),
            new XAttribute(XNamespace.Xmlns + "soap", SoapNamespace),
            new XElement(XName.Get("Body", SoapNamespace),
                new XElement(service + (operation + "Response"),
                    new XElement(service + (operation + "Result"), resultXml))));
        return ("200 OK", new XDeclaration("1.0", "utf-8", null) + envelope.ToString(SaveOptions.DisableFormatting));
    }

    private static (string, string) Fault(string code, string message)
    {
        var envelope = new XElement(XName.Get("Envelope", SoapNamespace),
            new XAttribute(XNamespace.Xmlns + "soap", SoapNamespace),
            new XElement(XName.Get("Body", SoapNamespace),
                new XElement(XName.Get("Fault", SoapNamespace),
                    new XElement("faultcode", "soap:" + code),
                    new XElement("faultstring", message))));
        return ("500 Internal Server Error", envelope.ToString(SaveOptions.DisableFormatting));
    }
}
