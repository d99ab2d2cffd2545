using AcadApp = Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using BelriRio;

namespace BelriRio
{
    public class Menu
    {
        [CommandMethod("CHNOPENHELPDOCUMENT")]
        public static void OpenHelpDocument()
        {
            // Runs when the help document command is issued and opens the PDF through a shared
            // utility.
            Utilities.OpenPDFPage1();
        }
    }
}
