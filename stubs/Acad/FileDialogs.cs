// Stand-in for AutoCAD's open and save file dialogs: a plain window with the file's path in a text
// box (filled with the default folder or file name) and OK / Cancel.
using System;
using System.IO;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    public abstract class FileDialogStandIn
    {
        readonly string title, defaultName, extension;
        readonly bool defaultIsFolder;
        internal FileDialogStandIn(string title, string defaultName, string extension, bool defaultIsFolder)
        {
            this.title = title; this.defaultName = defaultName ?? ""; this.extension = extension; this.defaultIsFolder = defaultIsFolder;
        }

        public string Filename { get; private set; }

        /// <summary>The file's path; a name without the extension gets it.</summary>
        public DialogResult ShowDialog()
        {
            string start = defaultIsFolder ? defaultName.TrimEnd('\\', '/') + Path.DirectorySeparatorChar
                : (Path.HasExtension(defaultName) || defaultName.Length == 0 ? defaultName : defaultName + "." + extension);
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, Width = 420, Height = 130, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                var name = new TextBox { Name = "fileName", Text = start, Left = 10, Top = 10, Width = 385 };
                var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Left = 240, Top = 50 };
                var cancel = new Button { Name = "cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 320, Top = 50 };
                form.Controls.AddRange(new Control[] { name, ok, cancel });
                form.AcceptButton = ok; form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || name.Text.Trim().Length == 0) return DialogResult.Cancel;
                string file = name.Text.Trim();
                Filename = Path.HasExtension(file) ? file : file + "." + extension;
                return DialogResult.OK;
            }
        }
    }

    public class OpenFileDialog : FileDialogStandIn
    {
        [Flags]
        public enum OpenFileDialogFlags { DefaultIsFolder = 0x8 }

        /// <summary>
        /// The dialogName argument is ignored in this stub, so nothing about the dialog is
        /// remembered between calls; AutoCAD uses that name to keep the dialog's settings.
        /// </summary>
        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
            : base(title, defaultName, extension, (flags & OpenFileDialogFlags.DefaultIsFolder) != 0) { }
    }

    public class SaveFileDialog : FileDialogStandIn
    {
        [Flags]
        public enum SaveFileDialogFlags { }

        /// <summary>
        /// The flags argument is ignored, and the stub never asks before an existing file is chosen
        /// for saving; AutoCAD's save dialog warns about overwriting unless a flag turns that off.
        /// </summary>
        public SaveFileDialog(string title, string defaultName, string extension, string dialogName, SaveFileDialogFlags flags)
            : base(title, defaultName, extension, false) { }
    }
}
