/*
 * Static UI helpers for opening URLs, showing message boxes, and building the asterisk frame line
 * used in output file headers.
 */
using System.Diagnostics;
using System.Windows;

namespace Zalrivio.App.Registration.Tool.Native.Helper;

public class UserElements
{
    public static void OpenBrowser(string url)
    {
        ProcessStartInfo psi = new()
        {
            FileName = url,
            UseShellExecute = true
        };

        // Shell execute lets the operating system open the URL with its default handler. Only the
        // returned process handle is disposed.
        Process.Start(psi)?.Dispose();
    }

    public static void ShowErrorAndExit(string errorMessage, string caption)
    {
        MessageBox.Show(errorMessage, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        // Exit code 1 ends the process after the user closes the error box.
        Environment.Exit(1);
    }

    public static MessageBoxResult ShowInformation(string message, string caption)
    {
        return MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
    }
    public static MessageBoxResult ShowErrorAndStop(string errorMessage, string caption)
    {
        return MessageBox.Show(errorMessage, caption, MessageBoxButton.OK, MessageBoxImage.Error);
    }

    public static async Task<string> AsteriskOutputAsync(string text)
    {
        // The result is as wide as the input. For example, a 20-character title gives 18 asterisks
        // plus two slashes, and inputs shorter than two characters still give "//".
        int asteriskAmount = Math.Max(0, text.Length - 2); // Ensure asteriskAmount is non-negative

        return await Task.FromResult("/" + new string('*', asteriskAmount) + "/");
    }
}
