/*
 * Drives the main window: the constructor builds the XAML content and hands LogTextBox to
 * LogService before logging a start message, so later log calls have a box to write to. The
 * handlers keep the log scrolled to its newest line, open hyperlinks through the shell, cut the
 * KlantNaam text down to ASCII letters and digits, and move keyboard focus into MailBox when its
 * popup opens.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Zalrivio.App.Registration.Tool.Native.Helper;

namespace Zalrivio.App.Registration.Tool.Native
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            LogService.Initialize(LogTextBox);

            LogService.LogMessage($"Zalrivio App Registration Tool - Started.");
        }

        private void LogTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            LogTextBox.ScrollToEnd();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        }

        private void KlantNaam_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                var text = textBox.Text;
                var allowedCharacters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                var newText = new string(text.Where(c => allowedCharacters.Contains(c)).ToArray());

                if (newText != text)
                {
                    int caretIndex = textBox.CaretIndex;
                    // Setting Text raises this handler again, but the new text passes the filter
                    // unchanged, so that second pass changes nothing.
                    textBox.Text = newText;
                    // The caret moves back by the number of characters removed: typing '-' into
                    // "abc" after 'b' gives "ab-c" with caret 3; the filter gives "abc", and the
                    // caret becomes 3 - (4 - 3) = 2, just after 'b'.
                    textBox.CaretIndex = caretIndex - (text.Length - newText.Length);

                    UserElements.ShowInformation("Speciale characters zijn niet toegestaan in de klantnaam!", "Speciale characters gedetecteerd!");
                }
            }
        }

        private void MailBoxPopup_Opened(object sender, System.EventArgs e)
        {
            // Focus is set later at Input priority rather than at once, so it happens after the
            // popup has finished opening.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                MailBox.Focus();
                Keyboard.Focus(MailBox);
            }), System.Windows.Threading.DispatcherPriority.Input);
        }
    }
}
