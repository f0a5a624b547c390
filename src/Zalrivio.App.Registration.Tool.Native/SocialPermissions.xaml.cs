/*
 * Window whose bindings read from the MainViewModel instance passed in by the caller, which it
 * sets as its DataContext.
 */
using System.Windows;
using Zalrivio.App.Registration.Tool.Native.ViewModels;

namespace Zalrivio.App.Registration.Tool.Native
{
    /// <summary>
    /// Interaction logic for SocialPermissions.xaml
    /// </summary>
    public partial class SocialPermissions : Window
    {
        public SocialPermissions(MainViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
