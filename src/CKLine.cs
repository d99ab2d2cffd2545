/*
 * Copies the start point, end point, object id and length of an AutoCAD Line or Polyline into the
 * fields inherited from CKObject, so both kinds are held the same way.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio
{
    public class CKLine : CKObject
    {
        public CKLine(Line oLine)
        {
            m_oStartPoint = oLine.StartPoint;
            m_oEndPoint = oLine.EndPoint;
            m_Id = oLine.Id;
            m_oLen = oLine.Length;
        }
        public CKLine(Polyline oPolyline)
        {
            m_oStartPoint = oPolyline.StartPoint;
            m_oEndPoint = oPolyline.EndPoint;
            m_Id = oPolyline.Id;
            m_oLen = oPolyline.Length;
        }
    }
}
