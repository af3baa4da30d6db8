using System;

namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// One performed audiology test; the test kind is given by its signature, the results by its detail record.
    /// </summary>
    public class AudiologyTestInformation
    {
        public virtual Guid Id { get; set; }

        public virtual Guid TestTypeSignature { get; set; }

        public virtual string TestName { get; set; }

        public virtual TestInformationBase DetailInformation { get; set; }
    }
}
