/*
 * WPF value converters, input checks and output file setup for the registration tool's UI. The
 * converters map bound values to booleans, radio button selections and visibility. InputValidation
 * checks email and subdomain formats with regexes that time out after one second, strips scheme
 * and www from URLs, and lets the user choose a folder for the timestamped output file that
 * DeployCustomersApp later appends to.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using Ookii.Dialogs.Wpf;

namespace Zalrivio.App.Registration.Tool.Native.Helper;

public class StringIsNullOrEmptyConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any value that is not a string, including null, counts as empty and yields true.
        return string.IsNullOrEmpty(value as string);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

public class RadioButtonConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A radio button is checked when the bound value's text equals its ConverterParameter. Two
        // nulls compare equal.
        return value?.ToString() == parameter?.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if ((bool)value)
        {
            return parameter == null ? null : parameter.ToString();
        }
        // When a button is unchecked, the source is left alone, so only the newly checked button
        // writes its parameter back.
        return Binding.DoNothing;
    }
}

public class BooleanToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool isVisible)
        {
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
        // Null or non-boolean values hide the element rather than failing.
        return Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

public class NumberToWordConverter
{
    /// <summary>
    /// Replaces only the first character with its Dutch number word. For example, "3Mark" becomes
    /// "drieMark". The name must be non-empty and start with a digit, or the indexing or dictionary
    /// lookup throws.
    /// </summary>
    public static string ConvertFirstNumberToWord(string klantname)
    {
        Dictionary<char, string> numberWords = new()
        {
            { '0', "nul" },
            { '1', "een" },
            { '2', "twee" },
            { '3', "drie" },
            { '4', "vier" },
            { '5', "vijf" },
            { '6', "zes" },
            { '7', "zeven" },
            { '8', "acht" },
            { '9', "negen" }
        };
        char firstChar = klantname[0];
        return numberWords[firstChar] + klantname.Substring(1);
    }
}

public class InputValidation
{
    public static bool IsValidEmail(string email)
    {
        if (string.IsNullOrEmpty(email)) return false;

        try
        {
            string emailPattern = @"^[a-zA-Z0-9._-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$";
            TimeSpan timeout = TimeSpan.FromSeconds(1);
            Regex regex = new(emailPattern, RegexOptions.None, timeout);

            return regex.IsMatch(email);
        }
        catch (RegexMatchTimeoutException)
        {
            return false; // Treat as invalid if timeout occurs
        }
    }

    public static bool IsValidSubdomain(string workspaceUrl)
    {
        if (string.IsNullOrEmpty(workspaceUrl))
            return false;

        try
        {
            string subdomainPattern = @"^(?!www\.)([a-z0-9-]+)\.[a-z0-9-]+\.[a-z]{2,}$";
            TimeSpan timeout = TimeSpan.FromSeconds(1);
            Regex regex = new(subdomainPattern, RegexOptions.None, timeout);

            return regex.IsMatch(workspaceUrl);
        }
        catch (RegexMatchTimeoutException)
        {
            return false; // Treat as invalid if timeout occurs
        }
    }

    public static string StripUrlPrefix(string url)
    {
        url = url?.Replace("http://", string.Empty, StringComparison.OrdinalIgnoreCase)
                   .Replace("https://", string.Empty, StringComparison.OrdinalIgnoreCase);
        url = url?.Replace("www.", string.Empty, StringComparison.OrdinalIgnoreCase);
        // Strips all trailing slashes, and turns a null input into an empty string.
        url = url?.TrimEnd('/') ?? string.Empty;
        return url;
    }

    public static string? CreateOutputFile()
    {
        // Define the file name
        string baseFileName = "Zalrivio App Registratie gegevens";
        // The second-level timestamp keeps each run's file name distinct.
        string dateTimeString = DateTime.Now.ToString("yyyyMMdd_HHmmss");

        // Open a dialog to select a folder and file name
        VistaFolderBrowserDialog folderDialog = new()
        {
            Description = "Select a folder to save the file",
            UseDescriptionForTitle = true, // This makes the dialog title display your description
            ShowNewFolderButton = true
        };

        // Show the dialog and get the result
        string outputPath = folderDialog.ShowDialog() == true
            ? folderDialog.SelectedPath
            : Path.GetTempPath();
        string fileName = baseFileName + "_" + dateTimeString + ".txt";
        string outputFile = Path.Combine(outputPath, fileName);

        try
        {
            // Create the file if it doesn't exist
            if (!File.Exists(outputFile))
            {
                // The header is written only for a new file; an existing file is left unchanged
                // and its path still returned.
                string fileContent = "/********************************/" + Environment.NewLine
                    + "/*   Zalrivio App Registrations  */" + Environment.NewLine +
                    "/********************************/" + Environment.NewLine + Environment.NewLine;
                File.WriteAllText(outputFile, fileContent); // Create the file with a header
                LogService.LogMessage($"File created successfully at: {outputFile}");
            }
            else
            {
                LogService.LogMessage($"File already exists at: {outputFile}");
            }
        }
        catch (Exception ex)
        {
            LogService.LogMessage($"Error creating file: {ex.Message}");
            // A null return means no output file could be created.
            return null;
        }
        return outputFile;
    }
}
