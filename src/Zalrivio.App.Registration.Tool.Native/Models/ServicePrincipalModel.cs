/*
 * Wraps one service principal id as a Guid and raises PropertyChanged on every assignment,
 * including unchanged values.
 */
using Zalrivio.App.Registration.Tool.Native.ViewModels;
using System;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class ServicePrincipalModel : ViewModelBase
    {
        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged(nameof(Id)); }
        }
    }
}
