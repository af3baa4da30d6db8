/*
 * A view model that turns the parameter passed at viewer start into a single test entity for
 * display. Initialize either takes a test information object directly or picks the first record of
 * an audiology test array and deserializes its raw data through the injected service. TestEntity
 * raises a property change only when the new value differs from the current one.
 */
using System;
using System.Linq;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.TestViewer.Common.WindowsForms.Common;

public class SingleTestDetailTestViewerViewModel : ObservableEntity, ITestViewerViewModel, IProvideViewModelInitialization
{
    private readonly IDeserializeTestDetailDataService _deserializeTestDetailDataService;
	private ITestInformation _testEntity;

    public ITestViewerContext TestViewerContext { get; set; }
    public AudiologyTestInformation AudiologyTestInformation { get; set; }
	public ITestInformation TestEntity
	{
		get => _testEntity;
		protected set
		{
			// Equals(object, object) treats two nulls as equal, so assigning null over null raises
			// no notification.
			if (Equals(value, _testEntity))
			{
				return;
			}

			_testEntity = value;

			OnPropertyChanged();
		}
	}

	public SingleTestDetailTestViewerViewModel(IDeserializeTestDetailDataService deserializeTestDetailDataService)
    {
        _deserializeTestDetailDataService = deserializeTestDetailDataService ?? throw new ArgumentNullException(nameof(deserializeTestDetailDataService));
	}

	public virtual void Initialize(object parameter)
	{
        // A test information object takes priority and is used as is, without deserialization.
        if (parameter is ITestInformation testDetail)
        {
            TestEntity = testDetail;
        }
        else
        {
	        // Any other parameter type, including null, leaves both properties unchanged.
	        if (parameter is not AudiologyTestInformation[] audiologyTestInformationEnumeration)
	        {
		        return;
	        }

            if (!audiologyTestInformationEnumeration.Any())
            {
                return;
            }

            // Only the first element is used. If it is null the method returns, even when later
            // elements exist.
            var firstAudiologyTestInformation = audiologyTestInformationEnumeration.First();

	        if (firstAudiologyTestInformation is null)
	        {
		        return;
	        }

            AudiologyTestInformation = firstAudiologyTestInformation;

			// Non-empty raw data is deserialized using its recorded type and serializer
			// configuration id. Null or empty raw data sets TestEntity to null, which clears any
			// earlier entity. AudiologyTestInformation is assigned before this step, so it keeps
			// the record even when no entity results.
			TestEntity = AudiologyTestInformation is { TestRawData: { } } && AudiologyTestInformation.TestRawData.Any()
                ? _deserializeTestDetailDataService?.Deserialize(AudiologyTestInformation.TestRawData, AudiologyTestInformation.TestRawDataType, AudiologyTestInformation.TestRawDataSerializerConfigurationId)
                : null;
        }
    }
}
