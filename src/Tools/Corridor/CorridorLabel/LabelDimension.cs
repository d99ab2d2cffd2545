/*
 * A label component that draws aligned dimensions between two anchored points at a given station.
 * The start is this component's own anchor, which comes from the base class. The end comes from
 * another component of the same parent label, named by EndPointAnchorComponent and
 * EndPointAnchorPoint. Both ends resolve to point collections, one point per anchor hit, and Draw
 * pairs them by index. IsValid, IsMyAnchorComponent and UpdateAnchorComponent all take this second
 * anchor into account as well as the base one.
 */
using System;
using System.Collections.Specialized;
using static BelriRio.Tools.Corridor.CorridorLabel.Common;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Land = Autodesk.Aec.Land;
using Roadway = Autodesk.Aec.Roadway;
using BelriRio.Tools.Corridor.CorridorLabel;
using Autodesk.Aec.Roadway.Base;
using System.Xml.Serialization;
using Autodesk.Aec.PropertyData;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    public class LabelDimension : LabelComponent
    {
        private string m_strEndPointAnchorComponent;    //終點定位的元件名稱
        private string m_strEndPointAnchorPoint;        //終點定位的定位點名稱
        //尺寸標註的樣式
        private string m_strDimStyle;
        //標註線偏移值
        private double m_douOffset;
        private bool m_booMirror; //沿水準線鏡相添加標註
        
        public string EndPointAnchorComponent
        {
            get { return m_strEndPointAnchorComponent; }
            set { m_strEndPointAnchorComponent = value; }
        }
        public string EndPointAnchorPoint
        {
            get { return m_strEndPointAnchorPoint; }
            set { m_strEndPointAnchorPoint = value; }
        }

        public string DimStyle
        {
            get { return m_strDimStyle; }
            set { m_strDimStyle = value; }
        }

        /// <summary>
        /// This is the distance of the dimension line from the start point along the transformed X
        /// direction. When Mirror is on, a second dimension is placed at the same distance on the
        /// opposite side.
        /// </summary>
        public double Offset
        {
            get { return m_douOffset; }
            set { m_douOffset = value; }
        }
        public bool Mirror
        {
            get { return m_booMirror; }
            set { m_booMirror = value; }
        }

        public LabelDimension(string compName)
            : base(compName)
            
        {
            //填入基本型別
            m_ctType = ComponentType.Dimension;
            //填入預設值
            m_strEndPointAnchorComponent = Properties.Resources.NameFeatureLine2;           //終點定位的元件名稱
            m_strEndPointAnchorPoint = Properties.Resources.NameAnchorStation;
            // The style is kept as a name and is only turned into an id inside Draw.
            m_strDimStyle = "Standard";
            m_douOffset = 0.0;
            m_booMirror = true; //預設為鏡射添加
        }

        //複製建構子
        public LabelDimension(LabelDimension old)
            : base(old)
        {
            m_strEndPointAnchorComponent = old.m_strEndPointAnchorComponent;
            m_strEndPointAnchorPoint = old.m_strEndPointAnchorPoint;
            m_strDimStyle = old.m_strDimStyle;
            m_douOffset = old.m_douOffset;
            m_booMirror = old.m_booMirror;
        }


        #region  實作複製方法
        public override LabelComponent Copy()
        {
            return new LabelDimension(this);
        }
        #endregion

        #region  實作序列化方法
        public override void Serialize()
        {
            base.Serialize();
        } 
        #endregion

        #region 實作方法
        /// <summary>
        /// Resolves a named point at a station. PositionLine[0] is the own anchor, [2] is the
        /// referenced end component's point and [1] is their midpoint; any other name falls back to
        /// the own anchor.
        /// </summary>
        public override Point3dCollection GetPoint(String strAnchorPoint, double douStation)
        {
            //獲取元件的定位點，在此為起始點
            if (strAnchorPoint == Common.PositionLine[0])
            {
                Point3dCollection oPntCol = GetAnchorComponentAnchorPoint(douStation);
                return oPntCol;
            }
            //獲取線段中點
            else
                if (strAnchorPoint == Common.PositionLine[1])
                {
                    Point3dCollection oStartPnt = this.GetPoint(Common.PositionLine[0], douStation);
                    Point3dCollection oEndPnt = this.GetPoint(Common.PositionLine[2], douStation);
                    Point3dCollection oPnt = new Point3dCollection();
                    // Points are paired by index, and the loop stops at the shorter collection.
                    // For example, start (0,0,0) and end (4,2,0) give the midpoint (2,1,0).
                    for (int i = 0; i < oStartPnt.Count && i < oEndPnt.Count; i++)
                    {
                        oPnt.Add(oStartPnt[i] + ((oEndPnt[i] - oStartPnt[i]) / 2));
                    }
                    return oPnt;
                }
            //獲取終點定位點，在此為指定給之定位元件
            else if (strAnchorPoint == Common.PositionLine[2])
            {
                // This recurses into a sibling component, which may itself be anchored to another
                // one. IsValid checks this chain for cycles.
                Point3dCollection oEndPointPnts = this.ParentLabel.GetComponent(m_strEndPointAnchorComponent).GetPoint(m_strEndPointAnchorPoint, douStation);
                return oEndPointPnts;
            }
            //無論何時直接調用元件定位點將回傳定位元件的定位點
            else
            {
                return GetAnchorComponentAnchorPoint(douStation);
            }
        }

        public override void Draw(double douStation)
        {
            // Both collections are gathered first. If either one is empty, nothing is drawn and
            // EntityIds is left unchanged.
            Point3dCollection oStartPnts = this.GetPoint(Common.PositionLine[0], douStation);
            Point3dCollection oEndPnts = this.GetPoint(Common.PositionLine[2], douStation);
            //有一終點不存在時離開 sub routine
            if (oStartPnts.Count == 0 || oEndPnts.Count == 0 )
            {
                return;
            }
            //解決絕對起點與終點問題
            if (this.AnchorComponent == m_strEndPointAnchorComponent && this.AnchorPoint == m_strEndPointAnchorPoint)
            {
                // When both ends name the same component and point, the two collections are
                // identical. Dropping the last start and the first end pairs each point with the
                // one after it, so n points give n-1 dimensions between neighbours.
                oStartPnts.RemoveAt( oStartPnts.Count - 1);
                oEndPnts.RemoveAt(0);
            }
            //若此元件可視
            if (this.Visibile)
            {
                //配合多斷面線和公路標籤一個元件定位點N個元件添加
                for (int i = 0; i < oStartPnts.Count && i < oEndPnts.Count; i++)
                {
                    AlignedDimension oDimension = new AlignedDimension();
                    oDimension.XLine1Point = (Point3d)oStartPnts[i];
                    oDimension.XLine2Point = (Point3d)oEndPnts[i];
                    //調整法線方向尺寸標註線的位置，以及調整文字與尺規之間的距離
                    oDimension.DimLinePoint = (Point3d)oStartPnts[i] +  //起點
                        this.GetTransformMatrix(douStation, oStartPnts[i]) *  // + 轉換矩陣 * 平面上水平向量
                        (new Vector3d(m_douOffset,0.0,0.0));
                    oDimension.Layer = this.LayerName;
                    oDimension.DimensionStyle = BelriRio.Utilities.DimStyleIdFromName(m_strDimStyle);
                    ObjectId oId = oDimension.AddEntity();
                    this.EntityIds.Add(oId);
                    
                    if (Mirror)//沿水準線鏡相添加尺規文字
                    {
                        // The mirrored copy uses the same extension points but subtracts the
                        // offset vector, which puts its line on the other side. With an Offset of
                        // 0, both dimension lines sit at the start point.
                        AlignedDimension oDimension2 = new AlignedDimension();
                        oDimension2.XLine1Point = (Point3d)oStartPnts[i];
                        oDimension2.XLine2Point = (Point3d)oEndPnts[i];
                        //調整法線方向尺寸標註線的位置，以及調整文字與尺規之間的距離
                        oDimension2.DimLinePoint =
                            (Point3d)oStartPnts[i] - //起點
                        this.GetTransformMatrix(douStation, oStartPnts[i]) *  // - 轉換矩陣 * 平面上水平向量
                        (new Vector3d(m_douOffset, 0.0, 0.0));
                        oDimension2.Layer = this.LayerName;
                        oDimension2.DimensionStyle = BelriRio.Utilities.DimStyleIdFromName(m_strDimStyle);
                        ObjectId oId2 = oDimension2.AddEntity();
                        this.EntityIds.Add(oId2);
                    }
                }
            }
            
        }

        /// <summary>
        /// A name already in the collection means a cycle, so the check fails. A reference to the
        /// NameFeatureLine1 or NameFeatureLine2 resource ends the walk as valid. Otherwise the
        /// referenced component validates itself against a clone, so anything it adds does not leak
        /// back into this caller's collection.
        /// </summary>
        internal override bool IsValid(StringCollection strComponentNameCollection)
        {
            //基本檢查
            if (!base.IsValid(strComponentNameCollection))
            {
                return false;
            }
            //定位關係檢查
            //若不是定位到起點或終點
            if (this.EndPointAnchorComponent != Properties.Resources.NameFeatureLine1 && this.EndPointAnchorComponent != Properties.Resources.NameFeatureLine2)
            {
                if (strComponentNameCollection.Contains(m_strEndPointAnchorComponent))
                {
                    //意味著有循環迴圈
                    return false;
                }
                else
                {
                    StringCollection oStrCol = Utilities.Clone(strComponentNameCollection);
                    return this.ParentLabel.GetComponent(m_strEndPointAnchorComponent).IsValid(oStrCol);
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true when p is either the base anchor or the end anchor. Unlike LabelLine there
        /// is no switch here, so the end anchor always counts.
        /// </summary>
        internal override bool IsMyAnchorComponent(string p)
        {
            if (base.IsMyAnchorComponent(p))
            {
                return true;
            }
            else
            {
                if (this.EndPointAnchorComponent == p)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// After the base handling, an end anchor equal to p is reset to the NameFeatureLine2
        /// resource, which is the same default the constructor uses.
        /// </summary>
        internal override void UpdateAnchorComponent(string p)
        {
            base.UpdateAnchorComponent(p);
            if (p == this.EndPointAnchorComponent)
            {
                EndPointAnchorComponent = Properties.Resources.NameFeatureLine2;
            }
        }
        #endregion

    }
}
