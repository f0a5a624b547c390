/*
 * Holds permission flags where GuestUser drives two others: switching it on disables
 * M365ConnectorEnabled and turns M365Connector on, switching it off does the reverse, and
 * re-enabling M365ConnectorEnabled clears GuestUser. The change guards on these three setters stop
 * the mutual calls from recursing. The other flags just store their value and notify.
 */
using Zalrivio.App.Registration.Tool.Native.ViewModels;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class WorkspaceAppPermissionsModel : ViewModelBase
    {

        private bool _m365ConnectorEnabled = true;
        public bool M365ConnectorEnabled
        {
            get
            {
                return _m365ConnectorEnabled;
            }
            set
            {
                // The guard ends the loop with GuestUser: clearing GuestUser sets this to true,
                // which calls GuestUser = false again, and that call stops at its own equality
                // check.
                if (_m365ConnectorEnabled != value)
                {
                    _m365ConnectorEnabled = value;
                    OnPropertyChanged(nameof(M365ConnectorEnabled));
                    // Only the transition to true touches GuestUser; setting false here leaves
                    // GuestUser and M365Connector as they are.
                    if (_m365ConnectorEnabled)
                    {
                        GuestUser = false;
                    }
                }
            }
        }

        /// <summary>
        /// Starts true and is independent of every other flag.
        /// </summary>
        private bool _auth = true;
        public bool Auth
        {
            get
            {
                return _auth;
            }
            set
            {
                if (_auth != value)
                {
                    _auth = value;
                    OnPropertyChanged(nameof(Auth));
                }
            }
        }
        private bool _m365Widget;
        public bool M365Widget
        {
            get { return _m365Widget; }
            set
            {
                _m365Widget = value; OnPropertyChanged(nameof(M365Widget));
            }
        }

        private bool _m365Teams;
        public bool M365Teams
        {
            get { return _m365Teams; }
            set
            {
                _m365Teams = value; OnPropertyChanged(nameof(M365Teams));
            }
        }

        private bool _linkFilesAndFolder;
        public bool LinkFilesAndFolder
        {
            get { return _linkFilesAndFolder; }
            set
            {
                _linkFilesAndFolder = value; OnPropertyChanged(nameof(LinkFilesAndFolder));
            }
        }

        private bool _m365Connector;
        public bool M365Connector
        {
            get { return _m365Connector; }
            set
            {
                if (_m365Connector != value)
                {
                    _m365Connector = value;
                    OnPropertyChanged(nameof(M365Connector));
                }
            }
        }

        private bool _guestUser;
        public bool GuestUser
        {
            get { return _guestUser; }
            set
            {
                // Trace from defaults (enabled true, guest false, connector false): GuestUser =
                // true gives enabled false and connector true; GuestUser = false then gives
                // enabled true and connector false.
                if (_guestUser != value)
                {
                    _guestUser = value;
                    OnPropertyChanged(nameof(GuestUser));
                    if (_guestUser)
                    {
                        M365ConnectorEnabled = false;
                        M365Connector = true;
                    }
                    else
                    {
                        M365ConnectorEnabled = true;
                        M365Connector = false;
                    }
                }
            }
        }

        private bool _m365Migration;
        public bool M365Migration
        {
            get { return _m365Migration; }
            set { _m365Migration = value; OnPropertyChanged(nameof(M365Migration)); }
        }

    }
}
