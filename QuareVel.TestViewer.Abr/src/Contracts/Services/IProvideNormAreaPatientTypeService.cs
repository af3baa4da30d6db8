/*
 * Contract that supplies the norm area patient types, each paired with a string name, in a
 * bindable collection.
 */
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Mvvm.Model;
using System.Collections.ObjectModel;

namespace QuareVel.TestViewer.Abr.Contracts.Services
{
    public interface IProvideNormAreaPatientTypeService
    {
        ObservableCollection<NameValueObject<string, NormAreaPatientType>> GetPatientTypes(); 
    }
}
