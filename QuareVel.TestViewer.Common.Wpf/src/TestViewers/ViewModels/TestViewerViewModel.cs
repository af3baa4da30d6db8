/*
 * Works out what a single-test viewer shows from the Initialize parameter: a test viewer context,
 * a ready test entity, or a sequence of test records. Record-based inputs deserialize their raw
 * data through a deserializer resolved by serializer id, and any other parameter clears the record
 * and the entity.
 */
using DevExpress.Mvvm;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System.Windows;

namespace QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels
{
   public class TestViewerViewModel : ViewModelBase, ITestViewerViewModel
   {
      #region Construction

      public TestViewerViewModel(ITypeResolverService typeResolverService)
      {
         _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
      }
      #endregion

      #region Members
      #region Attributes

      /// <summary>A type resolver service.</summary>
      private ITypeResolverService _typeResolverService;
      #endregion

      #region Properties, Indexers

      /// <summary>
      /// GetProperty and SetProperty from the DevExpress ViewModelBase store the value and raise
      /// PropertyChanged when it changes.
      /// </summary>
      public ITestViewerContext TestViewerContext
      {
         get => GetProperty(() => TestViewerContext);
         set => SetProperty(() => TestViewerContext, value);
      }      

      public AudiologyTestInformation AudiologyTestInformation 
      { 
         get => GetProperty(() => AudiologyTestInformation);
         set => SetProperty(() => AudiologyTestInformation, value);
      }

      public ITestInformation TestEntity
      {
         get => GetProperty(() => TestEntity);
         protected set => SetProperty(() => TestEntity, value);
      }

      /// <summary>
      /// Checks the parameter against each accepted shape in order and returns after the first one
      /// that matches.
      /// </summary>
      public virtual void Initialize(object parameter)
      {
         if (parameter is ITestViewerContext testViewerContext) {

         // TestViewerContext changes only in this context branch; the other branches leave it as
         // it was.
         TestViewerContext = testViewerContext;

         AudiologyTestInformation = testViewerContext.PrimaryAudiologyTestId == null ? null : testViewerContext.AudiologyTests?.FirstOrDefault(ati => ati?.TestDetailId == testViewerContext.PrimaryAudiologyTestId);
         // If the record has no raw data or no matching deserializer, TestEntity keeps its
         // previous value here, unlike the sequence branch, which sets it to null.
         if (AudiologyTestInformation?.TestRawData?.Any() == true && _typeResolverService.IsResolvable<IDeserializeTestDetailDataService>(AudiologyTestInformation.TestRawDataSerializerId) == true) {
            IDeserializeTestDetailDataService deserializeTestDetailDataService = _typeResolverService.Resolve<IDeserializeTestDetailDataService>(AudiologyTestInformation.TestRawDataSerializerId);
            TestEntity = deserializeTestDetailDataService.Deserialize(AudiologyTestInformation.TestRawData, AudiologyTestInformation.TestRawDataType, AudiologyTestInformation.TestRawDataSerializerConfigurationId);
         }

         return;

         }
         if (parameter is ITestInformation testEntity) {

         // A test entity passed directly has no backing record, so the record property is cleared.
         AudiologyTestInformation = null;
         TestEntity = testEntity;
         return;

         }
         // Only the first element is used. An empty sequence or a null first element fails the
         // pattern and falls through to the clearing at the end.
         if ((parameter is IEnumerable<AudiologyTestInformation> audiologyTestEvaluations && audiologyTestEvaluations.FirstOrDefault() is AudiologyTestInformation audiologyTestInformation)) {

         AudiologyTestInformation = audiologyTestInformation;

         if (AudiologyTestInformation?.TestRawData?.Any() == true && _typeResolverService.IsResolvable<IDeserializeTestDetailDataService>(AudiologyTestInformation.TestRawDataSerializerId) == true) {
            IDeserializeTestDetailDataService deserializeTestDetailDataService = _typeResolverService.Resolve<IDeserializeTestDetailDataService>(AudiologyTestInformation.TestRawDataSerializerId);
            TestEntity = deserializeTestDetailDataService.Deserialize(AudiologyTestInformation.TestRawData, AudiologyTestInformation.TestRawDataType, AudiologyTestInformation.TestRawDataSerializerConfigurationId);
            return;
         }
         TestEntity = null;
         return;
         }

         // Null or unrecognised parameters clear both the record and the entity.
         AudiologyTestInformation = null;
         TestEntity = null;
      }

      #endregion
      #endregion
   }
}
