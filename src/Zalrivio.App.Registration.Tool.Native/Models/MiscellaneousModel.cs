/*
 * Holds UI state for a run: a version label, progress bar text, value, maximum and visibility, a
 * create-button flag, three popup flags and counts of apps to create and created. Most setters
 * raise PropertyChanged only when the value actually changes, but ProgressBarText and the popup
 * flags raise it on every assignment. No property updates another, so callers keep the progress
 * value, maximum and app counts consistent themselves.
 */
using Zalrivio.App.Registration.Tool.Native.ViewModels;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class MiscellaneousModel : ViewModelBase
    {
        /// <summary>
        /// Starts with a fixed label, so a bound view shows it before anything assigns a value.
        /// </summary>
        private string _versionNummer = "v5.4.7";
        public string VersionNummer
        {
            get { return _versionNummer; }
            set
            {
                if (_versionNummer != value)
                {
                    _versionNummer = value;
                    OnPropertyChanged(nameof(VersionNummer));
                }
            }
        }

        /// <summary>
        /// Unlike the guarded setters, assigning the same text again still raises PropertyChanged.
        /// </summary>
        private string _progressBarText;
        public string ProgressBarText
        {
            get { return _progressBarText; }
            set
            {
                _progressBarText = value; OnPropertyChanged(nameof(ProgressBarText));
            }
        }

        /// <summary>
        /// The only flag that starts true; the others start false.
        /// </summary>
        private bool createButton = true;
        public bool CreateButton
        {
            get { return createButton; }
            set 
            {
                if (createButton != value)
                {
                    createButton = value;
                    OnPropertyChanged(nameof(CreateButton));
                }
            }
        }

        private bool _progressBarVisible = false;
        public bool ProgressBarVisible
        {
            get { return _progressBarVisible; }
            set
            {
                if (_progressBarVisible != value)
                {
                    _progressBarVisible = value;
                    OnPropertyChanged(nameof(ProgressBarVisible));
                }
            }
        }

        /// <summary>
        /// Popup flags notify on every set, so assigning true while already true still raises the
        /// event.
        /// </summary>
        private bool _azureGroupPopup;
        public bool AzureGroupPopup
        {
            get { return _azureGroupPopup; }
            set { _azureGroupPopup = value; OnPropertyChanged(nameof(AzureGroupPopup)); }
        }

        private bool _mailBoxPopup;

        public bool MailBoxPopup
        {
            get { return _mailBoxPopup; }
            set { _mailBoxPopup = value; OnPropertyChanged(nameof(MailBoxPopup)); }
        }

        private bool _migratieUrlPopup;
        public bool MigratieUrlPopup
        {
            get { return _migratieUrlPopup; }
            set { _migratieUrlPopup = value; OnPropertyChanged(nameof(MigratieUrlPopup)); }
        }

        /// <summary>
        /// Any int is stored as given: nothing clamps it to 0..ProgressBarMaximumValue, so 12 with
        /// a maximum of 10 is kept as 12.
        /// </summary>
        private int _progressBarValue;
        public int ProgressBarValue
        {
            get { return _progressBarValue; }
            set
            {
                if (_progressBarValue != value)
                {
                    _progressBarValue = value; OnPropertyChanged(nameof(ProgressBarValue));
                }
            }
        }

        private int _progressBarMaximumValue;
        public int ProgressBarMaximumValue
        {
            get { return _progressBarMaximumValue; }
            set
            {
                if (_progressBarMaximumValue != value)
                {
                    _progressBarMaximumValue = value;
                    OnPropertyChanged(nameof(ProgressBarMaximumValue));
                }
            }
        }

        /// <summary>
        /// AppsToCreate and AppsCreated are independent counters; changing one touches neither the
        /// other nor the progress bar values.
        /// </summary>
        private int _appsToCreate;
        public int AppsToCreate
        {
            get { return _appsToCreate; }
            set
            {
                if (_appsToCreate != value)
                {
                    _appsToCreate = value;
                    OnPropertyChanged(nameof(AppsToCreate));
                }
            }
        }

        private int _appsCreated;
        public int AppsCreated
        {
            get { return _appsCreated; }
            set
            {
                if (_appsCreated != value)
                {
                    _appsCreated = value;
                    OnPropertyChanged(nameof(AppsCreated));
                }
            }
        }

    }
}
