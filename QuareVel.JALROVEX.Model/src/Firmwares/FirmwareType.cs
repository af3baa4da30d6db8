using System;
using System.Xml.Serialization;

namespace QuareVel.JALROVEX.Model.Firmwares
{
    /// <summary>
    /// The firmware description file (.XML) inside a firmware package, as FirmwareFileSchema.xsd
    /// describes it. Image holds the base64 firmware binary and CheckSum its MD5 hash.
    /// </summary>
    [XmlType(Namespace = FirmwareNamespace)]
    [XmlRoot("Firmware", Namespace = FirmwareNamespace, IsNullable = false)]
    public class FirmwareType
    {
        public const string FirmwareNamespace = "http://devices.example/Firmware";

        public string InstrumentType { get; set; }

        public string Version { get; set; }

        public string BuildNumber { get; set; }

        public string UrgentBelow { get; set; }

        public DateTime Date { get; set; }

        public LanguagePackType LanguagePack { get; set; }

        public string CheckSum { get; set; }

        public string Image { get; set; }
    }

    /// <summary>
    /// The language pack a firmware image carries: its identifier and the culture codes it holds.
    /// </summary>
    [XmlType(Namespace = FirmwareType.FirmwareNamespace)]
    public class LanguagePackType
    {
        [XmlAttribute]
        public string ID { get; set; }

        [XmlElement("LanguageCode")]
        public string[] LanguageCode { get; set; }
    }
}
