/*
 * Holds one language's title and description for a risk indicator: Name holds the language key and
 * Value the display text passed in by the row model. Both texts are change-tracking wrappers whose
 * setters move this object's handler from the old wrapper to the new one. As a result, edits raise
 * the text's own property name and IsChanged, which the parent row observes.
 */
using QuareVel.ANNA.UserInterface.Models;

namespace QuareVel.ANNA.Modules.PatientManagement.Models.RiskIndicator
{
    public class RiskIndicatorListViewLanguageText : BindableNameValueObject<string, string>
    {
        /// <summary>
        /// Copies the name and value and wraps the source texts in new StateDataType instances, so
        /// the copy shares no wrappers or handlers with the source and starts its own tracking.
        /// </summary>
        public RiskIndicatorListViewLanguageText(RiskIndicatorListViewLanguageText risk) : base(risk.Name, risk.Value)
        {
            Title = new StateDataType<string>((string)risk.Title);
            Description = new StateDataType<string>((string)risk.Description);
        }
        public RiskIndicatorListViewLanguageText(string code, string language, string title, string description)
        {
            Name = code;
            Value = language;
            Title = new StateDataType<string>(title);
            Description = new StateDataType<string>(description);
        }

        /// <summary>
        /// True when either text wrapper reports a change; both wrappers must be set, as both
        /// constructors do.
        /// </summary>
        public bool IsChanged => Title.IsChanged || Description.IsChanged;

        public StateDataType<string> Title
        {
            get => GetProperty(() => Title);
            set
            {
                if (Title != null)
                    Title.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Title, value);

                if (Title != null)
                    Title.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> Description
        {
            get => GetProperty(() => Description);
            set
            {
                if (Description != null)
                    Description.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Description, value);

                if (Description != null)
                    Description.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        /// <summary>
        /// Forwards a wrapper's change under its property name, and raises IsChanged for any
        /// sender.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Finally, notify the view (the row) that something changed
            if (sender == Title)
                RaisePropertyChanged(nameof(Title));
            else if (sender == Description)
                RaisePropertyChanged(nameof(Description));

            RaisePropertyChanged(nameof(IsChanged));
        }
    }
}
