// Stand-in for the Windows API Code Pack shell dialogs, which the package registry here does not
// serve: only the members that MainWindow calls, handed on to the framework's own dialogs.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        public string InitialDirectory { get; set; }
        public bool IsFolderPicker { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                folderDialog.SelectedPath = InitialDirectory;
                if (folderDialog.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = folderDialog.SelectedPath;
            }
            else
            {
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                fileDialog.InitialDirectory = InitialDirectory;
                if (fileDialog.ShowDialog() != true)
                    return CommonFileDialogResult.Cancel;
                FileName = fileDialog.FileName;
            }
            return CommonFileDialogResult.Ok;
        }
    }
}
