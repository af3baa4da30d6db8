/*
 * User control that shows test settings through a view model held in its DataContext. Start passes
 * its argument to the view model's initialization, and the property grid expansion handler opens
 * TestInformation rows while the grid initializes.
 */
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using System;
using System.Threading;
using System.Windows.Controls;
using DevExpress.Xpf.PropertyGrid;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.TestViewer.Common.Wpf.TestSettingsViewers.ViewModels;

namespace QuareVel.TestViewer.Common.Wpf.TestSettingsViewers.Views
{
   /// <summary>
   /// Interaction logic for TestSettingsView.xaml
   /// </summary>
   public partial class TestSettingsView : UserControl, ITestSettingsViewer
   {
      #region Construction

      /// <summary>
      /// Kept private so the view is created only through the constructor that supplies a view
      /// model.
      /// </summary>
      private TestSettingsView()
      {
         InitializeComponent();
      }

      public TestSettingsView(TestSettingsViewerViewModel testSettingsViewerViewModel) : this()
      {
         ViewModel = testSettingsViewerViewModel ?? throw new ArgumentNullException(nameof(testSettingsViewerViewModel));
      }
      #endregion
      #region Properties, Indexers

      public ITestViewerViewModel ViewModel
      {
         // Returns null when the DataContext does not implement ITestViewerViewModel.
         get => DataContext as ITestViewerViewModel;
         set {
            DataContext = value;
         } 
      }

      /// <summary>
      /// Initializes only view models that implement IProvideViewModelInitialization and returns
      /// true either way.
      /// </summary>
      public bool Start(object obj = null)
      {
         (ViewModel as IProvideViewModelInitialization)?.Initialize(obj);
         return true;
      }

      public bool Suspend(CancellationToken cancellationToken = default)
      {
         return true;
      }

      private void OnCustomExpand(object sender, CustomExpandEventArgs args)
      {
         // Only while the grid initializes does a row whose property path contains TestInformation
         // start expanded; other rows keep the grid's default.
         if (args?.IsInitializing == true) {
            if (args.Row?.HasPropertyDefinition ?? false) {
               if (args.Row?.FullPath?.Contains("TestInformation") ?? false) {
                  args.IsExpanded = true;
               }
            }
         }
      }

      #endregion
   }
}
