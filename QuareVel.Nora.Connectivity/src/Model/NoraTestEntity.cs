/*
 * Holds one audiometry test listed from the external system, carrying its date, type, description,
 * raw file data and parsed test information, plus selection and highlight flags for display. Only
 * IsSelected and IsHighlighted raise change notifications, and all other properties are plain
 * auto-properties that notify nothing when set.
 */
using System;
using System.Collections.Generic;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.Nora.Connectivity.Model
{
    public class NoraTestEntity : ObservableEntity
    {

        public DateTime? FristLevelGrouping { get; set; }
        public DateTime? SecondLevelGrouping { get; set; }

        private bool _isSelected;
        private bool _isHighlighted;
        public DateTime? TestDate { get; set; }

        public TestType? TestType { get; set; }

        public string TestDescription { get; set; }

        public string UserName { get; set; }

        /// <summary>
        ///     Holds the raw file data from Nora, if any were present.
        /// </summary>
        public byte[] RawData { get; set; }

        public ITestInformation TestInformation { get; set; }

        public List<IProvideAdditionalTestDetailData> AdditionalTestInformation { get; set; }

        /// <summary>
        /// Setting the value it already holds returns early, so OnPropertyChanged fires only on a
        /// real change, such as false to true, and not on true to true.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsHighlighted
        {

            get => _isHighlighted;
            set
            {
                if (value == _isHighlighted)
                {
                    return;
                }

                _isHighlighted = value;
                OnPropertyChanged(nameof(IsHighlighted));
            }
        }

        /// <summary>
        ///     Is true, if this test was just completed and should be preselected in the AudioMaGic interface, if started.
        /// </summary>
        public bool IsCurrentSelection { get; set; }

        public int ExternalTestId { get; set; }

        /// <summary>
        /// Starts AdditionalTestInformation as an empty list, so callers can add to it without a
        /// null check unless the property is later set to null.
        /// </summary>
        public NoraTestEntity()
        {
            this.AdditionalTestInformation = new List<IProvideAdditionalTestDetailData>();
        }
    }
}
