using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace BelriRio
{
    /// <summary>
    /// Adds the entities of labels to model space, one at a time, while a progress meter counts
    /// them: InitProgressBar sets the label and the number expected, DrawProcessStart locks the
    /// document and starts the meter, DrawProcessEnd stops both.
    /// </summary>
    public class DrawManager
    {
        private static DrawManager instance;

        private ProgressMeter progressMeter;
        private string progressMessage;
        private int progressLimit;
        private DocumentLock documentLock;

        private DrawManager()
        {
        }

        public static DrawManager GetInstance()
        {
            if (instance == null)
            {
                instance = new DrawManager();
            }
            return instance;
        }

        public void InitProgressBar(string message, int limit)
        {
            progressMessage = message;
            progressLimit = limit;
        }

        public void DrawProcessStart()
        {
            documentLock = Application.DocumentManager.MdiActiveDocument.LockDocument();
            progressMeter = new ProgressMeter();
            progressMeter.SetLimit(progressLimit);
            progressMeter.Start(progressMessage);
        }

        public void DrawProcessEnd()
        {
            if (progressMeter != null)
            {
                progressMeter.Stop();
                progressMeter.Dispose();
                progressMeter = null;
            }
            if (documentLock != null)
            {
                documentLock.Dispose();
                documentLock = null;
            }
        }

        /// <summary>
        /// Appends the entity to model space in its own transaction and returns its id.
        /// </summary>
        public ObjectId AddToDrawing(Entity entity)
        {
            ObjectId id;
            using (Transaction trans = C13NApplication.StartTransaction())
            {
                BlockTable blockTable = (BlockTable)trans.GetObject(C13NApplication.ActiveAcadDatabase.BlockTableId, OpenMode.ForRead);
                BlockTableRecord modelSpace = (BlockTableRecord)trans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                id = modelSpace.AppendEntity(entity);
                trans.AddNewlyCreatedDBObject(entity, true);
                trans.Commit();
            }
            if (progressMeter != null)
            {
                progressMeter.MeterProgress();
            }
            return id;
        }
    }
}
