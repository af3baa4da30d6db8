/*
 * Contract for finding ABR norm area sets, either every set matching the given transducer types
 * and stimulus type, or the one a quick test defines.
 */
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using System.Collections.ObjectModel;

namespace QuareVel.TestViewer.Abr.Contracts.Services
{
    public interface IProvideAbrNormAreaService
    {
        ObservableCollection<NormAreaSet> GetNormAreas(int[] transducerTypeList, AbrStimulusType stimlusType);

        NormAreaSet GetTestDefinedNormAreaOrDefault(AbrQuickTestInformation abrQuickTestInformation);
    }
}
