/*
 * Holds one frequency, one level and their MagicSingleTestResult; the constructor sets all three,
 * and the private setters mean code outside the class cannot change them.
 */
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;

namespace QuareVel.AudiologyTestManagement.Model.Magic.Screen
{
    public class MagicScreenPoint
    {
        public int Frequency { get; private set; }

        public int Level { get; private set; }

        public MagicSingleTestResult Result { get; private set; }

        public MagicScreenPoint(int frequency, int level, MagicSingleTestResult result)
        {
            Frequency = frequency;
            Level = level;
            Result = result;
        }
    }
}
