/*
 * Builds a two-ear view model from a test viewer context. It finds the primary test record and
 * deserializes its raw data with a serializer resolved by key, then follows the deserialized
 * binaural reference to the partner record and deserializes that too. The primary and partner are
 * then placed on the left or right ear according to the primary's test object. Initialize must run
 * before the ear and leading properties hold data, and the type resolver serves both
 * deserialization steps.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.UserInterface.Model.Gui;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using QuareVel.TestViewer.Common.Wpf.TestViewers;

namespace QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels
{
   public class BinauralTestDetailTestViewerViewModel : ObservableEntity, IBinauralTestViewerViewModel
   {
      #region Construction
      public BinauralTestDetailTestViewerViewModel(ITypeResolverService typeResolverService)
      {
         TypeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
      }
      #endregion
      #region Members
      #region Attributes

      /// <summary>
      /// Resolves IDeserializeTestDetailDataService instances keyed by each record's serializer id.
      /// </summary>
      protected readonly ITypeResolverService TypeResolverService;
      #endregion
      #region Properties, Indexers

      public virtual void Initialize(object parameter)
      {
         // A parameter that is not a test viewer context leaves every property unchanged.
         if ((parameter is ITestViewerContext testViewerContext) == false) {
            return;
         }
         TestViewerContext = testViewerContext;
         ITestInformation primaryTestDetails = null;
         // With no primary id the lookup is skipped; otherwise the first record whose TestDetailId
         // matches is taken, or null if none does.
         AudiologyTestInformation primaryAudiologyTestInformation = testViewerContext.PrimaryAudiologyTestId == null ? null : testViewerContext.AudiologyTests?.FirstOrDefault(ati => ati?.TestDetailId == testViewerContext.PrimaryAudiologyTestId);
         // Deserializes only when the raw data is non-empty and a deserializer is registered under
         // the record's serializer id. Otherwise primaryTestDetails stays null and no partner is
         // looked up.
         if (primaryAudiologyTestInformation?.TestRawData?.Any() == true
            && TypeResolverService.IsResolvable<IDeserializeTestDetailDataService>(primaryAudiologyTestInformation.TestRawDataSerializerId) == true) {
            IDeserializeTestDetailDataService deserializeTestDetailDataService = TypeResolverService.Resolve<IDeserializeTestDetailDataService>(primaryAudiologyTestInformation.TestRawDataSerializerId);
            primaryTestDetails = deserializeTestDetailDataService.Deserialize(primaryAudiologyTestInformation.TestRawData, primaryAudiologyTestInformation.TestRawDataType, primaryAudiologyTestInformation.TestRawDataSerializerConfigurationId);
         }

         ITestInformation leadingTestInformation = null;

         AudiologyTestInformation leadingAudiologyTestInformation = null;
         // The partner record is kept even when its own raw data cannot be deserialized, so an ear
         // can get a record with a null test entity.
         if (primaryTestDetails?.BinauralTestInformationId.HasValue == true) {
            AudiologyTestInformation leadingAudiologyTestReferredInformation = testViewerContext.AudiologyTests?.FirstOrDefault(ati => ati?.TestDetailId == primaryTestDetails.BinauralTestInformationId);
            leadingAudiologyTestInformation = leadingAudiologyTestReferredInformation;
            if (leadingAudiologyTestReferredInformation?.TestRawData?.Any() == true
               && TypeResolverService.IsResolvable<IDeserializeTestDetailDataService>(leadingAudiologyTestReferredInformation.TestRawDataSerializerId) == true) {
               IDeserializeTestDetailDataService deserializeTestDetailDataService = TypeResolverService.Resolve<IDeserializeTestDetailDataService>(leadingAudiologyTestReferredInformation.TestRawDataSerializerId);
               leadingTestInformation = deserializeTestDetailDataService.Deserialize(leadingAudiologyTestReferredInformation.TestRawData, leadingAudiologyTestReferredInformation.TestRawDataType, leadingAudiologyTestReferredInformation.TestRawDataSerializerConfigurationId);
            }
         }

         // Store the primary information 
         LeadingAudiologyTestInformation = primaryAudiologyTestInformation;
         // The leading properties refer to the primary test, not to the partner found above.
         LeadingTestEntity = primaryTestDetails;

         // Example: primary record 7 is RightEar with BinauralTestInformationId 9, so record 9
         // becomes the left ear. When the test object is neither ear, or no primary was found, the
         // four ear properties keep their earlier values.
         if (primaryAudiologyTestInformation?.ETestObject == TestObject.LeftEar) {
            LeftEarAudiologyTestInformation = primaryAudiologyTestInformation;
            LeftEarTestEntity = primaryTestDetails;
            RightEarAudiologyTestInformation = leadingAudiologyTestInformation;
            RightEarTestEntity = leadingTestInformation;
         }
         else if (primaryAudiologyTestInformation?.ETestObject == TestObject.RightEar) {
            RightEarAudiologyTestInformation = primaryAudiologyTestInformation;
            RightEarTestEntity = primaryTestDetails;
            LeftEarAudiologyTestInformation = leadingAudiologyTestInformation;
            LeftEarTestEntity = leadingTestInformation;
         }
      }

      #region ITestViewerViewModel

      /// <summary>
      /// Set on every Initialize call that receives a context, before any lookup.
      /// </summary>
      public ITestViewerContext TestViewerContext { get; set; }
      #endregion


      private ITestInformation _leftEarTestInformation;
      public ITestInformation LeftEarTestEntity
      {
         get => _leftEarTestInformation;
         protected set {
            // Equal values are ignored so PropertyChanged fires only on a real change; the other
            // notifying properties below follow the same pattern.
            if (object.Equals(value, _leftEarTestInformation)) {
               return;
            }
            _leftEarTestInformation = value;
            OnPropertyChanged();
         }
      }

      private ITestInformation _rightEarTestInformation;
      public ITestInformation RightEarTestEntity
      {
         get => _rightEarTestInformation;
         protected set {
            if (object.Equals(value, _rightEarTestInformation)) {
               return;
            }
            _rightEarTestInformation = value;
            OnPropertyChanged();
         }
      }

      /// <summary>
      /// Plain auto-properties, so assigning them raises no property change notification.
      /// </summary>
      public AudiologyTestInformation LeftEarAudiologyTestInformation { get; set; }
      public AudiologyTestInformation RightEarAudiologyTestInformation { get; set; }

      private AudiologyTestInformation _leadingAudiologyTestInformation;
      public AudiologyTestInformation LeadingAudiologyTestInformation
      {
         get => _leadingAudiologyTestInformation;
         set {
            if (object.Equals(value, _leadingAudiologyTestInformation)) {
               return;
            }
            _leadingAudiologyTestInformation = value;
            OnPropertyChanged();
         }
      }

      private ITestInformation _leadingTestEntity;
      public ITestInformation LeadingTestEntity
      {
         get => _leadingTestEntity;
         set {
            if (object.Equals(value, _leadingTestEntity)) {
               return;
            }
            _leadingTestEntity = value;
            OnPropertyChanged();
         }
      }

      #endregion
      #endregion
   }
}
