/*
 * Declares an empty class whose only member is a public parameterless constructor that does
 * nothing, so its instances carry no state.
 */
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Land.DatabaseServices;
using Autodesk.Civil.Roadway.DatabaseServices;
using Autodesk.Civil.Roadway.UI;
using Autodesk.Civil.Roadway.UI.Extension;
using Autodesk.Civil.Land.UI;
using Autodesk.Civil.Land.UI.Extension;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio
{
    /// <summary>
    /// 交叉区域栅格线的生成形状
    /// </summary>
    public class IntersectionGripSubRegion
    {
        /// <summary>
        /// The body is empty, so construction sets nothing and has no side effects.
        /// </summary>
        public IntersectionGripSubRegion()
        {
        }
    }
}
