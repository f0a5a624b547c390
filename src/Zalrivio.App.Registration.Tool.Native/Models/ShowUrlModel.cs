/*
 * Holds three bool flags that choose which URL kinds are shown, and raises a change notification
 * through ViewModelBase whenever one is set.
 */
namespace Zalrivio.App.Registration.Tool.Native.Models
{
    using Zalrivio.App.Registration.Tool.Native.ViewModels;

    public class ShowUrlModel : ViewModelBase
    {
        /// <summary>
        /// All three flags start as false, the bool default, until a setter assigns them.
        /// </summary>
        public ShowUrlModel()
        {

        }


        #region getter setter
        private bool _showCustomersUrl;
        public bool ShowCustomersUrl { get 
            { return _showCustomersUrl; }
            set 
            {
                _showCustomersUrl = value;
                // Called on every assignment, even when the value does not change, so bindings are
                // notified each time.
                OnPropertyChanged(nameof(ShowCustomersUrl));
            } 
        }
        private bool _showZalrivioUrl;
        public bool ShowZalrivioUrl {
            get
            { return _showZalrivioUrl; }
            set
            {
                _showZalrivioUrl = value;
                OnPropertyChanged(nameof(ShowZalrivioUrl));
            }
        }
        private bool _showSuiteUrl;
        public bool ShowSuiteUrl {
            get
            { return _showSuiteUrl; }
            set
            {
                _showSuiteUrl = value;
                OnPropertyChanged(nameof(ShowSuiteUrl));
            }
        }
        #endregion

    }
}
