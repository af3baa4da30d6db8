/*
 * Device ear codes, where BothEars (119) equals LeftEar (7) plus RightEar (112).
 */
namespace QuareVel.Algo3I.Contracts.Model;

public enum Algo3IDeviceEarCode
{
    LeftEar = 7,

    RightEar = 112,

    BothEars = 119,
}
