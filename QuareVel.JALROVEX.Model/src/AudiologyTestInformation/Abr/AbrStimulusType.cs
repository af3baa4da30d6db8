/*
 * ABR stimulus types: Empty is 0, and the stimuli run consecutively from Click at 100 to
 * ToneBurst4000 at 111.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    public enum AbrStimulusType
    {
        Empty = 0,
        Click = 100,
        Chirp = 101,
        HiChirp = 102,
        LoChirp = 103,
        MidChirp = 104,
        ToneBurst500 = 105,
        ToneBurst750 = 106,
        ToneBurst1000 =107,
        ToneBurst1500 = 108,
        ToneBurst2000 = 109,
        ToneBurst3000 = 110,
        ToneBurst4000 = 111,
    }
}
