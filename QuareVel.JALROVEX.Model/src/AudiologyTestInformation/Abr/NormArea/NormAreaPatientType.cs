/*
 * Int-backed norm area patient types, with None at -1 just below NewBorn at 0.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea
{
    public enum NormAreaPatientType : int
    {
        None = -1,
        NewBorn = 0,
        Child2Month = 1,
        Child6Month =2,
        Child12Month =3,
        Adult = 4,
    }
}
