/*
 * Displays one match test in a tabbed viewer: a summary page with ear icons, result labels and two
 * charts, a per-item table page, and pages that host injected settings and comment viewers. The
 * view-model constructor subscribes to PropertyChanged, and each new MatchTestInformation in
 * TestEntity flows through UpdateTestDetails into GenerateProgressChart,
 * GeneratePsychometricFunctionChart, GenerateInfoTable and GenerateFormatedResultText. These steps
 * share the static level range, the two norm tables and the per-language word dictionaries. The
 * psychometric chart finds turning points of the level track with GetExtremes and combines their
 * medians via Median to place a fitted logistic curve. Dispose detaches the handler again.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using QuareVel.AudiologyTestManagement.Model.Match;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Match.WindowsForms.Resources;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Globalization;
using Font = System.Drawing.Font;

namespace QuareVel.TestViewer.Match.WindowsForms
{
	/// <summary>
	/// The match test viewer GUI. Use this component to show the data of a match test.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public partial class MatchTestViewer : TestViewerBase
	{
		/// <summary>
		/// Set once by the base constructor, which rejects null; UpdateTestDetails uses it to show
		/// or hide the ear images.
		/// </summary>
		private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
		/// <summary>
		/// Guards Dispose against running its body twice; it only becomes true when Dispose is
		/// called with disposing set.
		/// </summary>
		private bool _isDisposed;

        /// <summary>
        /// Lowest whole level in dB handled by the charts; every per-level array is indexed by
        /// level minus this value, so level -10 maps to index 0.
        /// </summary>
        private static readonly int MatchMinLevel = -10;
        private static readonly int MatchMaxLevel = 100;
        /// <summary>
        /// Number of whole levels from MatchMinLevel to MatchMaxLevel inclusive: 100 - (-10) + 1 =
        /// 111.
        /// </summary>
        private static readonly int MatchNumOfLevels = MatchMaxLevel - MatchMinLevel + 1;
        /// <summary>
        /// Upper edge of the shaded band in the psychometric chart, one value per whole level in
        /// the same order as MatchNormMin; it holds 111 entries, so index i - MatchMinLevel stays
        /// valid for every level from -10 to 100.
        /// </summary>
        private static readonly double[] MatchNormMax = new double[]
        {
            5.7,  6.1,  6.5,  7,    7.5,  8.1,  8.7,  9.3,  9.9,  10.6, 11.4, 12.2, 13,   13.9, 14.8, 15.8, 16.9, 17.9, 19.1, 20.3,
            21.6, 22.9, 24.2, 25.7, 27.1, 28.7, 30.2, 31.9, 33.8, 36.4, 39.2, 42,   44.8, 47.7, 51.1, 56.3, 61.5, 66.3, 70.9, 75.1,
            78.8, 82.1, 85,   87.5, 89.7, 91.5, 93,   94.3, 95.3, 96.2, 96.9, 97.5, 97.9, 98.3, 98.6, 98.9, 99.1, 99.3, 99.4, 99.5,
            99.6, 99.7, 99.7, 99.8, 99.8, 99.9, 99.9, 99.9, 99.9, 99.9, 100,  100,  100,  100,  100,  100,  100,  100,  100,  100,
            100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100,
            100,  100,  100,  100,  100,  100,  100,  100,  100,  100,  100
        };
        /// <summary>
        /// Lower edge of the same band, also 111 entries; entry 0 belongs to level -10 and the last
        /// entry to level 100.
        /// </summary>
        private static readonly double[] MatchNormMin = new double[]
        {
            0, 0, 0.1, 0.1, 0.1, 0.1, 0.1, 0.2, 0.2, 0.3, 0.3, 0.4, 0.5, 0.6, 0.8, 0.9, 1.2, 1.4, 1.7, 2.2,
            2.6, 3.3, 4, 4.9, 6, 7.3, 8.9, 10.7, 12.7, 14.3, 16.1, 18.1, 20.2, 22.6, 25.1, 27.8, 30.7, 33.8, 37,
            40.3, 43.7, 47.2, 50.4, 52.3, 54.2, 56.1, 57.9, 59.8, 61.6, 63.3, 65.1, 66.8, 68.5, 70.1, 71.7, 73.2,
            74.6, 76, 77.4, 78.7, 80, 81.1, 82.3, 83.4, 84.4, 85.4, 86.3, 87.2, 88, 88.8, 89.5, 90.2, 90.8, 91.5,
            92, 92.6, 93.1, 93.6, 94, 94.4, 94.8, 95.2, 95.5, 95.8, 96.1, 96.4, 96.6, 96.9, 97.1, 97.3, 97.5, 97.7,
            97.8, 98, 98.1, 98.3, 98.4, 98.5, 98.6, 98.7, 98.8, 98.9, 99, 99.1, 99.1, 99.2, 99.2, 99.3, 99.4, 99.4, 99.4
        };

        /// <summary>
        /// Language codes packed from two lowercase ASCII letters, the first in the high byte and
        /// the second in the low byte; LanguageId on the test information is cast to this type to
        /// pick a word dictionary.
        /// </summary>
        private enum MatchLanguageId
        {
	        /// <summary>
	        /// Worked example: 'd' is 100 and 'e' is 101, so 100 &lt;&lt; 8 | 101 = 25600 + 101 =
	        /// 25701; GenerateFormatedResultText reverses this by shifting right by 8 and masking
	        /// with 0xff.
	        /// </summary>
	        LanguageDe = 'd' << 8 | 'e',
	        LanguageEn = 'e' << 8 | 'n',
	        LanguageEs = 'e' << 8 | 's',
	        LanguageFr = 'f' << 8 | 'r',
	        LanguageIt = 'i' << 8 | 't',
	        LanguageRu = 'r' << 8 | 'u',
	        LanguageTr = 't' << 8 | 'r',
	        LanguageSl = 's' << 8 | 'l',
        }

        /// <summary>
        /// Item words per language, keyed by item number 0 to 25, plus 65535 mapped to "?".
        /// GenerateInfoTable looks up presented, alternative and clicked items here, so an item
        /// number or language that is not a key throws KeyNotFoundException. The progress chart
        /// also treats 65535 as a special click value.
        /// </summary>
        private static readonly Dictionary<MatchLanguageId, Dictionary<int, string>> MatchItems =
            new Dictionary<MatchLanguageId, Dictionary<int, string>>
            {
	            // German
	            {
		            MatchLanguageId.LanguageDe,
		            new Dictionary<int, string>()
		            {
			            {0, "Affe"},
			            {1, "Apfel"},
			            {2, "Auge"},
			            {3, "Auto"},
			            {4, "Bär"},
			            {5, "Ball"},
			            {6, "Baum"},
			            {7, "Bett"},
			            {8, "Boot"},
			            {9, "Butter"},
			            {10, "Eier"},
			            {11, "Ente"},
			            {12, "Gurke"},
			            {13, "Haare"},
			            {14, "Hase"},
			            {15, "Hose"},
			            {16, "Licht"},
			            {17, "Milch"},
			            {18, "Mund"},
			            {19, "Nase"},
			            {20, "Ohr"},
			            {21, "Opa"},
			            {22, "Pferd"},
			            {23, "Tür"},
			            {24, "Uhr"},
			            {25, "Wasser"},
			            {65535, "?"}
		            }
	            },
	            // English
	            {
		            MatchLanguageId.LanguageEn,
		            new Dictionary<int, string>()
		            {
			            {0, "Monkey"},
			            {1, "Apple"},
			            {2, "Eye"},
			            {3, "Car"},
			            {4, "Bear"},
			            {5, "Ball"},
			            {6, "Tree"},
			            {7, "Bed"},
			            {8, "Boat"},
			            {9, "Butter"},
			            {10, "Eggs"},
			            {11, "Duck"},
			            {12, "Cucumber"},
			            {13, "Hair"},
			            {14, "Bunny"},
			            {15, "Trousers"},
			            {16, "Light"},
			            {17, "Milk"},
			            {18, "Mouth"},
			            {19, "Nose"},
			            {20, "Ear"},
			            {21, "Grandpa"},
			            {22, "Horse"},
			            {23, "Door"},
			            {24, "Clock"},
			            {25, "Water"},
			            {65535, "?"}
		            }
	            },
	            // Spanish
	            {
		            MatchLanguageId.LanguageEs,
		            new Dictionary<int, string>()
		            {
			            {0, "Mono"},
			            {1, "Manzana"},
			            {2, "Ojo"},
			            {3, "Coche"},
			            {4, "Oso"},
			            {5, "Pelota"},
			            {6, "Árbol"},
			            {7, "Cama"},
			            {8, "Barco"},
			            {9, "Manteca"},
			            {10, "Huevos"},
			            {11, "Pato"},
			            {12, "Pepino"},
			            {13, "Pelo"},
			            {14, "Conejo"},
			            {15, "Pantalón"},
			            {16, "Luz"},
			            {17, "Leche"},
			            {18, "Boca"},
			            {19, "Nariz"},
			            {20, "Oreja"},
			            {21, "Abuelo"},
			            {22, "Caballo"},
			            {23, "Puerta"},
			            {24, "Reloj"},
			            {25, "Agua"},
			            {65535, "?"}
		            }
	            },
	            // French
	            {
		            MatchLanguageId.LanguageFr,
		            new Dictionary<int, string>()
		            {
			            {0, "Singe"},
			            {1, "Pomme"},
			            {2, "Œil"},
			            {3, "Voiture"},
			            {4, "Ours"},
			            {5, "Ballon"},
			            {6, "Arbre"},
			            {7, "Lit"},
			            {8, "Bateau"},
			            {9, "Beurre"},
			            {10, "Œufs"},
			            {11, "Canard"},
			            {12, "Concombre"},
			            {13, "Cheveux"},
			            {14, "Lièvre"},
			            {15, "Pantalon"},
			            {16, "Lumière"},
			            {17, "Lait"},
			            {18, "Bouche"},
			            {19, "Nez"},
			            {20, "Oreille"},
			            {21, "Grandpapa"},
			            {22, "Cheval"},
			            {23, "Porte"},
			            {24, "Heure"},
			            {25, "Eau"},
			            {65535, "?"}
		            }
	            },
	            // Italian
	            {
		            MatchLanguageId.LanguageIt,
		            new Dictionary<int, string>()
		            {
			            {0, "Scimmia"},
			            {1, "Mela"},
			            {2, "Occhio"},
			            {3, "Auto"},
			            {4, "Orso"},
			            {5, "Palla"},
			            {6, "Albero"},
			            {7, "Letto"},
			            {8, "Barca"},
			            {9, "Burro"},
			            {10, "Uova"},
			            {11, "Anatra"},
			            {12, "Cetriolo"},
			            {13, "Capelli"},
			            {14, "Coniglio"},
			            {15, "Pantaloni"},
			            {16, "Luce"},
			            {17, "Latte"},
			            {18, "Bocca"},
			            {19, "Naso"},
			            {20, "Orecchio"},
			            {21, "Nonno"},
			            {22, "Cavallo"},
			            {23, "Porta"},
			            {24, "Orologio"},
			            {25, "Acqua"},
			            {65535, "?"}
		            }
	            },
	            // Russian
	            {
		            MatchLanguageId.LanguageRu,
		            new Dictionary<int, string>()
		            {
			            {0, "обезьяна"},
			            {1, "яблоко"},
			            {2, "глаз"},
			            {3, "машина"},
			            {4, "медведь"},
			            {5, "мяч"},
			            {6, "дерево"},
			            {7, "кровать"},
			            {8, "лодка"},
			            {9, "масло"},
			            {10, "яйцо"},
			            {11, "утка"},
			            {12, "огурец"},
			            {13, "волосы"},
			            {14, "заяц"},
			            {15, "штаны"},
			            {16, "свет"},
			            {17, "молоко"},
			            {18, "рот"},
			            {19, "нос"},
			            {20, "ухо"},
			            {21, "дедушка"},
			            {22, "лошадь"},
			            {23, "дверь"},
			            {24, "часы"},
			            {25, "вода"},
			            {65535, "?"}
		            }
	            },
	            // Turkish
	            {
		            MatchLanguageId.LanguageTr,
		            new Dictionary<int, string>
		            {
			            {0, "maymun"},
			            {1, "elma"},
			            {2, "göz"},
			            {3, "araba"},
			            {4, "ayı"},
			            {5, "top"},
			            {6, "ağaç"},
			            {7, "yatak"},
			            {8, "gemi"},
			            {9, "tereyağı"},
			            {10, "yumurta"},
			            {11, "ördek"},
			            {12, "salatalık"},
			            {13, "saç"},
			            {14, "tavşan"},
			            {15, "pantul"},
			            {16, "ışık"},
			            {17, "süt"},
			            {18, "ağız"},
			            {19, "burun"},
			            {20, "kulak"},
			            {21, "dede"},
			            {22, "at"},
			            {23, "kapı"},
			            {24, "saat"},
			            {25, "su"},
			            {65535, "?"}
		            }
	            },
	            // Slovenian
	            {
		            MatchLanguageId.LanguageSl,
		            new Dictionary<int, string>
		            {
			            {0, "opica"},
			            {1, "jabolko"},
			            {2, "oči"},
			            {3, "avto"},
			            {4, "medo"},
			            {5, "žoga"},
			            {6, "drevo"},
			            {7, "postelja"},
			            {8, "ladja"},
			            {9, "maslo"},
			            {10, "jajca"},
			            {11, "raca"},
			            {12, "kumara"},
			            {13, "lasje"},
			            {14, "zajec"},
			            {15, "hlače"},
			            {16, "luč"},
			            {17, "mleko"},
			            {18, "usta"},
			            {19, "nos"},
			            {20, "ušesa"},
			            {21, "dedek"},
			            {22, "konj"},
			            {23, "vrata"},
			            {24, "ura"},
			            {25, "voda"},
			            {65535, "?"}
		            }
	            },
            };
        
		/// <summary>
		/// Constructor for an empty match view.
		/// </summary>
		/// <param name="devExpressLayoutHelper">Helper to handle appearance relate things.</param>
		public MatchTestViewer([NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
		{
			// Checked before InitializeComponent, so a null helper fails before any control is
			// created.
			if (devExpressLayoutHelper == null)
				throw new ArgumentNullException(nameof(devExpressLayoutHelper));

			this._devExpressLayoutHelper = devExpressLayoutHelper;
			// Creates all designer controls; the image and menu assignments below need these
			// instances to exist.
			InitializeComponent();

			this.Dock = DockStyle.Fill;
			this.AutoScroll = true;
			// Uses the designer's minimum size as the scroll threshold, so scroll bars appear once
			// the docked viewer is shrunk below it.
			this.AutoScrollMinSize = this.MinimumSize;

			//Images for ear states.
			_rightEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Right_Ear;
			_leftEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Left_Ear;

			//Disable context menu for images.
			var menu = new ContextMenu();
			_rightEarImage.Properties.ContextMenu = menu;
			_leftEarImage.Properties.ContextMenu = menu;
		}

		/// <summary>
		/// Constructor which takes a view model with test information and shows them.
		/// </summary>
		/// <param name="viewModel">ViewModel with test information to show.</param>
		/// <param name="testSettingViewerProviderService">Service to provide a viewer control for additional test settings.</param>
		/// <param name="testCommentViewerProviderService">Service to provide a viewer control for test comments.</param>
		/// <param name="devExpressLayoutHelper">Helper to handle appearance relate things.</param>
		public MatchTestViewer(
			[NotNull] ITestViewerViewModel viewModel,
			[NotNull] IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel> testSettingViewerProviderService,
			[NotNull] IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel> testCommentViewerProviderService,
			[NotNull] IDevExpressLayoutHelper devExpressLayoutHelper): this(devExpressLayoutHelper)
		{
			// These checks run after the chained constructor, so InitializeComponent has already
			// run when an argument is rejected.
			if (viewModel == null)
				throw new ArgumentNullException(nameof(viewModel));
			if (testSettingViewerProviderService == null)
				throw new ArgumentNullException(nameof(testSettingViewerProviderService));
			if (testCommentViewerProviderService == null)
				throw new ArgumentNullException(nameof(testCommentViewerProviderService));

			// Stored before subscribing, so Dispose finds the same instance to detach from.
			ViewModel = viewModel;

			//Listen to changed data of view mode.
			viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

			//Apply the test setting viewer to the dedicated place.
			var testSettingViewer = testSettingViewerProviderService.Get();
			// The provider's viewer is handed to the base class together with the tab control and
			// the device-information page that receives it.
			ApplyTestSettingsViewer(testSettingViewer, this.TestInformation, this.tabDeviceInformation);

			//Apply the test comment viewer to the dedicated place.
			var testCommentViewer = testCommentViewerProviderService.Get();
			// Same step for the comment viewer, placed on the comments page.
			ApplyTestCommentViewer(testCommentViewer, this.TestInformation, this.tabComments);
		}

		/// <summary>
		/// Dispose this instance.
		/// </summary>
		/// <param name="disposing">True, if the managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			// Once a disposing pass has completed, repeat calls return at once, skipping the base
			// call as well.
			if (_isDisposed) //prevent multiple Dispose-calls;
				return;

			if (disposing)
			{
				if (ViewModel != null)
				{
					// Detaching the handler stops later TestEntity changes on the view model from
					// calling UpdateTestDetails on this disposed control.
					ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
				}

				// The two pages that host the injected viewers are disposed explicitly; the
				// null-conditional calls tolerate fields that were never created.
				tabDeviceInformation?.Dispose();
				tabComments?.Dispose();

				components?.Dispose();

				// Set only on the disposing path, so a call with disposing false leaves later
				// calls free to run.
				_isDisposed = true;
			}

			// The base Dispose runs on both paths, but only until a disposing pass has completed.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Called if the view model of this viewer is changed.
		/// If the test information in view model is changed, then the internal gui will refresh.
		/// </summary>
		/// <param name="sender">The sender, which is must be <see cref="ITestViewerViewModel"/>.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Calls without event data are ignored instead of throwing.
			if (e == null)
				return;

			var viewModel = sender as ITestViewerViewModel;
			if (viewModel == null)
				return;

			// Only a change of TestEntity triggers a refresh; other property names are ignored.
			if (e.PropertyName == nameof(viewModel.TestEntity))
			{
				// Entities of any other type leave the view unchanged.
				var testDetail = viewModel.TestEntity as MatchTestInformation;
				if (testDetail == null)
					return;
				//Following part of code, shows the details of a loaded test.
				this.InvokeIfRequired(() => UpdateTestDetails(testDetail));
			}
		}

		/// <summary>
		/// Refreshes every control on the result and table pages from one test, throwing on null.
		/// </summary>
		private void UpdateTestDetails(MatchTestInformation testInformation)
		{
			if (testInformation == null)
				throw new ArgumentNullException(nameof(testInformation));
				
			// Each ear image is shown or hidden by the layout helper according to TestHelper's
			// side check for this test.
			_devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
			_devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

			GenerateProgressChart(testInformation, progressChart);
			GeneratePsychometricFunctionChart(testInformation, discriminationChart);
			GenerateInfoTable(testInformation, testInfoList);

			// The intelligibility caption is visible only for fixed-mode tests, matching
			// GenerateFormatedResultText, which returns an empty string for Intelligibility
			// otherwise.
			if (testInformation.IsFixedModeTest)
			{
				intelligibilityLayout.TextVisible = true;
			}
			else
			{
				intelligibilityLayout.TextVisible = false;
			}

			// Because this runs after GenerateInfoTable, which replaces a null LanguageId with
			// German when there is at least one item, the label then shows the German display name
			// instead of "--".
			this.langId.Text = GenerateFormatedResultText(testInformation, MatchTextMode.Language);
			// The caption of the threshold row switches between the level and threshold wording by
			// test mode.
			this.layoutLevel.Text = GenerateFormatedResultText(testInformation, MatchTextMode.ThreshLabel);
			this.threshold.Text = GenerateFormatedResultText(testInformation, MatchTextMode.Threshold);
			this.intelligibility.Text = GenerateFormatedResultText(testInformation, MatchTextMode.Intelligibility);
			// Shows correct over total items, for example "17 / 20"; a null count prints as an
			// empty part.
			this.score.Text = $"{testInformation.CorrectItems} / {testInformation.TotalItems}";
		}

		/// <summary>
		/// Finds local minima and maxima among the first n values of x and writes them into xmin
		/// and xmax from index 0, returning how many were written in nmin and nmax. The caller
		/// sizes both buffers. The first and last values are never reported, because only interior
		/// points with a neighbour on each side are checked.
		/// </summary>
		private static void GetExtremes(IList<double> xmin, IList<double> xmax, out int nmin, out int nmax, IReadOnlyList<double> x, int n)
        {
            int nn, mm;
            var lmi = 0;
            var lma = 0;
            // Forward differences: dx[k] = x[k+1] - x[k], filled for every k below n - 1.
            var dx = new double[n];

            for (nn = 0; nn < n - 1; nn++)
                dx[nn] = x[nn + 1] - x[nn];

            for (nn = 1; nn < n - 1; nn++)
            {
                // A strict sign change of the difference marks a turning point: falling then
                // rising is a minimum, rising then falling a maximum.
                if (dx[nn] > 0 && dx[nn - 1] < 0)
                    xmin[lmi++] = x[nn];
                else if (dx[nn] < 0 && dx[nn - 1] > 0)
                    xmax[lma++] = x[nn];
                else
                {
                    // Plateau case: the value starts rising after a flat run, so the loop below
                    // walks back over the zero differences to the last real slope. Example: x = 4,
                    // 5, 3, 3, 6 gives dx = 1, -2, 0, 3; at nn = 3 the walk stops at mm = 1 with
                    // dx = -2, so 3 is recorded as a minimum, while nn = 1 already recorded 5 as a
                    // maximum.
                    if (dx[nn] > 0 && dx[nn - 1] == 0)
                    {
                        for (mm = nn - 1; mm >= 0 && dx[mm] == 0; mm--)
                            { }
                        if (mm > 0 && dx[mm] < 0)
                            xmin[lmi++] = x[nn];
                    }
                    else if (dx[nn] < 0 && dx[nn - 1] == 0)
                    {
                        // Mirror case: falling after a flat run counts as a maximum only when the
                        // last real slope before the run was rising.
                        for (mm = nn - 1; mm >= 0 && dx[mm] == 0; mm--)
                            { }
                        if (mm > 0 && dx[mm] > 0)
                            xmax[lma++] = x[nn];
                    }
                }
            }
            // The counts tell the caller how many leading entries of each buffer are valid.
            nmin = lmi;
            nmax = lma;
        }

        /// <summary>
        /// Sorts a copy and returns the middle value, or the mean of the two middle values for an
        /// even count: 8, 2, 6, 4 sorts to 2, 4, 6, 8 and gives (4 + 6) / 2 = 5. An empty list
        /// throws because ElementAt(0) has no element; the psychometric chart only calls it with
        /// non-zero counts.
        /// </summary>
        public static double Median(List<double> numbers)
        {
            var count = numbers.Count;
            // For an odd count such as 5 this is index 2, the true middle; for an even count it is
            // the upper of the two middle indices.
            var indexRightMiddle = numbers.Count / 2;
            var sortedNumbers = numbers.OrderBy(n => n).ToArray();
            double value;
            if (count % 2 == 0)
            {
                value = (sortedNumbers.ElementAt(indexRightMiddle)
                         + sortedNumbers.ElementAt(indexRightMiddle - 1)) /
                        2;
            }
            else
            {
                value = sortedNumbers.ElementAt(indexRightMiddle);
            }

            return value;
        }

        /// <summary>
        /// Fills the summary chart: a grey band of threshold plus and minus its standard deviation,
        /// a red threshold line, green response times on the secondary axis, and the blue level
        /// track with one marker per item showing whether that response matched.
        /// </summary>
        public static void GenerateProgressChart(MatchTestInformation testInformation, Chart chart)
		{
            //Schriftart und Schriftgröße
            var fontStandard = new Font("Microsoft Sans Serif", 9);

            // A new title is added on each call; earlier titles are kept.
            chart.Titles?.Add(AppResources.Common_Summary);
            if (chart.Titles != null) chart.Titles.Last().Font = new Font("Microsoft Sans Serif", 10);

            // The X axis starts at item 1 even when the method returns early below.
            chart.ChartAreas[0].AxisX.Minimum = 1;

            // Without a total item count, the chart keeps only its title and X minimum.
            if (testInformation.TotalItems == null) return;
            var chartArea = chart.ChartAreas[0];
            if (chartArea == null) return;
            chartArea.AxisX.Maximum = testInformation.TotalItems.Value;

            // A major interval of 5 with offset 4 moves the major marks from the minimum of 1 onto
            // multiples of 5; minor ticks still mark every item.
            chartArea.AxisX.Interval = 5;
            chartArea.AxisX.IntervalOffset = 4;
            chartArea.AxisX.MinorTickMark = new TickMark() { Interval = 1, Enabled = true };
            chartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;
            chartArea.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisX.Title = AppResources.Common_ItemNumber;
            chartArea.AxisX.TitleFont = fontStandard;
			chartArea.AxisX.LabelStyle.Font = fontStandard;

            // The level axis uses the same -10 to 100 dB range as the per-level arrays.
            chartArea.AxisY.Minimum = MatchMinLevel;
            chartArea.AxisY.Maximum = MatchMaxLevel;
            chartArea.AxisY.Interval = 10;
            chartArea.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;
            chartArea.AxisY.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisY.Title = QuareVel.TestViewer.Common.WindowsForms.Resources.CybeVoResources.Common_LevelDb_Brackets;
            chartArea.AxisY.TitleFont = fontStandard;
            chartArea.AxisY.LabelStyle.Font = fontStandard;
            chartArea.AxisY.LabelStyle.ForeColor = Color.Blue;

            // The secondary axis holds response time in seconds from 0 to 5.5, with minor grid
            // lines offset by 0.5 so they fall between whole seconds.
            chartArea.AxisY2.Enabled = AxisEnabled.True;
            chartArea.AxisY2.LabelStyle.Enabled = true;
            chartArea.AxisY2.Minimum = 0;
            chartArea.AxisY2.Maximum = 5.5;
            chartArea.AxisY2.Interval = 1;
            chartArea.AxisY2.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;
            chartArea.AxisY2.MinorGrid.Interval = 1;
            chartArea.AxisY2.MinorGrid.IntervalOffset = 0.5;
            chartArea.AxisY2.MinorGrid.Enabled = true;
            chartArea.AxisY2.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisY2.MinorGrid.LineColor = Color.LightGray;
            chartArea.AxisY2.Title = AppResources.Common_ResponseTimeInSeconds;
            chartArea.AxisY2.TitleFont = fontStandard;
            chartArea.AxisY2.LabelStyle.Font = fontStandard;
            chartArea.AxisY2.LabelStyle.ForeColor = Color.Green;

            // Registers the image under the name "?", which the level series below uses as the
            // marker for items whose click value is 65535.
            chart.Images?.Add(new NamedImage("?", AppResources.Fragezeichen));

            chart.Series.Clear();

            Series series = chart.Series?.Add("");
            series.ChartType = SeriesChartType.Range;
            series.Color = Color.LightGray;
            series.IsVisibleInLegend = false;
            // The band edges are threshold plus and minus one standard deviation; with threshold
            // 30 and deviation 2, the band spans 28 to 32 across all items.
            object[] valueRange = { (double)(testInformation.Threshold + testInformation.ThresholdStandardDeviation), (double)(testInformation.Threshold - testInformation.ThresholdStandardDeviation) };
            // Two points, at item 1 and at the last item, draw the band as a flat strip.
            series.Points.AddXY(1, valueRange);
            series.Points.AddXY(testInformation.TotalItems, valueRange);


            series = chart.Series.Add("");
            series.ChartType = SeriesChartType.FastLine;
            series.Color = Color.Red;
            series.BorderWidth = 2;
            series.IsVisibleInLegend = false;
            // The same two x positions give a horizontal threshold line.
            series.Points.AddXY(1, new object[] { testInformation.Threshold });
            series.Points.AddXY(testInformation.TotalItems, new object[] { testInformation.Threshold });


            series = chart.Series.Add("");
            series.ChartType = SeriesChartType.FastLine;
            // Plotted against AxisY2, so response times use the seconds scale.
            series.YAxisType = AxisType.Secondary;
            series.Color = Color.Green;
            series.BorderWidth = 2;
            series.IsVisibleInLegend = false;
            foreach (var value in testInformation.ReactionTimeList)
            {
                // Values are divided by 1000.0, so 1250 becomes 1.25 on the seconds axis; points
                // get implicit x positions from their order.
                series.Points.Add(new double[] { value / 1000.0 });
            }

            series = chart.Series.Add("");
            series.ChartType = SeriesChartType.Line;
            series.Color = Color.Blue;
            series.BorderWidth = 2;
            series.IsVisibleInLegend = false;
            // MarkerStep 1 puts a marker on every point, and the transparent fill leaves hollow
            // outlines.
            series.MarkerStep = 1;
            series.MarkerColor = Color.Transparent;
            series.MarkerBorderColor = Color.Blue;
            series.MarkerBorderWidth = 2;
            series.MarkerSize = 9;

            // Plots the level of each item at x = item number, so item index 0 is drawn at x = 1.
            for (var i = 0; i < testInformation.LevelList.Length - 1; i++)
            {
                series.Points.AddXY(i + 1, testInformation.LevelList[i]);

                var point = series.Points.Last();

                // A click value of 65535 is drawn with the "?" image instead of a shape.
                if (testInformation.ClickItemList2[i] == 65535)
                {
                    point.MarkerStyle = MarkerStyle.None;
                    point.MarkerImage = "?";
                }
                else if (testInformation.ClickItemList2[i] == testInformation.TestItemList[i])
                {
                    // When the click equals the presented item, the point gets a hollow circle.
                    point.MarkerStyle = MarkerStyle.Circle;
                }
                else
                {
                    // Any other click gets a square one pixel smaller, so wrong responses differ
                    // by shape.
                    point.MarkerStyle = MarkerStyle.Square;
                    point.MarkerSize -= 1;
                }
            }

            // After the series are filled, the axis range and intervals are set once more with the
            // same values as above.
            chartArea.AxisX.Minimum = 1;
            chartArea.AxisX.Maximum = testInformation.TotalItems.Value;
            chartArea.AxisX.Interval = 5;
            chartArea.AxisX.IntervalOffset = 4;
            chartArea.AxisX.MinorTickMark = new TickMark() { Interval = 1, Enabled = true };
        }

		/// <summary>
		/// Generates a psychometric chart. This is useful, if you have multiple charts for test inforations and want to resize the fonts.
		/// </summary>
		/// <param name="testInformation">Test information data for an MATCH test.</param>
		/// <param name="chart">Chart object. Use the object to generate data.</param>
		/// <param name="fontSize">Font size for the chart.</param>
		public static void GeneratePsychometricFunctionChart(MatchTestInformation testInformation, Chart chart, int fontSize = 9)
		{
			//Font for axis etc.
            var fontStandard = new Font("Microsoft Sans Serif", fontSize);

            // Like the progress chart, each call adds a title while the series are cleared.
            chart.Titles.Add(AppResources.Common_PsychometricFunction);
            chart.Titles.Last().Font = new Font("Microsoft Sans Serif", 10);

            chart.Series.Clear();

            var chartArea = chart.ChartAreas[0];
            if (chartArea == null) return;

            // The X axis spans the fixed level range of the norm tables, -10 to 100 dB.
            chartArea.AxisX.Minimum = -10;
            chartArea.AxisX.Maximum = 100;
            chartArea.AxisX.Interval = 10;
            chartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;
            chartArea.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisX.Title = QuareVel.TestViewer.Common.WindowsForms.Resources.CybeVoResources.Common_LevelDb_Brackets;
			chartArea.AxisX.TitleFont = fontStandard;
			chartArea.AxisX.LabelStyle.Font = fontStandard;
            
            
            chartArea.AxisY.Minimum = 0;
            chartArea.AxisY.Maximum = 100;
            chartArea.AxisY.Interval = 10;
            chartArea.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;
            chartArea.AxisY.Title = AppResources.MatchTestVieweCommon_IntelligibilityInPercent;
            chartArea.AxisY.TitleFont = fontStandard;
            chartArea.AxisY.LabelStyle.Font = fontStandard;
            chartArea.AxisY.MajorGrid.LineColor = Color.LightGray;

            chartArea.AxisY2.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisY2.LabelStyle.Font = fontStandard;

            var series = chart.Series.Add("");
            series.ChartType = SeriesChartType.Range;
            series.Color = Color.PaleGreen;
            series.IsVisibleInLegend = false;
            // One range point per whole level, with the upper edge from MatchNormMax and the lower
            // edge from MatchNormMin at index level + 10.
            for (var i = MatchMinLevel; i <= MatchMaxLevel; i++)
            {
                object[] valueRange = { MatchNormMax[i - MatchMinLevel], MatchNormMin[i - MatchMinLevel] };
                series.Points.AddXY(i, valueRange);
            }
            
            //Anteil richtiger Antworten je Pegel
            var pPs = new double[MatchNumOfLevels];
            // Trial and correct counts per whole level, indexed by level - MatchMinLevel.
            var nTrials = new int[MatchNumOfLevels];
            var nOK = new int[MatchNumOfLevels];

            for (var i = 0; i < testInformation.TotalItems; i++)
            {
                // Casting the stored level to int truncates toward zero, so 42.7 counts at 42;
                // levels must lie within -10 to 100 for the index to stay inside the arrays.
                nTrials[(int)testInformation.LevelList[i] - MatchMinLevel]++;
                if (testInformation.TestItemList[i] == testInformation.ClickItemList2[i])
                    nOK[(int)testInformation.LevelList[i] - MatchMinLevel]++;
            }

            for (var testPt = MatchMinLevel; testPt <= MatchMaxLevel; testPt++)
            {
                // A level needs at least two trials to get a percentage; levels with none or one
                // are stored as NaN. Example: three trials at 40 dB with two correct give 100 * 2
                // / 3, about 66.7.
                if (nTrials[testPt - MatchMinLevel] > 1)
                {
                    pPs[testPt - MatchMinLevel] = (100.0 * nOK[testPt - MatchMinLevel]) / nTrials[testPt - MatchMinLevel];
                }
                else
                {
                    pPs[testPt - MatchMinLevel] = double.NaN;
                }
            }

            series = chart.Series.Add("");
			series.ChartType = SeriesChartType.FastPoint;
            series.IsVisibleInLegend = false;
            series.MarkerStep = 1;
            series.MarkerColor = Color.Transparent;
            series.MarkerBorderColor = Color.Blue;
            series.MarkerBorderWidth = 2;
            series.MarkerSize = 9;
            series.MarkerStyle = MarkerStyle.Circle;

            for (var i = MatchMinLevel; i <= MatchMaxLevel; i++)
            {
                // One point per whole level, using the percentages just computed.
                series.Points.AddXY(i, pPs[i - MatchMinLevel]);
            }
            
            // The fitted curve is drawn only when the deviation is positive and both the threshold
            // and the total count are present.
            if (testInformation.ThresholdStandardDeviation > 0 
                && testInformation.TotalItems != null
                && testInformation.Threshold != null)
            {
                //Generate the Spline.
                series = chart.Series.Add("");
                series.ChartType = SeriesChartType.Spline;
                series.IsVisibleInLegend = false;
                series.Color = Color.Black;
                series.BorderWidth = 2;

                double xHalf;

                //Speicher/ Nutzung des Speichers pre-allocation
                var xmin = new double[testInformation.TotalItems.Value];
                // Buffers for GetExtremes, sized to the item count.
                var xmax = new double[testInformation.TotalItems.Value];

                int nmi, ma;
                GetExtremes(xmin, xmax, out nmi, out ma, testInformation.LevelList, testInformation.LevelList.Length);

                // Without at least one minimum and one maximum in the level track, the midpoint
                // falls back to 10 dB below the threshold.
                if (nmi == 0 || ma == 0)
                {
                    xHalf = testInformation.Threshold.Value - 10;
                }
                else
                {
                    // Weighted mean of the median minimum and the median maximum, 5 to 1: medians
                    // 30 and 42 give (150 + 42) / 6 = 32.
                    xHalf = (5.0 * Median(xmin.Take(nmi).ToList()) + Median(xmax.Take(ma).ToList())) / 6.0;
                }

                // The midpoint must lie below the threshold; otherwise the difference used below
                // would be zero or change sign, so it falls back to threshold minus 10.
                if (xHalf >= testInformation.Threshold)
                {
                    xHalf = testInformation.Threshold.Value - 10;
                }

                // Slope of the logistic curve: with xHalf below the threshold the denominator is
                // negative, so tempfit is positive and the curve rises with level. At testPt =
                // xHalf the exponent is 0 and the curve gives 50. At testPt = threshold the
                // exponent equals the logarithm of the constant, so the curve gives 100 / 1.4,
                // about 71.4.
                var tempfit = Math.Log(0.3999999999999999) / (4 * (xHalf - testInformation.Threshold.Value));
                // Evaluates the curve at every whole level from -10 to 100.
                for (var testPt = MatchMinLevel; testPt < MatchMaxLevel + 1; testPt++)
                {
                    series.Points.AddXY(testPt,
                        100.0 / (1 + Math.Exp(4 * (tempfit) * (xHalf - testPt))));
                }
            }
        }

        /// <summary>
        /// Fills the table page with one row per item: number, presented word, three alternative
        /// words and clicked word, in the test's language; rows with a wrong click are coloured.
        /// Columns are added on each call.
        /// </summary>
        public static void GenerateInfoTable(MatchTestInformation testInformation, DataGridView dgView)
        {
            // Selection colours are set to the normal colours, so a selected row looks unselected.
            dgView.DefaultCellStyle.SelectionBackColor = dgView.DefaultCellStyle.BackColor;
            dgView.DefaultCellStyle.SelectionForeColor = dgView.DefaultCellStyle.ForeColor;

            dgView.Columns.Add("0", "#");
            dgView.Columns.Add("1", AppResources.MatchTest_InfoTable_Test_item);
            dgView.Columns.Add("2", AppResources.MatchTest_InfoTable_Test_item2);
            dgView.Columns.Add("3", AppResources.MatchTest_InfoTable_Test_item3);
            dgView.Columns.Add("4", AppResources.MatchTest_InfoTable_Test_item4);
            dgView.Columns.Add("5", AppResources.MatchTest_InfoTable_ClickedItem);

            // Position in AlternativesList, which is read in groups of four per item.
            var alterIdx = 0;

            for (var itemNum = 0; itemNum < testInformation.TotalItems; itemNum++)
            {
                // strings for test info table
                if (testInformation.LanguageId == null)
                {
                    // A missing language is set to German on the test information itself, so later
                    // readers of LanguageId see the changed value.
                    testInformation.LanguageId = (int)MatchLanguageId.LanguageDe;
                }

                var itemText = MatchItems[(MatchLanguageId)testInformation.LanguageId.Value][testInformation.TestItemList[itemNum]];
                var clickedItemText = MatchItems[(MatchLanguageId)testInformation.LanguageId.Value][testInformation.ClickItemList2[itemNum]];

                // Falls der geklickte Test falsch war, wird die Zeile markiert
                var testItemRight = testInformation.TestItemList[itemNum] == testInformation.ClickItemList2[itemNum];

                // Picks three alternatives from the item's group of four, skipping the entry equal
                // to the presented item. Example: group 7, 3, 9, 12 with presented item 3 gives 7,
                // 9, 12 and leaves the index at 4.
                var alternativeItemText = new string[3];
                for (var i = 0; i < 3; i++)
                {
                    // Startwort soll pro Zeile nur 1x angezeigter werden
                    if (testInformation.AlternativesList[alterIdx] != testInformation.TestItemList[itemNum])
                    {
                        alternativeItemText[i] = MatchItems[(MatchLanguageId)testInformation.LanguageId.Value][testInformation.AlternativesList[alterIdx++]];
                    }
                    else
                    {
                        alterIdx++;
                        alternativeItemText[i] = MatchItems[(MatchLanguageId)testInformation.LanguageId.Value][testInformation.AlternativesList[alterIdx++]];
                    }
                }

                dgView.Rows.Add((itemNum + 1), itemText, alternativeItemText[0], alternativeItemText[1], alternativeItemText[2], clickedItemText);

                // Rows are added in item order, so Rows[itemNum] is the row just added.
                if (!testItemRight)
                {
                    dgView.Rows[itemNum].DefaultCellStyle.BackColor = Color.LightCoral;
                }

                // When the presented item was not among the first three entries, the loop used
                // only three of the four; this skips the fourth so the next item starts on its own
                // group. Example: group 7, 9, 12, 3 with presented item 3 stops at index 3 and
                // moves on to 4.
                if (alterIdx % 4 != 0)
                {
                    alterIdx++;
                }
            }

            // The height is the row count times the first row's height, so at least one item must
            // have produced a row.
            dgView.Height = dgView.Rows.Count * dgView.Rows[0].Height;

            // The font is set last, after the height has been computed from the current row
            // height.
            dgView.Font = new Font("Times", 9);
        }
        

		#region GenerateFormatedResultText

		/// <summary>
		/// Selects which text GenerateFormatedResultText builds; a value not listed yields an empty
		/// string.
		/// </summary>
		public enum MatchTextMode
		{
			ThreshLabel = 1,
			Threshold = 2,
			Intelligibility = 3,
			Language = 4
		}

		/// <summary>
		/// Generates a formatted result string in specific given format.
		/// </summary>
		/// <param name="ti">Test information entity.</param>
		/// <param name="mode"><see cref="MatchTextMode"/>.</param>
		/// <returns>Formatted result string as <see cref="String"/>.</returns>
		public static string GenerateFormatedResultText(MatchTestInformation ti, MatchTextMode mode)
		{
			// The empty string remains the result for Intelligibility outside fixed mode and for
			// any unlisted mode.
			var txt = string.Empty;
			// Noise-mode tests are labelled SNR, all others SPL.
			var levelLabel = ti.IsNoiseModeTest ? "SNR" : "SPL";
			switch (mode)
			{
				case MatchTextMode.Intelligibility:
					if (ti.IsFixedModeTest)
					{
						double percent = 0;
						// The percentage stays 0 unless both counts exist and are positive: 17
						// correct of 20 gives 85 and prints "85%".
						if (ti.CorrectItems != null && ti.TotalItems != null && ti.TotalItems > 0 && ti.CorrectItems > 0)
						{
							percent = (100.0 * ti.CorrectItems.Value) / ti.TotalItems.Value;
						}

						txt = $"{percent:N0}%";
					}
					break;

				case MatchTextMode.ThreshLabel:
					if (ti.IsFixedModeTest)
					{
						txt = AppResources.Common_Level_Caption;
					}
					else
					{
						txt = AppResources.Common_Threshold_Caption;
					}
					break;

				case MatchTextMode.Threshold:
					// Fixed mode prints the level without decimals, for example "45 dB SPL";
					// adaptive mode adds one decimal and the deviation, for example "32.5 dB SNR ±
					// 2.1 dB". Number formatting follows the current culture.
					if (ti.IsFixedModeTest)
					{
						txt = $"{ti.TestedThreshold:N0} dB {levelLabel}";
					}
					else
					{
						txt = $"{ti.TestedThreshold:N1} dB {levelLabel} ± {ti.ThresholdStandardDeviation:N1} dB";
					}
					break;

				case MatchTextMode.Language:
					if (ti.LanguageId != null)
					{
						// Unpacks the two letters of the code: 25701 >> 8 is 100 ('d') and 25701 &
						// 0xff is 101 ('e'), giving "de".
						var languageString = new string(new []{(char)(ti.LanguageId >> 8), (char)(ti.LanguageId & 0xff)});
						if (!string.IsNullOrEmpty(languageString))
						{
							try
							{
								// Replaces the code with the culture's display name; an unknown
								// code raises CultureNotFoundException, which is swallowed so the
								// raw two letters are shown.
								languageString = new CultureInfo(languageString).DisplayName;
							}
							catch (CultureNotFoundException)
							{
							}
						}
						txt = languageString;
					}
					else
					{
						// Shown when no language code is stored.
						txt = "--";
					}
					break;
			}

			return txt;
		}
		#endregion
    }
}
