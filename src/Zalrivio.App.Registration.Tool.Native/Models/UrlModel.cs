/*
 * Holds a set of related strings for binding: an environment name, customers, customers base,
 * workspace, suite and API URLs, a suite tenant name and a social suffix. Every setter compares
 * the new string with the stored one and raises PropertyChanged only on a difference, so
 * re-assigning the same text is silent. Each property is stored independently; none is derived
 * from or updates another.
 */
using Zalrivio.App.Registration.Tool.Native.ViewModels;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class UrlModel : ViewModelBase
    {
        /// <summary>
        /// Backed by _environment, which is declared at the bottom of the class.
        /// </summary>
        public string Environment
        {
            get { return _environment; }
            set
            {
                // String == is ordinal and case-sensitive: changing "Test" to "test" raises the
                // event, assigning "Test" again does not, and null to null is also silent.
                if (_environment != value)
                {
                    _environment = value;
                    OnPropertyChanged(nameof(Environment));
                }
            }
        }

        private string _customersUrl;
        public string CustomersUrl
        {
            get { return _customersUrl; }
            set
            {
                if (_customersUrl != value)
                {
                    _customersUrl = value;
                    OnPropertyChanged(nameof(CustomersUrl));
                }
            }
        }

        private string _customersBaseUrl;
        /// <summary>
        /// Kept separately from CustomersUrl; setting one never changes the other.
        /// </summary>
        public string CustomersBaseUrl
        {
            get { return _customersBaseUrl; }
            set
            {
                if (_customersBaseUrl != value)
                {
                    _customersBaseUrl = value;
                    OnPropertyChanged(nameof(CustomersBaseUrl));
                }
            }
        }

        private string _workspaceUrl;
        public string WorkspaceUrl
        {
            get { return _workspaceUrl; }
            set
            {
                if (_workspaceUrl != value)
                {
                    _workspaceUrl = value;
                    OnPropertyChanged(nameof(WorkspaceUrl));
                }
            }
        }

        private string _suiteUrl;
        public string SuiteUrl
        {
            get { return _suiteUrl; }
            set
            {
                if (_suiteUrl != value)
                {
                    _suiteUrl = value;
                    OnPropertyChanged(nameof(SuiteUrl));
                }
            }
        }

        private string _apiUrl;
        public string ApiUrl
        {
            get { return _apiUrl; }
            set
            {
                if (_apiUrl != value)
                {
                    _apiUrl = value;
                    OnPropertyChanged(nameof(ApiUrl));
                }
            }
        }

        private string _suiteTenantName;
        public string SuiteTenantName
        {
            get { return _suiteTenantName; }
            set
            {
                if (_suiteTenantName != value)
                {
                    _suiteTenantName = value;
                    OnPropertyChanged(nameof(SuiteTenantName));
                }
            }
        }

        private string _socialSuffix;
        public string SocialSuffix
        {
            get { return _socialSuffix; }
            set 
            { 
                // Operands are reversed compared with the other setters, but != on strings is
                // symmetric, so the behaviour is the same.
                if (value != _socialSuffix)
                {
                    _socialSuffix = value;
                    OnPropertyChanged(nameof(SocialSuffix));
                }
            }
        }

        private string _environment;
    }
}
