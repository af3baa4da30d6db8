/*
 * Turns a raw probe type number into display text by passing it to the injected enum formatter
 * service as a ProbeType.
 */
namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;

using QuareVel.JALROVEX.Model.TransducerInformation;
using Extensions.Contracts.Services;

public static class TransducerTypeHelper
{
    public static string GetProbeTypeName(int? probeType, IProvideEnumFormatterService enumFormatterService)
    {
        var result = enumFormatterService.Format<ProbeType>(probeType);

        return result;
    }
}
