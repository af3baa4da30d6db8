/*
 * Contract converting PTA test information into a non-null sequence of pairs, each holding a HIMSA
 * audiometric standard object and a group of test information entries.
 */
using System;
using System.Collections.Generic;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Pta;
using QuareVel.Connectivity.Noah.Model.NoahAudiogram;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml
{
    public interface INoahAudiogramDataConverterService
    {
        [NotNull]
        IEnumerable<Tuple<HIMSAAudiometricStandard, IEnumerable<ITestInformation>>> ConvertPtaTestsToNoah([NotNull]  IEnumerable<PtaTestInformation> ptaTestInforamtionList);
    }
}
