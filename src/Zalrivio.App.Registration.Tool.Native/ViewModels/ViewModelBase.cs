/*
 * Base for the bindable models: OnPropertyChanged raises PropertyChanged synchronously with the
 * given name and does nothing when no handler is subscribed.
 */
using System.ComponentModel;

namespace Zalrivio.App.Registration.Tool.Native.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
