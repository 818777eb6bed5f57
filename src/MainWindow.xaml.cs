/*
 * Edits a key=value text file of terrain data paths through a window of text boxes. The
 * constructor fills the boxes from that file, and only afterwards hooks their TextChanged events,
 * so loading does not count as an edit. Any later edit or dialog pick clears mIsSave, which the
 * Closing handler checks before letting the window close. Picking a new folder for Global scans it
 * and fills the other boxes. Saving writes every box except Global back to the same file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ConfigPritetro
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private JSONNode configNode;
        private bool NameDefined = false;

        /// <summary>
        /// True while the boxes match what was last loaded or saved; cleared by any text change or
        /// dialog pick.
        /// </summary>
        private bool mIsSave = true;

        public MainWindow()
        {
            InitializeComponent();
            // Runs before the TextChanged handlers below are attached, so filling the boxes here
            // leaves mIsSave true.
            LoadLocalInfo();


            Closing += MainWindow_Closing;
            Global.TextChanged += WhenTextChanged;
            MNT.TextChanged += WhenTextChanged;
            RGB.TextChanged += WhenTextChanged;
            NoDataMNT.TextChanged += WhenTextChanged;
            NoDataRGB.TextChanged += WhenTextChanged;
            MinMax.TextChanged += WhenTextChanged;
            Boundaries.TextChanged += WhenTextChanged;

            Detail.TextChanged += WhenTextChanged;
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (!mIsSave)
            {
                // Yes saves and then lets the window close, No closes without saving, and Cancel
                // keeps it open by setting e.Cancel.
                switch (MessageBox.Show("Des changements n'ont pas étés sauvegardés, voulez-vous enregistrer ces modifications ?",
                   "Sauvegarde", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning))
                {
                    case MessageBoxResult.Yes:
                        SaveInfos();
                        break;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }


        /*
        * Load
        */
        private void LoadLocalInfo()
        {
            LoadTerrainData();
        }

        private void LoadTerrainData()
        {
            // If the file is missing, only a message is shown and every box keeps its empty XAML
            // text.
            string path = Utils.GetTerrainDataPath();
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                for (int i = 0; i < lines.Length; ++i)
                {
                    // Only the text between the first and second '=' becomes the value; for
                    // example, "detail = 3" yields key "detail" and value "3".
                    string[] datas = lines[i].Split('=');

                    // Lines without any '=' are skipped, and keys not listed below are ignored.
                    if (datas.Length < 2)
                        continue;

                    switch (datas[0].Trim())
                    {
                        case "mnt_data_path":
                            MNT.Text = datas[1].Trim();
                            break;
                        case "rgb_data_path":
                            RGB.Text = datas[1].Trim();
                            break;
                        case "mnt_nodata_file_path":
                            NoDataMNT.Text = datas[1].Trim();
                            break;
                        case "rgb_nodata_file_path":
                            NoDataRGB.Text = datas[1].Trim();
                            break;
                        case "minmax_file_path":
                            MinMax.Text = datas[1].Trim();
                            break;
                        case "boundaries_file_path":
                            Boundaries.Text = datas[1].Trim();
                            break;
                        case "detail":
                            Detail.Text = datas[1].Trim();
                            break;
                    }

                }

                // Global is the folder of the MNT path, trailing separator included; for example,
                // "C:\t\mnt_pyramid" gives "C:\t\". If the path has no separator at all,
                // LastIndexOf returns -1, Remove(0) runs, and Global becomes empty.
                if (MNT.Text.Contains("\\"))
                    Global.Text = MNT.Text.Remove(MNT.Text.LastIndexOf('\\') + 1).Trim();
                else
                    Global.Text = MNT.Text.Remove(MNT.Text.LastIndexOf('/') + 1).Trim();
            }
            else
                MessageBox.Show("Le fichier 'terrainData.txt' est introuvable, vérifier que vous avez lancé cette application à côté de l'application à configurer");

        }

        private void LoadConfig()
        {
            // Parses config.json into configNode when the file exists; otherwise only a message is
            // shown.
            string path = Utils.GetConfigPath();
            if (File.Exists(path))
                configNode = JSON.Parse(File.ReadAllText(path));
            else
                MessageBox.Show("Le fichier 'config.json' est introuvable, vérifier que vous avez lancé cette application à côté de l'application à configurer");
        }
        #region Buttons CallBack

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog openFileDialog = new CommonOpenFileDialog();
            // The dialog opens in the Global folder when one is set.
            if (!string.IsNullOrWhiteSpace(Global.Text))
                openFileDialog.InitialDirectory = Path.GetFullPath(Global.Text);
            TextBox textBoxtoModify = null;


            // The button's name selects which box gets the result; the first three pick folders,
            // the rest pick files.
            switch ((sender as Button).Name)
            {
                case "Global_Button":
                    textBoxtoModify = Global;
                    openFileDialog.IsFolderPicker = true;
                    break;
                case "MNT_Button":
                    textBoxtoModify = MNT;
                    openFileDialog.IsFolderPicker = true;
                    break;
                case "RGB_Button":
                    textBoxtoModify = RGB;
                    openFileDialog.IsFolderPicker = true;
                    break;
                case "NoDataMNT_Button":
                    textBoxtoModify = NoDataMNT;
                    break;
                case "NoDataRGB_Button":
                    textBoxtoModify = NoDataRGB;
                    break;
                case "MinMax_Button":
                    textBoxtoModify = MinMax;
                    break;
                case "Boundaries_Button":
                    textBoxtoModify = Boundaries;
                    break;
            }

            if (openFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // With a folder picker, FileName holds the chosen folder path.
                textBoxtoModify.Text = openFileDialog.FileName;

                // Only a new Global folder triggers a scan for its contents.
                if (textBoxtoModify == Global)
                {
                    FindDataInNewDirectory();
                }
                mIsSave = false;
            }
        }

        #endregion

        private void FindDataInNewDirectory()
        {
            // Each flag records whether its item was found, and drives the error list below.
            bool bdds = false, bmnt = false, bnodatamnt = false, bnodatadds = false, bminmax = false, bboundaries = false;

            // Only the immediate subfolders are searched, and Contains tests the full path. When
            // several folders match, the last one wins.
            foreach (string directory in Directory.GetDirectories(Global.Text))
            {
                // "C:\t\dds_pyramid" goes to RGB. "C:\t\mnt_pyramid" fails all three tests here,
                // because of its "mnt", and goes to MNT below.
                if (directory.Contains("dds_pyramid") || directory.Contains("dxt5_pyramid") || (directory.Contains("_pyramid") && !directory.Contains("mnt")))
                {
                    RGB.Text = directory;
                    bdds = true;
                }
                if (directory.Contains("mnt_pyramid"))
                {
                    MNT.Text = directory;
                    bmnt = true;
                }
            }
            // Extensions are matched case-sensitively at the end of the name, and the last
            // matching file overwrites earlier ones.
            foreach (string file in Directory.GetFiles(Global.Text))
            {
                if (file.Contains("nodata") && file.EndsWith(".raw"))
                {
                    NoDataMNT.Text = file;
                    bnodatamnt = true;
                }
                if (file.Contains("nodata") && file.EndsWith(".dds"))
                {
                    NoDataRGB.Text = file;
                    bnodatadds = true;
                }
                if (file.Contains("minmax") && file.EndsWith(".bin"))
                {
                    MinMax.Text = file;
                    bminmax = true;
                }
                if (file.Contains("boundaries") && file.EndsWith(".txt"))
                {
                    Boundaries.Text = file;
                    bboundaries = true;
                }
            }

            // Items not found keep their previous text and are reported together. A missing
            // boundaries file is not reported; its box is cleared instead.
            List<string> errors = new List<string>();
            if (!bdds) errors.Add("La pyramide dds n'a pas été trouvée.");
            if (!bmnt) errors.Add("La pyramide mnt n'a pas été trouvée.");
            if (!bnodatamnt) errors.Add("nodata.raw non trouvée");
            if (!bnodatadds) errors.Add("nodata_rgb.dds non trouvée.");
            if (!bminmax) errors.Add("minmax non trouvé.");
            if (!bboundaries) Boundaries.Text = "";

            if (errors.Count != 0)
            {
                // Joins the messages with a newline between each one, with none before the first
                // or after the last.
                string total = "";
                bool first = true;
                foreach (string s in errors)
                {
                    if (!first)
                        total += '\n';
                    total += s;
                    first = false;
                }
                MessageBox.Show(total, "Erreurs", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /*
        *  Save
        */
        private void Validate_Button_Click(object sender, RoutedEventArgs e)
        {
            // mIsSave is set before Shutdown so that, if Closing runs, it finds nothing unsaved
            // and does not prompt again.
            SaveInfos();
            mIsSave = true;
            MessageBox.Show("Fichier sauvegardée !", "Sauvegarde", MessageBoxButton.OK, MessageBoxImage.Information);
            Application.Current.Shutdown();
        }

        private void SaveInfos()
        {
            SaveTerrainData();
        }

        private void SaveTerrainData()
        {
            // Overwrites the whole file. Global is not written, since LoadTerrainData derives it
            // from the MNT path.
            StreamWriter writer = new StreamWriter(Utils.GetTerrainDataPath());
            // The "key = value" format matches what LoadTerrainData reads back, because it trims
            // the spaces around '='.
            writer.WriteLine(string.Format("mnt_data_path = {0}", MNT.Text));
            writer.WriteLine(string.Format("rgb_data_path = {0}", RGB.Text));
            writer.WriteLine(string.Format("mnt_nodata_file_path = {0}", NoDataMNT.Text));
            writer.WriteLine(string.Format("rgb_nodata_file_path = {0}", NoDataRGB.Text));
            writer.WriteLine(string.Format("minmax_file_path = {0}", MinMax.Text));
            writer.WriteLine(string.Format("boundaries_file_path = {0}", Boundaries.Text));
            writer.WriteLine(string.Format("detail = {0}", Detail.Text));
            writer.Close();
        }

        /*
            Mark as unsaved when a text is changed
        */
        private void WhenTextChanged(object sender, TextChangedEventArgs e)
        {
            // Attached to every box, so values set in code after construction, such as by
            // FindDataInNewDirectory, also count as unsaved.
            mIsSave = false;
        }

        private void DlButton_Click(object sender, RoutedEventArgs e)
        {
        }


        #region NameManager
        #region Callback
        private void SetMachineName_Click(object sender, RoutedEventArgs e)
        {


        }
        #endregion


        #region Local Function

        private void DeactivateNameEdition()
        {

        }
        #endregion
        #endregion
    }
}
