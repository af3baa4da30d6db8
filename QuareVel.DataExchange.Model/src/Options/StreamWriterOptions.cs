/*
 * Base writer options: appending is on by default, no end-of-file marker is set, and the encoding
 * is Encoding.Default, whose value depends on the runtime.
 */
using System.ComponentModel;
using System.Text;

namespace QuareVel.DataExchange.Model.Options
{
    public class StreamWriterOptions
    {
        [Localizable(false)]
        public string EndOfFileMarker { get; set; }

        public bool Append { get; set; }

        public Encoding Encoding { get; set; }

        public StreamWriterOptions()
        {
            Append          = true;
            Encoding        = Encoding.Default;
            EndOfFileMarker = null;
        }
    }
}
