/*
 * Turns an integer of packed ABR option bits into one line of display text. The value is cast to
 * the AbrOptions flag enum, and every defined enum member that is set in it is looked up in the
 * static resource service. Each resource string that is found is appended, separated by ", ".
 */
using System;
using System.Linq;
using System.Text;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Extensions;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.TestViewer.Abr.Services
{
    public class AbrOptionsTextProviderService : IProvideAbrOptionsTextService
    {
        private readonly IProvideStaticResourcesService _staticResourceService;

        public AbrOptionsTextProviderService([NotNull] IProvideStaticResourcesService staticResourceService)
        {
            if (staticResourceService == null) throw new ArgumentNullException(nameof(staticResourceService));

            _staticResourceService = staticResourceService;
        }

        public string Get(int? encodedAbrOptions)
        {
            const string separator = ", ";

            // A null input is treated as 0, meaning no option bits are set.
            AbrOptions abrOptions = (AbrOptions) (encodedAbrOptions ?? 0);

            StringBuilder sb = new StringBuilder();

            foreach (AbrOptions currentAbrOption in typeof(AbrOptions).GetEnumValues().Cast<AbrOptions>())
            {
                // Options that have no resource string are skipped, so the result can be an empty
                // string.
                if (abrOptions.HasFlag(currentAbrOption) && _staticResourceService.TryGet(currentAbrOption, out string resourceString))
                {
                    sb.AppendWithSeparator(separator, resourceString);
                }
            }

            return sb.ToString();
        }
    }
}
