/*
 * AutoCAD loads this class as the extension's entry point. Initialize stores static COM handles
 * for AutoCAD and the Civil land and roadway applications, then creates Preferences; Terminate
 * saves the user settings. The static members give the rest of the code the active document,
 * database, editor, transactions and titled message boxes. The document-based members read
 * MdiActiveDocument on each call, so they follow whichever drawing is active. The Aecc document
 * members work only after Initialize has run.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;
using BelriRio.Properties;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace BelriRio
{
    public class C13NApplication : IExtensionApplication
    {
        #region AutoCAD Wraper
        public static Database ActiveAcadDatabase
        {
            get
            {
                // Read again on every access and never cached, so the value changes when the user
                // switches drawings.
                return Application.DocumentManager.MdiActiveDocument.Database;
            }
        }

        public static Autodesk.AutoCAD.ApplicationServices.Document ActiveAcadDocument
        {
            get
            {
                return Application.DocumentManager.MdiActiveDocument;
            }
        }

        public static Autodesk.AutoCAD.EditorInput.Editor ActiveAcadEditor
        {
            get
            {
                return Application.DocumentManager.MdiActiveDocument.Editor;
            }
        }

        public static IAcadApplication AcadXApplication
        {
            get; private set;
        }

        public static IAeccApplication AeccXApplication
        {
            get; private set;
        }

        public static IAeccRoadwayApplication AeccXRoadwayApplication
        {
            get; private set;
        }

        public static IAeccDocument AeccXDocument
        {
            get
            {
                // The as cast yields null when the active document is not an IAeccDocument.
                return AeccXApplication.ActiveDocument as IAeccDocument;
            }
        }

        public static IAeccDocuments AeccXDocuments
        {
            get
            {
                return AeccXApplication.Documents as IAeccDocuments;
            }
        }

        public static IAeccRoadwayDocument AeccXRoadwayDocument
        {
            get
            {
                return AeccXRoadwayApplication.ActiveDocument as IAeccRoadwayDocument;
            }
        }
        #endregion

        #region   XApplication Properties
        public static C13NPreferences Preferences
        {
            get; private set;
        }
        #endregion

        #region Message Box
        public static DialogResult MessageBox(string message)
        {
            // Every overload uses the same resource string as the title, so all of the extension's
            // dialogs look alike.
            return System.Windows.Forms.MessageBox.Show(message, Resources.str_App_MessageTitle);
        }

        public static DialogResult MessageBox(string message, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(message, Resources.str_App_MessageTitle, buttons);
        }

        public static DialogResult MessageBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(message, Resources.str_App_MessageTitle, buttons, icon);
        }
        #endregion

        #region API
        /// <summary>
        /// The caller owns the returned transaction and must dispose of it; every shown caller
        /// wraps it in a using block. Objects opened through it must come from the active drawing's
        /// database.
        /// </summary>
        public static Transaction StartTransaction()
        {
            return ActiveAcadDocument.TransactionManager.StartTransaction();
        }
        #endregion

        #region IExtensionApplication
        public void Initialize()
        {
            // This must be set first, because both Init calls below take it as their host.
            AcadXApplication = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication
                as AcadApplication;
            AeccXApplication = new Autodesk.AECC.Interop.UiLand.AeccApplicationClass();
            AeccXApplication.Init(AcadXApplication as AcadApplication);
            AeccXRoadwayApplication = new AeccRoadwayApplicationClass();
            AeccXRoadwayApplication.Init(AcadXApplication as AcadApplication);
            // Created last; its constructor reads the registry.
            Preferences = new C13NPreferences();
        }

        public void Terminate()
        {
            // Persists user-scoped settings when AutoCAD unloads the extension.
            Settings.Default.Save();
        }
        #endregion

    }
}
