using System;
using System.Windows.Forms;

namespace BelriRio
{
    /// <summary>
    /// The "Set up" dialog of the section data import: the folders for the point file and the log
    /// file. OK stores both in ImportSectionDataSettings; Cancel keeps the old folders.
    /// </summary>
    public partial class ImportSetUpDlg : Form
    {
        public ImportSetUpDlg()
        {
            InitializeComponent();
            PointFilePathTextBox.Text = ImportSectionDataSettings.PointFilePath;
            LogFilePathTextBox.Text = ImportSectionDataSettings.LogFilePath;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            ImportSectionDataSettings.PointFilePath = PointFilePathTextBox.Text;
            ImportSectionDataSettings.LogFilePath = LogFilePathTextBox.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SelPointFilePathBtn_Click(object sender, EventArgs e)
        {
            SelectFolder(PointFilePathTextBox);
        }

        private void SelLogFilePathBtn_Click(object sender, EventArgs e)
        {
            SelectFolder(LogFilePathTextBox);
        }

        private static void SelectFolder(TextBox pathTextBox)
        {
            using (var folderDialog = new FolderBrowserDialog())
            {
                folderDialog.SelectedPath = pathTextBox.Text;
                if (folderDialog.ShowDialog() == DialogResult.OK)
                    pathTextBox.Text = folderDialog.SelectedPath;
            }
        }
    }
}
