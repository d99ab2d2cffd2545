using Autodesk.AutoCAD.DatabaseServices;

namespace BelriRio
{
    public static class EntityExtension
    {
        /// <summary>
        /// Adds the entity to the current space of the active drawing and returns its id.
        /// </summary>
        public static ObjectId AddEntity(this Entity ent)
        {
            return Utilities.AddEntity(ent);
        }
    }
}
