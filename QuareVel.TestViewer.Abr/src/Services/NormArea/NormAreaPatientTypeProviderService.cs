/*
 * Supplies the patient types offered for norm areas, each pairing a display name from the viewer
 * resources with its enum value. The list is built on the first request. Every later call returns
 * that same ObservableCollection instance, so changes one caller makes are seen by every other
 * caller.
 */
using System;
using System.Collections.ObjectModel;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.TestViewer.Abr.Contracts.Services;

namespace QuareVel.TestViewer.Abr.Services.NormArea
{
    public class NormAreaPatientTypeProviderService : IProvideNormAreaPatientTypeService
    {
        /// <summary>
        /// Lazy uses thread-safe initialization by default, so concurrent first calls still build
        /// only one collection. The resource strings are read once, at that moment.
        /// </summary>
        private readonly Lazy<ObservableCollection<NameValueObject<string, NormAreaPatientType>>> _patientTypes = new Lazy<ObservableCollection<NameValueObject<string, NormAreaPatientType>>>(() =>
        {
            return new ObservableCollection<NameValueObject<string, NormAreaPatientType>>
            {
                CreateNameValue(AbrViewerResources.NormAreaFactory_PatientType_Adult, NormAreaPatientType.Adult),
                CreateNameValue(AbrViewerResources.NormAreaFactory_PatientType_NewBorn, NormAreaPatientType.NewBorn),
                CreateNameValue(AbrViewerResources.NormAreaFactory_PatientType_Child2Month, NormAreaPatientType.Child2Month),
                CreateNameValue(AbrViewerResources.NormAreaFactory_PatientType_Child6Month, NormAreaPatientType.Child6Month),
                CreateNameValue(AbrViewerResources.NormAreaFactory_PatientType_12Month, NormAreaPatientType.Child12Month),
            };
        });

        public ObservableCollection<NameValueObject<string, NormAreaPatientType>> GetPatientTypes()
        {
            return _patientTypes.Value;
        }

        private static NameValueObject<string, NormAreaPatientType> CreateNameValue(string name, NormAreaPatientType normAreaPatientType)
        {
            return new NameValueObject<string, NormAreaPatientType>(name, normAreaPatientType);
        }
    }
}
