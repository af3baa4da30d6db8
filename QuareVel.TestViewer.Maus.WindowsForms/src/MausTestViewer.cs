using System;
using System.ComponentModel;
using System.Drawing;
using QuareVel.AudiologyTestManagement.Extensions.Maus;
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.TestViewer.Maus.WindowsForms.Resources;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.Maus.WindowsForms
{
    /// <summary>
    /// The Maus test viewer: the raw scores of the six subtest results, each shaded by its rating
    /// band for the reference age group, beside the age group and the settings and comments tabs.
    /// </summary>
    [ToolboxItem(false)]
    public partial class MausTestViewer : TestViewerBase
    {
        private bool _isDisposed;

        public MausTestViewer(
            [NotNull] ITestViewerViewModel viewModel,
            [NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
            [NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService)
            : base(viewModel)
        {
            if (testSettingViewerProviderService == null)
                throw new ArgumentNullException(nameof(testSettingViewerProviderService));
            if (testCommentViewerProviderService == null)
                throw new ArgumentNullException(nameof(testCommentViewerProviderService));

            InitializeComponent();

            Dock = System.Windows.Forms.DockStyle.Fill;
            ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            ApplyTestSettingsViewer(testSettingViewerProviderService.Get(), TestInformation, tabDeviceInformation);
            ApplyTestCommentViewer(testCommentViewerProviderService.Get(), TestInformation, tabComments);
        }

        /// <summary>
        /// The six raw scores in the order of the rating tables: syllable sequences, words under
        /// noise right, left and both, phoneme discrimination and phoneme identification.
        /// </summary>
        public static int[] CalculateResultScores([NotNull] MausTestInformation testInformation) => new[]
        {
            testInformation.GetSyllableSequences(),
            testInformation.WordsUnderNoiseRightRawValue,
            testInformation.WordsUnderNoiseLeftRawValue,
            testInformation.GetWordsUnderNoiseRawValue(),
            testInformation.GetPhonemeDiscrimination(),
            testInformation.GetPhonemeIdentification(),
        };

        /// <summary>
        /// The colour of the rating band the score of result <paramref name="index"/> falls in for
        /// the age group, from red (lowest band) to green.
        /// </summary>
        public static Color GetResultColor(int score, int ageRef, int index) =>
            Constants.ResultColors[MausTestInformationExtensions.GetResultCode(null, score, ageRef, index)];

        /// <summary>
        /// Black text on light backgrounds, white text on dark ones.
        /// </summary>
        public static Color GetForeColorFor(Color backColor) => backColor.GetBrightness() < 0.4f ? Color.White : Color.Black;

        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e?.PropertyName != nameof(ITestViewerViewModel.TestEntity) || !(sender is ITestViewerViewModel { TestEntity: MausTestInformation testInformation }))
                return;

            this.InvokeIfRequired(() => UpdateTestDetails(testInformation));
        }

        private void UpdateTestDetails(MausTestInformation testInformation)
        {
            var scores = CalculateResultScores(testInformation);
            for (var i = 0; i < _scoreLabels.Length; i++)
            {
                _scoreLabels[i].Text = $"{scores[i]}";
                if (testInformation.AgeRef == null)
                    continue;
                _scoreLabels[i].BackColor = GetResultColor(scores[i], testInformation.AgeRef.Value, i);
                _scoreLabels[i].ForeColor = GetForeColorFor(_scoreLabels[i].BackColor);
            }

            _ageGroup.Text = testInformation.AgeRef switch
            {
                0 => AppResources.Maus_AgeGroup1,
                1 => AppResources.Maus_AgeGroup2,
                2 => AppResources.Maus_AgeGroup3,
                _ => string.Empty
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                if (ViewModel != null)
                    ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;

                components?.Dispose();
                _isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
