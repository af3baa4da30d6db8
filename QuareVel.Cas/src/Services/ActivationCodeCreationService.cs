/*
 * Derives a short activation code from a request code: the request code is salted, hashed with MD5
 * by the injected service, and four characters of the hash are picked in a fixed order.
 */
using QuareVel.Cas.Contracts.Services;
using QuareVel.Hashing.Md5.Contracts.Services;
using System;
using System.Linq;

namespace QuareVel.Cas.Services
{
    internal class ActivationCodeCreationService : ICreateActivationCodeService
    {
        private readonly Guid _salt = Guid.Parse("00000000-0000-0000-0000-000000000000");

        private readonly IProvideMd5HashComputationService _md5HashService;

        public ActivationCodeCreationService(IProvideMd5HashComputationService md5HashService)
        {
            _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
        }

        public string Get(string requestCode)
        {
            if (string.IsNullOrWhiteSpace(requestCode))
            {
                return null;
            }

            var md5Hash = _md5HashService.GetMd5Hash($"{requestCode}{_salt}");
            // Picks positions 3, 7, 14 and 6 in that order, so the hash needs at least 15
            // elements; the result is then uppercased.
            var activationCode = $"{md5Hash.ElementAt(3)}{md5Hash.ElementAt(7)}{md5Hash.ElementAt(14)}{md5Hash.ElementAt(6)}".ToUpper();
            return activationCode;
        }
    }
}
