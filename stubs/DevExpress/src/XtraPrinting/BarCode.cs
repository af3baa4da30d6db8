// Plain stand-in for DevExpress (not served here): the bar code kinds a bar code control is set to; the
// control prints the text it encodes.
namespace DevExpress.XtraPrinting.BarCode;

public abstract class BarCodeGeneratorBase
{
}

public class Code128Generator : BarCodeGeneratorBase
{
}

public class Code39Generator : BarCodeGeneratorBase
{
	public bool CalcCheckSum { get; set; } = true;
}

public class Code93Generator : BarCodeGeneratorBase
{
	public bool CalcCheckSum { get; set; } = true;
}

public class Interleaved2of5Generator : BarCodeGeneratorBase
{
	public bool CalcCheckSum { get; set; } = true;
}

public enum QRCodeCompactionMode { AlphaNumeric, Byte, Numeric }

public class QRCodeGenerator : BarCodeGeneratorBase
{
	public QRCodeCompactionMode CompactionMode { get; set; }
}
