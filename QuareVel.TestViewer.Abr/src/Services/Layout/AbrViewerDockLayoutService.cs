/*
 * Stores and restores the viewer's dock layout as one file per test type. When no saved content
 * exists, it falls back to the built-in layout from the factory data service. GetLayout and
 * SetLayout both build the path through GetDockLayoutDataFileName, which calls the configuration
 * load service and the environment service on every call. Saving catches and logs any exception.
 * Loading has no catch, so exceptions from the file, configuration or environment services reach
 * the caller.
 */
using System;
using System.Linq;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.Infrastructure.FileSystem.Contracts;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.TestViewer.Abr.Contracts.Services.Layout;
using QuareVel.TestViewer.Abr.Model;

namespace QuareVel.TestViewer.Abr.Services.Layout
{
    public class AbrViewerDockLayoutService : IProvideAbrViewerDockLayoutService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// These codes match the factory data service's, so the saved file name and the fallback
        /// layout select the same test type.
        /// </summary>
        private const int AbrQuickEcochgTestTypeCode = 32967;
        private const int AbrQuickEcochgIntraOpTestTypeCode = 32960;
        private const int EAbrTestTypeCode = 32984;

        private readonly ILoadConfigurationService<AbrViewerConfigurationSettings>
            _abrViewerConfigurationSettingsLoadService;

        private readonly IProvideAbrViewerDockLayoutFactoryDataService _factoryDockLayoutDataProviderService;
        private readonly ILoadFileContentService _fileContentLoadService;
        private readonly ISaveFileContentService _fileContentSaveService;
        private readonly IApplicationEnvironmentInformationService _environmentInformationService;

        /// <summary>
        /// Every dependency is checked here, so later calls use the fields without null checks.
        /// </summary>
        public AbrViewerDockLayoutService(
            [NotNull] ILoadConfigurationService<AbrViewerConfigurationSettings>
                abrViewerConfigurationSettingsLoadService,
            [NotNull] ILoadFileContentService fileContentLoadService,
            [NotNull] ISaveFileContentService fileContentSaveService,
            [NotNull] IProvideAbrViewerDockLayoutFactoryDataService factoryDockLayoutDataProviderService,
            [NotNull] IApplicationEnvironmentInformationService environmentInformationService)
        {
            if (abrViewerConfigurationSettingsLoadService == null)
            {
                throw new ArgumentNullException(nameof(abrViewerConfigurationSettingsLoadService));
            }

            if (fileContentLoadService == null)
            {
                throw new ArgumentNullException(nameof(fileContentLoadService));
            }

            if (fileContentSaveService == null)
            {
                throw new ArgumentNullException(nameof(fileContentSaveService));
            }

            if (factoryDockLayoutDataProviderService == null)
            {
                throw new ArgumentNullException(nameof(factoryDockLayoutDataProviderService));
            }

            if (environmentInformationService == null)
            {
                throw new ArgumentNullException(nameof(environmentInformationService));
            }

            _abrViewerConfigurationSettingsLoadService = abrViewerConfigurationSettingsLoadService;
            _fileContentLoadService = fileContentLoadService;
            _fileContentSaveService = fileContentSaveService;
            _factoryDockLayoutDataProviderService = factoryDockLayoutDataProviderService;
            _environmentInformationService = environmentInformationService;
        }

        public byte[] GetLayout(int? testTypeCode)
        {
            string fileName = GetDockLayoutDataFileName(testTypeCode);

            byte[] dockLayoutData = _fileContentLoadService.Load(fileName);

            // Null or empty content counts as no saved layout, so the built-in layout for the same
            // code is returned instead. Nothing is written back to the file here.
            if (dockLayoutData == null || dockLayoutData.Length == 0)
            {
                dockLayoutData = _factoryDockLayoutDataProviderService.GetLayout(testTypeCode);
            }

            return dockLayoutData;
        }

        public void SetLayout(int? testTypeCode, byte[] dockLayoutData)
        {
            // Empty data is ignored rather than saved, so an empty array never replaces a stored
            // layout.
            if (dockLayoutData == null || !dockLayoutData.Any())
            {
                return;
            }

            // The try also covers building the file name, so failures in the configuration or
            // environment lookup are logged rather than thrown.
            try
            {
                string fileName = GetDockLayoutDataFileName(testTypeCode);

                _fileContentSaveService.Save(fileName, dockLayoutData);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failure while storing docking layout for test viewer");
            }
        }

        private string GetDockLayoutDataFileName(int? testTypeCode)
        {
            var setConfiguration = _abrViewerConfigurationSettingsLoadService.Load();

            // Starts with the general ABR file name, and the checks below may override it. The two
            // code sets do not overlap, so at most one applies. Example: code 32984 ends with the
            // EAbr file name, while null keeps the general one.
            string fileName = setConfiguration.AbrViewerLayoutConfigurationSettingFileName;

            var folder = _environmentInformationService.Get().ProgramDataFolder;

            if (testTypeCode == AbrQuickEcochgTestTypeCode || testTypeCode == AbrQuickEcochgIntraOpTestTypeCode)
            {
                fileName = setConfiguration.AbrQuickViewerLayoutConfigurationSettingFileName;
            }
            
            if (testTypeCode == EAbrTestTypeCode)
            {
                fileName = setConfiguration.EAbrViewerLayoutConfigurationSettingFIleName;
            }

            // The folder and name are joined with a literal backslash, so the configured name is
            // always treated as relative to the program data folder.
            fileName = folder + @"\" + fileName;

            return fileName;
        }
    }
}
