/*
 * Exposes the plug-in's tools as AutoCAD commands and adds a pull-down menu that runs them.
 * LoadMenu builds the menu from menuItems, whose second column must equal a CommandMethod name
 * below for an item to start its command. Each command method only hands off to the class that
 * does the work. CHNCOVPOINTS is left out of the menu; the menu reaches it through CHNDOCOVPOINTS,
 * which queues it on the command line.
 */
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
            { "Create Alignment from Lines and Arcs", "CHNCREATEALIGNMENT" },
            { "Convert Texts to COGO Points", "CHNCONVERTCOGOPOINTS" },
            { "Match Points with Elevation Texts", "CHNDOCOVPOINTS" },
            { "Intersection Dividing Lines", "CHNDIVIDINGLINES" },
            { "Import Section Data", "CHNIMPORTSECTIONDATA" },
            { "Intersection Labels", "CHNINTERSECTIONLABELS" },
            { "Station Coordinates Report", "CHNSTATIONCOORDINATEREPORT" },
            { "Station File", "CHNSTATIONFILE" },
            { "Profile Elevation Report", "CHNPROFILEELEVATIONREPORT" },
            { "Vertical Curve Report", "CHNVERTICALCURVEREPORT" },
            { "Create Zero Line", "CHNZEROLINE" },
            { "Alignment Table", "CHNALIGNMENTTABLE" },
            { "Profile Table", "CHNPROFILETABLE" },
            { "Station Equation Table", "CHNSTATIONEQUATIONTABLE" },
            { "Superelevation Table", "CHNSUPERELEVATIONTABLE" },
            { "Corridor Labels", "CHNCORRIDORLABELS" },
            { "Earthwork Construction Plan", "CHNEARTHWORK" },
            { "Sample Lines", "CHNSAMPLELINES" },
            { "Lands-use Labels", "CHNLANDSUSELABELS" },
            { "Single Plan Sheet", "CHNSINGLEPLAN" },
            { "Multiple Plan Sheets", "CHNMULTIPLEPLANS" },
            { "Top of Pavement Table", "CHNPAVEMENTTABLE" },
        };

        /// <summary>
        /// Adds the plug-in's menu to AutoCAD's menu bar; each item sends its command to the
        /// command line.
        /// </summary>
        public static void LoadMenu()
        {
            // AutoCAD's COM application object supplies the menu groups and the menu bar.
            AcadApplication acadApp = (AcadApplication)AcadApp.Application.AcadApplication;
            // The new pop-up menu, titled from the resources, is added to the first loaded menu
            // group.
            AcadPopupMenu menu = acadApp.MenuGroups.Item(0).Menus.Add(Properties.Resources.str_Menu_BelriRio);
            for (int i = 0; i < menuItems.GetLength(0); i++)
            {
                // Appending at menu.Count keeps the table order. The macro's leading underscore
                // makes AutoCAD take the command name untranslated, and the trailing space acts as
                // Enter; for example, the fourth row becomes "_CHNDOCOVPOINTS ".
                menu.AddMenuItem(menu.Count, menuItems[i, 0], "_" + menuItems[i, 1] + " ");
            }
            // Inserting at MenuBar.Count places the menu after every existing menu-bar entry.
            menu.InsertInMenuBar(acadApp.MenuBar.Count);
        }

        [CommandMethod("CHNOPENHELPDOCUMENT")]
        public static void OpenHelpDocument()
        {
            Utilities.OpenPDFPage1();
        }

        [CommandMethod("CHNCREATEALIGNMENT")]
        public static void CreateAlignmentFromEntities()
        {
            // CreateAlignment is reached through its Instance method rather than through a new
            // object.
            CreateAlignment.Instance().Execute();
        }

        [CommandMethod("CHNCONVERTCOGOPOINTS")]
        public static void ConvertCogoPoints()
        {
            ConvertCOGOPoints.CmdConvertCogoPoints();
        }

        /// <summary>
        /// The menu's way to CHNCOVPOINTS: DoCovPoints sends "ChnCovPoints " to the command line.
        /// </summary>
        [CommandMethod("CHNDOCOVPOINTS")]
        public static void DoCovPoints()
        {
            MatchCoGoPoints.DoCovPoints();
        }

        /// <summary>
        /// Not in menuItems; it is reached by typing it or through the string queued by
        /// CHNDOCOVPOINTS. It runs the prompts, the preview and the COGO point creation.
        /// </summary>
        [CommandMethod("CHNCOVPOINTS")]
        public static void CovPoints()
        {
            MatchCoGoPoints.CommandCovPoints();
        }

        [CommandMethod("CHNDIVIDINGLINES")]
        public static void CreateDividingLines()
        {
            CreateDividingLinesUI.Run();
        }

        [CommandMethod("CHNIMPORTSECTIONDATA")]
        public static void ImportSectionData()
        {
            BelriRio.ImportSectionData.ImportSection();
        }

        [CommandMethod("CHNINTERSECTIONLABELS")]
        public static void CreateIntersectionLabels()
        {
            CreateIntersectionLabelsUI.Run();
        }

        [CommandMethod("CHNSTATIONCOORDINATEREPORT")]
        public static void StationCoordinateReport()
        {
            GenerateAlignmentStationCoordinateReportUI.ExportCoorninates();
        }

        [CommandMethod("CHNSTATIONFILE")]
        public static void StationFile()
        {
            GenerateTheStationFileUI.ExportStations();
        }

        [CommandMethod("CHNPROFILEELEVATIONREPORT")]
        public static void ProfileElevationReport()
        {
            // These report forms open as Windows Forms modal dialogs, unlike the earthwork form
            // below, which goes through AutoCAD's own modal dialog call.
            new ReportForm_ProfStaInc().ShowDialog();
        }

        [CommandMethod("CHNVERTICALCURVEREPORT")]
        public static void VerticalCurveReport()
        {
            new ReportForm_ProfTable().ShowDialog();
        }

        [CommandMethod("CHNZEROLINE")]
        public static void CreateZeroLine()
        {
            BelriRio.CreateZeroLine.CmdCreateZeroLine();
        }

        [CommandMethod("CHNALIGNMENTTABLE")]
        public static void AlignmentTableCommand()
        {
            AlignmentTable.Create();
        }

        [CommandMethod("CHNPROFILETABLE")]
        public static void ProfileTableCommand()
        {
            ProfileTable.Create();
        }

        [CommandMethod("CHNSTATIONEQUATIONTABLE")]
        public static void StationEquationTableCommand()
        {
            StationEquationTable.Create();
        }

        [CommandMethod("CHNSUPERELEVATIONTABLE")]
        public static void SuperElevationTableCommand()
        {
            SuperEleTable.Create();
        }

        [CommandMethod("CHNCORRIDORLABELS")]
        public static void CorridorLabels()
        {
            Tools.Corridor.CorridorLabel.LabelForCorridor.CreateCorridorLabels();
        }

        [CommandMethod("CHNEARTHWORK")]
        public static void EarthWorkConstructionPlan()
        {
            // The using block disposes the form after AutoCAD's modal dialog closes.
            using (EarthWork.EarthWorkConstructionPlanUI ui = new EarthWork.EarthWorkConstructionPlanUI())
            {
                AcadApp.Application.ShowModalDialog(ui);
            }
        }

        [CommandMethod("CHNSAMPLELINES")]
        public static void SampleLines()
        {
            GenerateTheSampleLinesUI.CreateSampleLines();
        }

        [CommandMethod("CHNLANDSUSELABELS")]
        public static void LandsUseLabels()
        {
            CreateLandsUseLabelUI.CreateLandsUseLabels();
        }

        [CommandMethod("CHNSINGLEPLAN")]
        public static void SinglePlan()
        {
            PlanDraftTools.CreateSinglePlanUI.CmdCreateSinglePlan();
        }

        [CommandMethod("CHNMULTIPLEPLANS")]
        public static void MultiplePlans()
        {
            PlanDraftTools.CreateMultiplePlansUI.CreateMultiplePlans();
        }

        [CommandMethod("CHNPAVEMENTTABLE")]
        public static void PavementTable()
        {
            ExportPavementTable.ExportPavementTableUI.ExportPavementElevation();
        }
    }
}
