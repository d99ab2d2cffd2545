// Stand-in for Civil 3D's exceptions.
namespace Autodesk.Civil
{
    /// <summary>A point that cannot be placed on the object (beyond an alignment's ends, outside a surface).</summary>
    public class PointNotOnEntityException : Autodesk.AutoCAD.Runtime.Exception
    {
        public PointNotOnEntityException(string message) : base(Autodesk.AutoCAD.Runtime.ErrorStatus.InvalidInput, message) { }
    }
}
