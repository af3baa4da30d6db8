namespace QuareVel.Extensions;

public static class ColorExtensions
{
    /// <summary>
    /// Alpha is dropped because FromArgb(r, g, b) gives an opaque colour. Channels are truncated,
    /// not rounded: red from 0 to 255 at 0.5 gives 127.
    /// </summary>
    public static Color Lerp(this Color colour, Color to, float amount)
    {
        // start colours as lerp-able floats
        float sr = colour.R, sg = colour.G, sb = colour.B;

        // end colours as lerp-able floats
        float er = to.R, eg = to.G, eb = to.B;

        // lerp the colours to get the difference
        byte r = (byte)sr.Lerp(er, amount),
             g = (byte)sg.Lerp(eg, amount),
             b = (byte)sb.Lerp(eb, amount);

        // return the new colour
        return Color.FromArgb(r, g, b);
    }

    /// <summary> Lerps a <see cref="float"/> to another <paramref name="end"/> by the factor of <paramref name="amount"/>.</summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="amount"></param>
    /// <returns></returns>
    internal static float Lerp(this float start, float end, float amount)
    {
        // Amount is not clamped. Example: start 10, end 30, amount 0.25 gives 10 + 20 * 0.25 = 15.
        float difference = end - start;
        float adjusted = difference * amount;
        return start + adjusted;
    }
}
