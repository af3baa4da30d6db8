/*
 * A header control that holds a title label and two image boxes and listens to a test viewer view
 * model. The constructor requires the view model, subscribes to its PropertyChanged event before
 * building the designer controls, and then clears both images. A TestEntity change is routed
 * through InvokeIfRequired to OnUpdateTestInformation, and Dispose removes the subscription when
 * disposing is true.
 */
using DevExpress.XtraEditors;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.TestViewer.Contracts.Viewers;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuareVel.UserInterface.WindowsForms.Extensions;


namespace QuareVel.TestViewer.Common.WindowsForms.Common
{
    public partial class TestViewerHeader : XtraUserControl
    {
        private readonly ITestViewerViewModel _viewModel;

        /// <summary>
        /// required Designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TestViewerHeader(ITestViewerViewModel viewModel)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            InitializeComponent();

            _rightEarImage.Image = null;
            _leftEarImage.Image = null;
        }
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The null-conditional on e means that null event args are ignored instead of
            // throwing.
            if (e?.PropertyName == nameof(ITestViewerViewModel.TestEntity))
                this.InvokeIfRequired(OnUpdateTestInformation);
        }

        private void OnUpdateTestInformation()
        {
            var testInformation = _viewModel?.TestEntity;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the view model from keeping this control alive and calling into
            // it after disposal.
            if (disposing)
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
