/*
 * A label component that draws straight lines at a station, one for each point its anchor returns.
 * The start is the own anchor shifted by a start offset. The end is either a point of another
 * component in the same label (when UseEndPointAnchor is set) or a vector of Length at an angle
 * gathered along the anchor chain. In both cases the end is then shifted by an end offset. Offsets
 * and the angle vector are given in a local frame, which GetTransformMatrix maps into drawing
 * space at each point.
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
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
   /// <summary>
    /// 用於 Corridor Label 的線段元件類別
    /// </summary>
    public class LabelLine : LabelComponent
    {
        //是否使用終點定位
        private bool m_booUseEndPointAnchor;        //是否使用終點定位
        private String m_strEndPointAnchorComponent;    //終點定位的元件名稱
        private string m_strEndPointAnchorPoint;        //終點定位的定位點名稱
        private double m_douLength;                     //僅於使用絕對長度定位終點時做為定位之用
        //角度
        private double m_douAngle;                      //方向角
        //起終點偏移
        private double m_douStartPointXOffset;              //起點 XOffset
        private double m_douStartPointYOffset;              //起點 YOffset
        private double m_douEndPointXOffset;                //終點 XOffset
        private double m_douEndPointYOffset;                //終點 YOffset
        //線型設定
        private Color m_cadColor;                    //顏色
        private String m_strLinetype;              //線型
        private LineWeight m_cadLineweight;         //線寬

        public bool UseEndPointAnchor
        {
            get { return m_booUseEndPointAnchor; }
            set { m_booUseEndPointAnchor = value; }
        }
        public String EndPointAnchorComponent
        {
            get { return m_strEndPointAnchorComponent; }
            set { m_strEndPointAnchorComponent = value; }
        }
        public string EndPointAnchorPoint
        {
            get { return m_strEndPointAnchorPoint; }
            set { m_strEndPointAnchorPoint = value; }
        }

        public double Length
        {
            get { return m_douLength; }
            set { m_douLength = value; }
        }
        public double Angle
        {
            get { return m_douAngle; }
            set { m_douAngle = value; }
        }
        /// <summary>
        /// Adds this line's Angle to whatever its anchor component reports, so angles add up along
        /// an anchor chain. For example, an Angle of 0.5 on a line anchored to a component
        /// reporting 0.3 gives 0.8. The value is passed to Vector3d.RotateBy, which takes radians.
        /// </summary>
        public override double AngleToFeatureComp
        {
            get
            {
                //線段均與定位元件的特徵線夾一正負90度夾角，各點相同
                return this.Angle + this.ParentLabel.GetComponent(this.AnchorComponent).AngleToFeatureComp;
            }
        }

        public double StartPointXOffset
        {
            get { return m_douStartPointXOffset; }
            set { m_douStartPointXOffset = value; }
        }
        public double StartPointYOffset
        {
            get { return m_douStartPointYOffset; }
            set { m_douStartPointYOffset = value; }
        }
        public double EndPointXOffset
        {
            get { return m_douEndPointXOffset; }
            set { m_douEndPointXOffset = value; }
        }
        public double EndPointYOffset
        {
            get { return m_douEndPointYOffset; }
            set { m_douEndPointYOffset = value; }
        }
        public Color Color
        {
            get { return m_cadColor; }
            set { m_cadColor = value; }
        }
        public string Linetype
        {
            get { return m_strLinetype; }
            set { m_strLinetype = value; }
        }
        public LineWeight Lineweight
        {
            get { return m_cadLineweight; }
            set { m_cadLineweight = value; }
        }

        public LabelLine(string compName)
            : base(compName)
        {
            //填入基本型別
            m_ctType = ComponentType.Line;

            m_booUseEndPointAnchor = false;
            // The end anchor defaults to the NameFeatureLine2 resource at its NameAnchorStation
            // point. Every member here reads it only while UseEndPointAnchor is true.
            m_strEndPointAnchorComponent = Properties.Resources.NameFeatureLine2;
            m_strEndPointAnchorPoint = Properties.Resources.NameAnchorStation;
            // With a Length of 1 and an Angle of 0, an unanchored end lies one unit along the
            // local X axis from the start.
            m_douLength = 1.0;
            m_douAngle = 0.0;
            m_douStartPointXOffset = 0.0;
            m_douStartPointYOffset = 0.0;
            m_douEndPointXOffset = 0.0;
            m_douEndPointYOffset = 0.0;
            //預設為 by layer
            m_cadColor = Color.FromColorIndex(ColorMethod.ByLayer, 256);
            m_strLinetype = "ByLayer";
            m_cadLineweight = LineWeight.ByLayer;
            
        }

        //複製建構子
        public LabelLine(LabelLine old)
            :base(old)
        {
            m_booUseEndPointAnchor = old.UseEndPointAnchor;
            m_strEndPointAnchorComponent = old.EndPointAnchorComponent;
            m_strEndPointAnchorPoint = old.EndPointAnchorPoint;
            m_douLength = old.Length;
            m_douAngle = old.Angle;
            m_douStartPointXOffset = old.StartPointXOffset;
            m_douStartPointYOffset = old.StartPointYOffset;
            m_douEndPointXOffset = old.EndPointXOffset;
            m_douEndPointYOffset = old.EndPointYOffset;
            m_cadColor = old.Color;
            m_strLinetype = old.Linetype;
            m_cadLineweight = old.Lineweight;
            
        }

        #region  實作複製方法
        public override LabelComponent Copy()
        {
            return new LabelLine(this);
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
        /// 計算法定位點
        /// </summary>
        /// <param name="strAnchorPoint">定位點</param>
        /// <param name="douStation">站號</param>
        /// <returns>三維集合</returns>
        public override Point3dCollection GetPoint(String strAnchorPoint, double douStation)
        {
            //獲取元件的定位點，在此為起始點(不含其他偏移值)
            if (strAnchorPoint == Common.PositionLine[0])
            {
                //回傳定位點集合(考慮元件與定位元件交點不為一)
                Point3dCollection oPntCol = GetAnchorComponentAnchorPoint(douStation);

                //兩端都加上個別偏移
                for (int i = 0; i < oPntCol.Count; i++)
                {
                    // The start offsets are mapped through the local transform at each anchor
                    // point, so the shift follows the frame at that point rather than the world
                    // axes.
                    oPntCol[i] = oPntCol[i] + this.GetTransformMatrix(douStation,oPntCol[i]) * 
                        new Vector3d(m_douStartPointXOffset,m_douStartPointYOffset,0.0);
                }

                return oPntCol;

            }
            //獲取線段中點
            else
                if (strAnchorPoint == Common.PositionLine[1])
                {
                    // Each midpoint is taken from a start/end pair, and the shorter collection
                    // sets the count. For example, start (0,0,0) with end (4,2,0) gives (2,1,0).
                    Point3dCollection oStartPnt = this.GetPoint(Common.PositionLine[0], douStation);
                    Point3dCollection oEndPnt = this.GetPoint(Common.PositionLine[2], douStation);
                    Point3dCollection oPnt = new Point3dCollection();
                    for (int i = 0; i < oStartPnt.Count && i < oEndPnt.Count; i++)
                    {
                        oPnt.Add(oStartPnt[i] + ((oEndPnt[i] - oStartPnt[i]) / 2));
                    }
                    return oPnt;
                }
            //獲取終點定位點
            else if (strAnchorPoint == Common.PositionLine[2])
            {
                Point3dCollection oPnt = new Point3dCollection();
                //根據設定直接參考生成終點
                if (m_booUseEndPointAnchor)
                {
                    // The referenced component resolves its own point and may recurse further.
                    // IsValid checks this reference for cycles unless it names a feature-line
                    // resource.
                    oPnt = base.ParentLabel.GetComponent(m_strEndPointAnchorComponent).GetPoint(m_strEndPointAnchorPoint, douStation);
                }
                //使用角度長度定位終點
                else
                {
                    //在平面圖上的定位即可
                    //x = x1 + Length * cos(angle);
                    //y = y1 + Length * sin(angle);
                    Point3dCollection oStartPnt = GetPoint(Common.PositionLine[0], douStation);
                    // The start points here already include the start offset. The unit X axis is
                    // scaled by Length and rotated about Z by AngleToFeatureComp; for example, a
                    // Length of 2 at π/2 gives (0,2,0). The transform at each start point then
                    // turns this vector into place.
                    Vector3d oVector = m_douLength * Vector3d.XAxis.RotateBy(this.AngleToFeatureComp, Vector3d.ZAxis);
                    foreach (Point3d oStPnt in oStartPnt)
                    {
                        oPnt.Add(oStPnt + this.GetTransformMatrix(douStation,oStPnt) * oVector);
                    }
                }
                //兩端都加上個別偏移
                for (int i = 0; i < oPnt.Count; i++)
                {
                    // The end offset is applied in both modes after the end point is found. This
                    // means an anchored end can still be moved off the referenced point.
                    oPnt[i] = oPnt[i] + this.GetTransformMatrix(douStation, oPnt[i]) *
                        new Vector3d(m_douEndPointXOffset, m_douEndPointYOffset, 0.0);
                }
                return oPnt;
            }
            //無論何時直接調用元件定位點將回傳定位元件的定位點
            else
            {
                return GetAnchorComponentAnchorPoint(douStation);
            }
        }

        public override void Draw(double douStation)
        {
            // Unlike LabelDimension there is no early return here; when a collection is empty the
            // loop simply runs zero times. Each index pair gives one Line, and the shorter
            // collection sets the count.
            Point3dCollection oStartPnts = this.GetPoint(Common.PositionLine[0], douStation);
            Point3dCollection oEndPnts = this.GetPoint(Common.PositionLine[2], douStation);
            
            //若此元件可視
            if (this.Visibile)
            {
                //配合多斷面線和公路標籤一個元件定位點N個元件
                for (int i = 0; i < oStartPnts.Count && i < oEndPnts.Count; i++)
                {
                    Line oLine = new Line( oStartPnts[i], oEndPnts[i]);
                    oLine.Layer = this.LayerName;
                    //套色、線型和線寬
                    oLine.Color = m_cadColor;
                    oLine.Linetype = m_strLinetype;
                    oLine.LineWeight = m_cadLineweight;
                    ObjectId oId = oLine.AddEntity();
                    this.EntityIds.Add(oId);
                }
            }
        }

        /// <summary>
        /// The end anchor is followed only when UseEndPointAnchor is set and it names something
        /// other than the NameFeatureLine1, NameFeatureLine2 or NameFeatureLinesMid resources. A
        /// name already in the collection means a cycle, so the check fails. Otherwise the
        /// referenced component checks itself against a clone, so whatever it adds stays out of
        /// this caller's collection.
        /// </summary>
        internal override bool IsValid(StringCollection strComponentNameCollection)
        {
            //基本檢查
            if (!base.IsValid(strComponentNameCollection))
            {
                return false;
            }
            //定位關係檢查
            //若不是定位到起點或終點，且有勾選使用終點定位
            if (m_booUseEndPointAnchor && m_strEndPointAnchorComponent != Properties.Resources.NameFeatureLine1 && m_strEndPointAnchorComponent != Properties.Resources.NameFeatureLine2
                && m_strEndPointAnchorComponent != Properties.Resources.NameFeatureLinesMid)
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

        internal override bool IsMyAnchorComponent(string p)
        {
            //基本上若為定位元件就是，再檢查是否勾選了使用終點定位且終點定位元件相同
            if (base.IsMyAnchorComponent(p))
            {
                return true;
            }
            else
            {
                if (this.UseEndPointAnchor)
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
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A matching end anchor is reset to the NameFeatureLine2 resource only while the end
        /// anchor is in use. When UseEndPointAnchor is off, the old name is left as it is.
        /// </summary>
        internal override void UpdateAnchorComponent(string p)
        {
            base.UpdateAnchorComponent(p);
            if (UseEndPointAnchor && p == EndPointAnchorComponent)
            {
                EndPointAnchorComponent = Properties.Resources.NameFeatureLine2;
            }

        }


        #endregion
    }
}
