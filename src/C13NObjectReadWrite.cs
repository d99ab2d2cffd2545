using System;

using Autodesk.AutoCAD.DatabaseServices;

namespace BelriRio
{
    /// <summary>
    /// Opens one object of the active drawing in its own transaction for as long as the wrapper
    /// lives; disposing it commits the transaction and closes the object.
    /// </summary>
    public class C13NObjectReadWrite<ObjectType> : IDisposable where ObjectType : DBObject
    {
        private Transaction transaction;

        public C13NObjectReadWrite(ObjectId objectId, OpenMode openMode)
        {
            transaction = C13NApplication.StartTransaction();
            DbObject = (ObjectType)transaction.GetObject(objectId, openMode);
        }

        public ObjectType DbObject
        {
            get; private set;
        }

        public void Dispose()
        {
            if (transaction != null)
            {
                transaction.Commit();
                transaction.Dispose();
                transaction = null;
            }
        }
    }
}
