// Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog, which no package registry here serves.
// It holds only the members the program calls and hands the work to WPF's own OpenFolderDialog.
using Microsoft.Win32;

namespace Ookii.Dialogs.Wpf;

public class VistaFolderBrowserDialog
{
    public string Description { get; set; } = string.Empty;
    public bool UseDescriptionForTitle { get; set; }
    public bool ShowNewFolderButton { get; set; }
    public string SelectedPath { get; set; } = string.Empty;

    public bool? ShowDialog()
    {
        OpenFolderDialog dialog = new() { FolderName = SelectedPath };
        if (UseDescriptionForTitle)
        {
            dialog.Title = Description;
        }

        bool? result = dialog.ShowDialog();
        if (result == true)
        {
            SelectedPath = dialog.FolderName;
        }
        return result;
    }
}
