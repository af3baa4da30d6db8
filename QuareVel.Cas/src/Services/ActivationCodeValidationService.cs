/*
 * Validates an activation code by regenerating the expected one from the request code through the
 * creation service and comparing the two after uppercasing.
 */
using QuareVel.Cas.Contracts.Services;
using System;

namespace QuareVel.Cas.Services
{
    internal class ActivationCodeValidationService : IValidateActivationCodeService
    {
        private readonly ICreateActivationCodeService _activationCodeService;

        public ActivationCodeValidationService(ICreateActivationCodeService activationCodeService)
        {
            if (activationCodeService == null)
            {
                throw new ArgumentNullException(nameof(activationCodeService));
            }

            _activationCodeService = activationCodeService;
        }

        public bool IsValid(string requestCode, string activationCode)
        {
            // Blank input throws ArgumentNullException here, even for empty or whitespace strings,
            // whereas the creation service returns null for a blank request code.
            if (string.IsNullOrWhiteSpace(requestCode))
            {
                throw new ArgumentNullException(nameof(requestCode));
            }

            if (string.IsNullOrWhiteSpace(activationCode))
            {
                throw new ArgumentNullException(nameof(activationCode));
            }

            // Comparing uppercased values ordinally makes the check ignore the case of the
            // supplied activation code; zero means an exact match.
            var result = string.CompareOrdinal(_activationCodeService.Get(requestCode.ToUpper()), activationCode.ToUpper());
            return result == 0;
        }
    }
}
