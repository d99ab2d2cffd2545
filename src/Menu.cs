using AcadApp = Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using BelriRio;
using Autodesk.AutoCAD.Interop;

namespace BelriRio
{
    public class Menu
    {
        /// <summary>
        /// Label and command of each item of the plug-in's menu, in menu order.
        /// </summary>
        private static readonly string[,] menuItems =
        {
            { "Open Help Document", "CHNOPENHELPDOCUMENT" },
            { "Corridor Labels", "CHNCORRIDORLABELS" },
        };

        /// <summary>
        /// Adds the plug-in's menu to AutoCAD's menu bar; each item sends its command to the
        /// command line.
        /// </summary>
        public static void LoadMenu()
        {
            AcadApplication acadApp = (AcadApplication)AcadApp.Application.AcadApplication;
            AcadPopupMenu menu = acadApp.MenuGroups.Item(0).Menus.Add(Properties.Resources.str_Menu_BelriRio);
            for (int i = 0; i < menuItems.GetLength(0); i++)
            {
                menu.AddMenuItem(menu.Count, menuItems[i, 0], "_" + menuItems[i, 1] + " ");
            }
            menu.InsertInMenuBar(acadApp.MenuBar.Count);
        }

        [CommandMethod("CHNOPENHELPDOCUMENT")]
        public static void OpenHelpDocument()
        {
            // Runs when the help document command is issued and opens the PDF through a shared
            // utility.
            Utilities.OpenPDFPage1();
        }

        [CommandMethod("CHNCORRIDORLABELS")]
        public static void CorridorLabels()
        {
            Tools.Corridor.CorridorLabel.LabelForCorridor.CreateCorridorLabels();
        }
    }
}
