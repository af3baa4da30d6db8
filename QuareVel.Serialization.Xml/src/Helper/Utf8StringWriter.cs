/*
 * A StringWriter whose Encoding reports UTF-8, so XML written through it declares utf-8 rather
 * than utf-16.
 */
using System.IO;
using System.Text;

namespace QuareVel.Serialization.Xml.Helper;

internal class Utf8StringWriter : StringWriter
{
    public override Encoding Encoding => Encoding.UTF8;
}
