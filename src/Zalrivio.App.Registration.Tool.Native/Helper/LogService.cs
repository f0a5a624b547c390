using System.IO;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace Zalrivio.App.Registration.Tool.Native.Helper;

public class LogService
{
    // Reference to the TextBox in the MainWindow
    private static TextBox? _logTextBox;

    // File path for writing logs
    private static string? _logFilePath;

    // Method to initialize the referenced textbox and set the log file path
    public static void Initialize(TextBox logTextBox)
    {
        // Must run before LogMessage or MoveLogFile, which rely on the path set here.
        _logTextBox = logTextBox;
        // Create a log file name in the temp folder
        string appDataPath = Path.GetTempPath();
        string dateTimeString = DateTime.Now.ToString("ddMMyyyyHHmmss");
        _logFilePath = Path.Combine(appDataPath, "output_" + dateTimeString + ".log");
        LogMessage("Log console initialized.");
    }

    public static void LogMessage(string message)
    {
        // Append log to TextBox with a timestamp
        _logTextBox?.Dispatcher.Invoke(() =>
        {
            _logTextBox.AppendText($"{DateTime.Now:HH:mm:ss} - {message}\n");
            _logTextBox.ScrollToEnd(); // Scroll to the latest log
        });

        // Write log to a text file
        WriteToFile($"{DateTime.Now:HH:mm:ss} - {message}\n");
    }

    private static void WriteToFile(string logMessage)
    {
        try
        {
            File.AppendAllText(_logFilePath, logMessage);
        }
        catch (Exception)
        {
            MessageBox.Show("Failed to write the output to the debug log file.", "Log file output failed", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    public static void MoveLogFile(string outputFilePath)
    {
        string logfilename = Path.GetFileName(_logFilePath);
        // Keeps the log's own name but places it in the output file's folder; File.Move throws if
        // that name already exists there.
        string destinationPath = Path.Combine(Path.GetDirectoryName(outputFilePath),logfilename);

        File.Move(_logFilePath, destinationPath);
    }
}
