/*
 * Contract converting one Noah action of any reference type into a non-null, possibly empty
 * sequence of Nora test entities.
 */
using System.Collections.Generic;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter
{
    public interface IConvertTestFromNoahService
    {
        [NotNull]
        IEnumerable<NoraTestEntity> ConvertFromNoah<T>([NotNull] T noahAction) where T : class;
    }
}
