/*
 * Copies a Polyline's start point, end point, object id and length into the fields inherited from
 * CKObject.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
namespace BelriRio
{
    public class CKPolyline : CKObject
    {
         public CKPolyline(Polyline oPolyline)
         {
             m_oStartPoint = oPolyline.StartPoint;
             m_oEndPoint = oPolyline.EndPoint;
             m_Id = oPolyline.Id;
             m_oLen = oPolyline.Length;
         }
    }
}
