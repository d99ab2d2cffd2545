/*
 * Turns numeric elevation texts into Civil 3D COGO points placed at nearby survey points or block
 * insertions. CommandCovPoints drives a run. It asks for a sample point or block and a match
 * distance, then calls getAllTexts once to collect every TEXT and MTEXT whose content parses as a
 * number. matchPointAndText pairs each point, or each reference of the same block, with its
 * nearest such text, and linkMatchedPositionText draws red preview lines, repeating with new
 * distances until the user accepts. createCoGoPoint then erases the previews and adds the points
 * and their group. Per-point state sits in dictionaries keyed by the index into m_positionArray,
 * and texts are keyed by OldIdPtr.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;
using AcadApp = Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Collections.Generic;
using AeccPtLib = Autodesk.AECC.Interop.Land;

namespace BelriRio
{
    public partial class MatchCoGoPoints
    {
        /// <summary>
        /// 在接收命令前执行此命令
        /// </summary>
        public static void DoCovPoints()
        {
            // Queues the CHNCOVPOINTS command, since command names match regardless of case, so it
            // runs after the current command returns. The trailing space acts as Enter to submit
            // it, and the last argument echoes it on the command line.
            C13NApplication.ActiveAcadDocument.SendStringToExecute("ChnCovPoints ", true, false, true);
        }

        /// <summary>
        /// 注册到 Region.cuix 的自定义命令
        /// </summary>
        public static void CommandCovPoints()
        {
            // Any exception, including the one getAllTexts throws when no numeric text exists,
            // ends the command with an error line. By then the using block has disposed the
            // transaction without a commit.
            try
            {
                // This outer transaction frames the whole interaction. Each return below leaves it
                // uncommitted, so disposing it aborts it; only the path through acceptance and
                // point creation reaches the commit at the end.
                using (Transaction tr = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
                {
                    PromptEntityOptions promptNameEntOpt = new PromptEntityOptions(m_StrPrPointLocation);
                    promptNameEntOpt.SetRejectMessage(m_StrPrPointRejMsg);
                    // Only points and block references can be picked; the picked entity's class
                    // later decides which kind of entity matchPointAndText collects.
                    promptNameEntOpt.AddAllowedClass(typeof(DBPoint), false);
                    promptNameEntOpt.AddAllowedClass(typeof(BlockReference), false);
                    PromptEntityResult pointSel= C13NApplication.ActiveAcadEditor.GetEntity(promptNameEntOpt);

                    if (pointSel.Status != PromptStatus.OK)
                    {
                        return;
                    }

                    PromptDistanceOptions promptDistOpt = new PromptDistanceOptions(m_StrPrDisMsg);
                    // Zero, negative and empty replies are refused and distances are measured in
                    // the XY plane, so the radius handed on is always positive.
                    promptDistOpt.AllowNegative = false;
                    promptDistOpt.AllowZero = false;
                    promptDistOpt.AllowNone = false;
                    promptDistOpt.Only2d = true;
                    PromptDoubleResult prDistRes = C13NApplication.ActiveAcadEditor.GetDistance(promptDistOpt);

                    if (prDistRes.Status != PromptStatus.OK)
                    {
                        return;
                    }

                    MatchCoGoPoints mcgp = new MatchCoGoPoints();
                    // m_dDistance is the radius the search windows are sized from (three times
                    // it); it changes only when a rematch happens below.
                    mcgp.m_dDistance = prDistRes.Value;

                    //得到整个图层的所有文字及中心点坐标，存储在vTextMap列表中
                    mcgp.getAllTexts();

                    //根据图元制作各个测站坐标点，并将领近的文字与之匹配
                    mcgp.matchPointAndText(pointSel.ObjectId);

                    // Each pass relinks with the latest radius and asks for acceptance; the loop
                    // ends on cancel or after the points are created.
                    while (true)
                    {
                        //将符合搜索半径的点，与之匹配的文字相连
                        int count = mcgp.linkMatchedPositionText(prDistRes.Value);

                        //接受还是不接受结果吗？
                        String strMsg = String.Format(m_StrPrAccept, count);

                        PromptKeywordOptions accOpt = new PromptKeywordOptions(strMsg);
                        accOpt.Keywords.Add("Yes(Y)", Properties.Resources.PromptYes);
                        accOpt.Keywords.Add("No(N)", Properties.Resources.PromptNo);
                        // Yes is the default, so pressing Enter accepts the preview.
                        accOpt.Keywords.Default = "Yes(Y)";
                        PromptResult accRes = C13NApplication.ActiveAcadEditor.GetKeywords(accOpt);

                        if (accRes.Status != PromptStatus.OK)
                        {
                            return;
                        }

                        if (accRes.StringResult == "Yes(Y)")
                        {
                            String strGroupName;

                            // Loops until a name not yet used by a point group is given, or until
                            // an existing name is kept by answering No to the duplicate prompt;
                            // answering Yes asks for a name again.
                            do
                            {
                                //询问点数群名称；默认是Group
                                PromptStringOptions GetGroupNameOpt = new PromptStringOptions(m_StrPrPtGroupName);
                                GetGroupNameOpt.AllowSpaces = true;
                                GetGroupNameOpt.DefaultValue = "Group";
                                PromptResult GetGroupNameRes = C13NApplication.ActiveAcadEditor.GetString(GetGroupNameOpt);

                                // A keyword status is let through as well as OK; any other status
                                // cancels the command.
                                if (GetGroupNameRes.Status != PromptStatus.OK && GetGroupNameRes.Status != PromptStatus.Keyword)
                                {
                                    return;
                                }
                                strGroupName = GetGroupNameRes.StringResult;

                                //判断是否点群名称存在
                                bool isExist = mcgp.existPtGroupName(strGroupName);

                                if (isExist == false)
                                {
                                    break;
                                }

                                strMsg = m_StrDuplicatNameMsg;

                                accOpt = new PromptKeywordOptions(strMsg);
                                accOpt.Keywords.Add("Yes(Y)", Properties.Resources.PromptYes);
                                accOpt.Keywords.Add("No(N)", Properties.Resources.PromptNo);
                                // Here No is the default, so Enter keeps the existing name and
                                // adds the new points to that group.
                                accOpt.Keywords.Default = "No(N)";
                                accRes = C13NApplication.ActiveAcadEditor.GetKeywords(accOpt);

                                if (accRes.Status != PromptStatus.OK)
                                {
                                    return;
                                }
                            } while (accRes.StringResult != "No(N)");

                            //创建测站坐标点
                            mcgp.createCoGoPoint(strGroupName);
                            // Leaves the outer loop so the transaction is committed.
                            break;
                        }
                        else
                        {
                            //重新询问最大匹配距离
                            prDistRes = C13NApplication.ActiveAcadEditor.GetDistance(promptDistOpt);
                            if (prDistRes.Status != PromptStatus.OK)
                            {
                                return;
                            }
                        
                            //如果新的匹配距离大于前一次搜索半径的3倍，则重新得到测站坐标点的相近点
                            if (prDistRes.Value > mcgp.m_dDistance * 3)    
                            {
                                // Example: with a first distance of 10 the windows reached 30 from
                                // each point. A new distance of 25 is relinked from the old
                                // candidates, while 35 triggers a rematch whose windows reach 105.
                                // Otherwise m_dDistance stays, keeping the three-times bound tied
                                // to the windows actually used.
                                mcgp.m_dDistance = prDistRes.Value;
                                // Rematching erases the current preview lines and rebuilds all
                                // point data before the next pass relinks with the new radius.
                                mcgp.matchPointAndText(pointSel.ObjectId);
                            }
                        }
                    }

                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                C13NApplication.ActiveAcadEditor.WriteMessage("\n" + Properties.Resources.Error + ": " + ex.Message + "\n");
            }
        }
        /// <summary>
        /// Prompt texts come from the localized resources. Those shown at the command line start
        /// with a newline so each prompt opens on a fresh line, while the no-text error and
        /// progress captions are used as they are.
        /// </summary>
        public static string m_StrPrPointLocation = "\n" + Properties.Resources.PromptPtLocation;
        public static string m_StrPrPointRejMsg = "\n" + Properties.Resources.PromptPtRejMsg;
        public static string m_StrPrDisMsg = "\n" + Properties.Resources.PromptDismsg;
        public static string m_StrPrAccept = "\n" + Properties.Resources.PromptAcceptResult;
        public static string m_StrPrPtGroupName = "\n" + Properties.Resources.PromptPtGroupName;
        public static string m_StrDuplicatNameMsg = "\n" + Properties.Resources.ErrorDuplicateName;
        public static string m_StrErrorNoText = Properties.Resources.ErrorNoTextEntity;
        public static string m_StrProgressFindTexts = Properties.Resources.PromptProgressFindTexts;
        public static string m_StrProgressMatching = Properties.Resources.PromptProgressMatching;
        public static string m_StrProgressFindPoints = Properties.Resources.PromptProgressFindPoints;
        public static string m_StrProgressCreating = Properties.Resources.PromptProgressCreatingCoGo;

        /// <summary>
        /// Wraps a TEXT or MTEXT whose content parses as a number. The value becomes its elevation,
        /// its extents give the bottom corners used to underline it, and their center is used to
        /// measure distances. isValid stays false when the content does not parse, and getAllTexts
        /// drops such texts.
        /// </summary>
        public class MyTextEntity : IComparable
        {
            public bool isValid
            {
                get
                {
                    return m_isValid;
                }
            }

            public Point2d leftBottom
            {
                get
                {
                    return m_ptLeftBottom;
                }
            }

            public Point2d rightBottom
            {
                get
                {
                    return m_ptRightBottom;
                }
            }

            public Point2d center
            {
                get
                {
                    return m_ptCenter;
                }
            }

            public double elevation
            {
                get
                {
                    return m_dElevation;
                }
            }

            /// <summary>
            /// OldIdPtr of the text's ObjectId; it is the key into m_myTextMap and m_textPositions.
            /// </summary>
            public IntPtr oldIdPtr
            {
                get
                {
                    return m_oldId;
                }
            }

            private Point2d m_ptLeftBottom;
            private Point2d m_ptRightBottom;
            private Point2d m_ptCenter;
            private double m_dElevation;
            private IntPtr m_oldId;
            private bool m_isValid;

            /// <summary>
            /// Reads the entity in a transaction of its own; isMText chooses whether it is opened
            /// as MText or DBText.
            /// </summary>
            public MyTextEntity(ObjectId textId, bool isMText)
            {
                using (Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
                {
                    m_isValid = false;

                    if (!isMText)
                    {
                        DBText text = (DBText)trans.GetObject(textId, OpenMode.ForRead, false);

                        if (text != null)
                        {
                            string strElevation = text.TextString;
                            double dElevation = 0.0;

                            // The raw string is parsed with the current culture's number rules; a
                            // value with a unit or label attached, such as 12.5m, fails and leaves
                            // the entity invalid.
                            if (Double.TryParse(strElevation, out dElevation))
                            {
                                Extents3d textExt;

                                // When extents cannot be computed the text collapses to its
                                // insertion point, so both bottom corners and the center coincide
                                // there.
                                try
                                {
                                    textExt = text.GeometricExtents;
                                }
                                catch
                                {
                                    textExt = new Extents3d(text.Position, text.Position);
                                }

                                m_dElevation = dElevation;
                                // Example: extents (10,20)-(16,22) give left bottom (10,20), right
                                // bottom (16,20) and center (13,21).
                                m_ptLeftBottom = new Point2d(textExt.MinPoint.X, textExt.MinPoint.Y);
                                m_ptRightBottom = new Point2d(textExt.MaxPoint.X, textExt.MinPoint.Y);
                                m_ptCenter = new Point2d((textExt.MinPoint.X + textExt.MaxPoint.X) / 2, (textExt.MinPoint.Y + textExt.MaxPoint.Y) / 2);
                                m_oldId = textId.OldIdPtr;
                                m_isValid = true;
                            }
                        }
                    }
                    else
                    {
                        MText text = (MText)trans.GetObject(textId, OpenMode.ForRead, false);

                        if (text != null)
                        {
                            // MText.Text returns the contents without formatting codes, so a
                            // formatted number can still parse.
                            string strElevation = text.Text;
                            double dElevation = 0.0;

                            if (Double.TryParse(strElevation, out dElevation))
                            {
                                Extents3d textExt;

                                try
                                {
                                    textExt = text.GeometricExtents;
                                }
                                catch
                                {
                                    textExt = new Extents3d(text.Location, text.Location);
                                }

                                m_dElevation = dElevation;
                                m_ptLeftBottom = new Point2d(textExt.MinPoint.X, textExt.MinPoint.Y);
                                m_ptRightBottom = new Point2d(textExt.MaxPoint.X, textExt.MinPoint.Y);
                                m_ptCenter = new Point2d((textExt.MinPoint.X + textExt.MaxPoint.X) / 2, (textExt.MinPoint.Y + textExt.MaxPoint.Y) / 2);
                                m_oldId = textId.OldIdPtr;
                                m_isValid = true;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Orders texts by OldIdPtr as a 64-bit value. An argument of another type raises
            /// InvalidCastException, and null raises NullReferenceException.
            /// </summary>
            public int CompareTo(object obj)
            {
                MyTextEntity other = (MyTextEntity)obj;
                return ((long)oldIdPtr).CompareTo((long)other.oldIdPtr);
            }
        }

        /// <summary>
        /// Positions of the collected points that had at least one TEXT or MTEXT in their search
        /// window; the index into it is the key of every m_position dictionary.
        /// </summary>
        private Point2dCollection m_positionArray;
        /// <summary>
        /// Per point, the OldIdPtr of its nearest numeric text, or -1 when its window held none.
        /// </summary>
        private Dictionary<int/*点距离数组下标*/,IntPtr/*与此点距离最近的文字对象*/> m_positionTexts;
        /// <summary>
        /// Distance from the point to that text's center; it has a key only for points that found a
        /// numeric text.
        /// </summary>
        private Dictionary<int/*点距离数组下标*/, double/*与此点距离*/> m_positionNearestDis;
        /// <summary>
        /// Preview polyline of each point, ObjectId.Null until one is drawn; a line may be erased
        /// and later reused under the same id.
        /// </summary>
        private Dictionary<int/*点距离数组下标*/, ObjectId/*此点与文字连线的对象*/> m_positionPlineId;
        /// <summary>
        /// Whether the last link pass linked the point; createCoGoPoint makes COGO points only
        /// where this is true.
        /// </summary>
        private Dictionary<int/*点距离数组下标*/, bool/*此点是否已经匹配*/> m_positionMatched;
        
        /// <summary>
        /// Every numeric text, filled once by getAllTexts.
        /// </summary>
        private Dictionary<IntPtr/*文字对象*/, MyTextEntity> m_myTextMap;
        /// <summary>
        /// Point index that currently claims each text, or -1 when none does. A point links only if
        /// it claims its own nearest text, so each text serves at most one point.
        /// </summary>
        private Dictionary<IntPtr/*文字对象*/,int/*与此文字对象最近的点数组数组下标*/> m_textPositions;
        
        /// <summary>
        /// Match radius that sized the current search windows.
        /// </summary>
        public double m_dDistance;


        /// <summary>
        /// 构造函数
        /// </summary>
        public MatchCoGoPoints()
        {
            m_positionArray = new Point2dCollection();
            m_positionTexts = new Dictionary<int, IntPtr>(); 
            m_positionNearestDis=new Dictionary<int, double>();
            m_positionPlineId=new Dictionary<int, ObjectId>();
            m_textPositions = new Dictionary<IntPtr, int>();
            m_positionMatched = new Dictionary<int, bool>();
            m_myTextMap = new Dictionary<IntPtr, MyTextEntity>();
        }

        /// <summary>
        /// 将点与周边文字匹配
        /// </summary>
        /// <param name="selectedEntId">选定的测站点或块参照</param>
        public void matchPointAndText(ObjectId selectedEntId)
        {
            using (Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                // Texts are read only once, so the text map is kept; the point data is rebuilt on
                // every re-match, and each text's point index from the last match is dropped.
                foreach (IntPtr textPtr in new List<IntPtr>(m_textPositions.Keys))
                    m_textPositions[textPtr] = -1;
                m_positionArray.Clear();
                m_positionTexts.Clear();
                m_positionNearestDis.Clear();
                // The link lines of the last match are erased before their ids are dropped.
                foreach (ObjectId plineId in m_positionPlineId.Values)
                    if (!plineId.IsNull && !plineId.IsErased)
                        trans.GetObject(plineId, OpenMode.ForWrite).Erase();
                m_positionPlineId.Clear();
                m_positionMatched.Clear();

                Entity pointEnt = (Entity)trans.GetObject(selectedEntId, OpenMode.ForRead);
                Point3d selectedPt;
                bool isBlkRef = false;
                string blkName = string.Empty;

                // Anything whose class is not exactly DBPoint is handled as a block reference.
                if (pointEnt.GetRXClass() != RXObject.GetClass(typeof(DBPoint)))
                {
                    isBlkRef = true;
                    BlockReference bkRef = (BlockReference)pointEnt;
                    // Keeping the block name limits the search to references of the same block;
                    // for points, every DBPoint counts.
                    blkName = bkRef.Name;
                    selectedPt = bkRef.Position;
                }
                else
                {
                    DBPoint pt = (DBPoint)pointEnt;
                    selectedPt = pt.Position;
                }

                // Command echo is silenced while the zoom commands run and is restored after the
                // view is zoomed back.
                short cmdVal = (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CMDECHO");
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMDECHO", 0);

                Point2d p2dPos = new Point2d(selectedPt.X, selectedPt.Y);

                // Windows reach three times the radius so that later radii up to that bound can
                // reuse these candidates. Example: radius 5 makes each window a 30 by 30 square
                // centered on the point.
                double dDistance = m_dDistance * 3;

                // Window selection finds only entities on screen, so the view is zoomed to the
                // drawing extents first and restored at the end.
                acedCommandS(RTSTR, "_.zoom", RTSTR, "_e", RTNONE);   //zoom extents
                ObjectIdCollection ents = null;

                if (isBlkRef)
                {
                    ents = Utilities.getEntitySel(RXObject.GetClass(typeof(BlockReference)), true/*必须全图查找,因为搜索窗口是可见区域*/);
                }
                else
                {
                    ents = Utilities.getEntitySel(RXObject.GetClass(typeof(DBPoint)), true/*必须全图查找,因为搜索窗口是可见区域*/);
                }

                // i counts only points that were added, because both skips below continue before
                // the increment. So i equals m_positionArray.Count at each Add, and the dictionary
                // keys run from 0 upward without gaps.
                int i = 0;

                m_positionArray.Capacity = ents.Count;

                // A comma list in the DXF type filter matches both TEXT and MTEXT.
                TypedValue[] typedValues = new TypedValue[1]{
                                                    new TypedValue((int)DxfCode.Start,"TEXT,MTEXT")
                                            };
                SelectionFilter selFilter = new SelectionFilter(typedValues);

                //进度条
                ProgressMeter progressMeter = new ProgressMeter();
                progressMeter.SetLimit(100);
                progressMeter.Start(m_StrProgressFindPoints);
                int cnt = 0;
                int oldcnt = 0;

                foreach (ObjectId entId in ents)
                {
                    // Progress is the whole percent (i+1)*100/ents.Count, and the meter steps only
                    // when it rises; with 400 entities, each step needs four more added points.
                    // The loop never runs on an empty collection, so the division cannot be by
                    // zero.
                    cnt = ((i + 1) * 100 / ents.Count);
                    if (cnt > oldcnt)
                    {
                        progressMeter.MeterProgress();
                        oldcnt = cnt;
                    }

                    Point2d ptCenPos = new Point2d(0, 0);
                    Point3d p1, p2;

                    if (!isBlkRef)
                    {
                        DBPoint centerPoint = (DBPoint)trans.GetObject(entId, OpenMode.ForRead, false);

                        if (centerPoint != null)
                        {
                            ptCenPos = new Point2d(centerPoint.Position.X, centerPoint.Position.Y);
                        }
                    }
                    else
                    {
                        BlockReference centerBlkRef = (BlockReference)trans.GetObject(entId, OpenMode.ForRead, false);

                        // References of another block are skipped.
                        if (centerBlkRef == null || centerBlkRef.Name != blkName)
                        {
                            continue;
                        }

                        ptCenPos = new Point2d(centerBlkRef.Position.X, centerBlkRef.Position.Y);
                    }

                    p2dPos = ptCenPos;
                    // p1 is the upper-left and p2 the lower-right corner of the square window,
                    // both at zero Z.
                    p1 = new Point3d(ptCenPos.X - dDistance, ptCenPos.Y + dDistance, 0);
                    p2 = new Point3d(ptCenPos.X + dDistance, ptCenPos.Y - dDistance, 0);
                    PromptSelectionResult psRes= C13NApplication.ActiveAcadEditor.SelectWindow(p1, p2, selFilter);

                    // A window with no TEXT or MTEXT gives a status other than OK, and the point
                    // is left out entirely.
                    if (psRes.Status != PromptStatus.OK)
                    {
                        continue;
                    }

                    // Each new point starts with no text, no preview line and no match.
                    m_positionArray.Add(ptCenPos);
                    m_positionTexts.Add(i, new IntPtr(-1));
                    m_positionPlineId.Add(i, ObjectId.Null);
                    m_positionMatched.Add(i, false);
                    SelectionSet selSet=psRes.Value;
                    ObjectIdCollection objIdCol = new ObjectIdCollection(selSet.GetObjectIds());

                    foreach (ObjectId textId in objIdCol)
                    {
                        // Texts that getAllTexts did not collect, such as non-numeric ones, are
                        // ignored.
                        if (m_myTextMap.ContainsKey(textId.OldIdPtr))
                        {
                            MyTextEntity mte = m_myTextMap[textId.OldIdPtr];

                            // The first collected text becomes this point's nearest; later ones
                            // replace it only if strictly closer, so ties keep the earlier one.
                            if (m_positionTexts[i] == new IntPtr(-1))
                            {
                                m_positionTexts[i] = textId.OldIdPtr;
                                m_positionNearestDis[i] = ptCenPos.GetDistanceTo(mte.center);
                                // The text goes to this point if no point claims it yet; otherwise
                                // the claiming point keeps it only if it is strictly nearer to the
                                // text center. Example: point 0 claims text T at 4.0 and point 3
                                // sees T at 2.5, so T passes to point 3. Point 0 still lists T as
                                // its nearest but will not link to it.
                                if (m_textPositions[textId.OldIdPtr] == -1 || m_textPositions[textId.OldIdPtr] > i)
                                {
                                    m_textPositions[textId.OldIdPtr] = i;
                                }
                                else//判断两点距离哪个近？
                                {
                                    Point2d p1Pos = m_positionArray[m_textPositions[textId.OldIdPtr]];

                                    if (p1Pos.GetDistanceTo(mte.center) >= m_positionNearestDis[i])
                                    {
                                        m_textPositions[textId.OldIdPtr] = i;
                                    }
                                }
                            }
                            else if (ptCenPos.GetDistanceTo(mte.center) < m_positionNearestDis[i])
                            {
                                m_positionNearestDis[i] = ptCenPos.GetDistanceTo(mte.center);
                                m_positionTexts[i] = textId.OldIdPtr;

                                // Same claim rule as above, applied to the closer text that just
                                // replaced this point's nearest.
                                if (m_textPositions[textId.OldIdPtr] == -1 || m_textPositions[textId.OldIdPtr] > i)
                                {
                                    m_textPositions[textId.OldIdPtr] = i;
                                }
                                else//判断两点距离哪个近？
                                {
                                    Point2d p1Pos = m_positionArray[m_textPositions[textId.OldIdPtr]];

                                    if (p1Pos.GetDistanceTo(mte.center) >= m_positionNearestDis[i])
                                    {
                                        m_textPositions[textId.OldIdPtr] = i;
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }

                //进度条
                progressMeter.Stop();

                acedCommandS(RTSTR, "_.zoom", RTSTR, "_p", RTNONE);   //zoom previous
                // Restores the command echo value saved before the zoom.
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMDECHO", cmdVal);
                trans.Commit();
            }
        }

        /// <summary>
        /// 得到所有文字
        /// </summary>
        public void getAllTexts()
        {
            using (Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                // Runs once per instance and must precede matchPointAndText, which considers only
                // texts collected here; a second call throws instead of adding duplicate keys.
                if (m_myTextMap.Count != 0)
                {
                    throw new System.Exception("getTexts() wrong called");
                }

                // Both collections come from the whole drawing, not only the visible area.
                ObjectIdCollection dbTextCol = Utilities.getEntitySel(RXObject.GetClass(typeof(DBText)), true);
                ObjectIdCollection mTextCol = Utilities.getEntitySel(RXObject.GetClass(typeof(MText)), true);

                //进度条
                ProgressMeter progressMeter = new ProgressMeter();
                progressMeter.SetLimit(100);
                progressMeter.Start(m_StrProgressFindTexts);
                int pos = 0;
                int oldpos = 0;
                int textNum = 0;

                foreach (ObjectId textId in dbTextCol)
                {
                    MyTextEntity mte = new MyTextEntity(textId, false);

                    if (mte.isValid == true)
                    {
                        m_myTextMap.Add(mte.oldIdPtr, mte);
                        m_textPositions.Add(mte.oldIdPtr, -1);
                        //计算并显示进度
                        textNum++;
                        // Progress counts only valid texts against the total of both collections,
                        // so the meter stops short when some texts are not numeric. Example: 50
                        // texts of which 40 parse reach 80 percent.
                        pos = textNum * 100 / (dbTextCol.Count + mTextCol.Count);
                        if (pos > oldpos)
                        {
                            oldpos = pos;
                            progressMeter.MeterProgress();
                        }
                    }
                }

                foreach (ObjectId textId in mTextCol)
                {
                    MyTextEntity mte = new MyTextEntity(textId, true);

                    if (mte.isValid == true)
                    {
                        m_myTextMap.Add(mte.oldIdPtr, mte);
                        m_textPositions.Add(mte.oldIdPtr, -1);// not find pos yet
                        //计算并显示进度
                        textNum++;
                        pos = textNum * 100 / (dbTextCol.Count + mTextCol.Count);
                        if (pos > oldpos)
                        {
                            oldpos = pos;
                            progressMeter.MeterProgress();
                        }
                    }
                }

                //进度条
                progressMeter.Stop();

                // Having no numeric text at all aborts with an error that CommandCovPoints
                // reports.
                if (m_myTextMap.Count == 0)
                {
                    throw new System.Exception(m_StrErrorNoText);
                }
            }
        }

        /// <summary>
        /// 连接匹配测站点与周围最近的文字
        /// </summary>
        /// <param name="dDistance">搜索半径</param>
        /// <returns>符合条件匹配的数量</returns>
        public int linkMatchedPositionText(double dDistance)
        {
            // Uses the active document's transaction manager, so graphics flushing can show the
            // preview lines before the accept prompt.
            AcadApp.TransactionManager tm = AcadApp.Core.Application.DocumentManager.MdiActiveDocument.TransactionManager;

            using (Transaction trans = tm.StartTransaction())
            {
                // Enables the queued flush at the end to update the screen with the changed lines.
                tm.EnableGraphicsFlush(true);

                int count = 0;

                //进度条
                ProgressMeter progressMeter = new ProgressMeter();
                progressMeter.SetLimit(100);
                progressMeter.Start(m_StrProgressMatching);
                int pos = 0;
                int oldpos = 0;

                for (int i = 0; i < m_positionArray.Count; i++)
                {
                    //计算并显示进度
                    pos = (i + 1) * 100 / m_positionArray.Count;

                    if (pos > oldpos)
                    {
                        progressMeter.MeterProgress();
                        oldpos = pos;
                    }

                    IntPtr textPtr = m_positionTexts[i];

                    // IntPtr -1 marks a point without a text; only positive pointers are looked
                    // up.
                    if (textPtr.ToInt64() > 0)
                    {
                        //将点与文字相连
                        if (m_positionNearestDis[i] > dDistance || m_textPositions[textPtr] != i)
                        {
                            m_positionMatched[i] = false;
                            //删除连接线
                            if (m_positionPlineId[i] != ObjectId.Null)
                            {
                                // Erased objects may be opened, since the line may already be
                                // erased from an earlier pass.
                                Polyline pline = (Polyline)trans.GetObject(m_positionPlineId[i], OpenMode.ForWrite, true);
                                pline.Erase(true);
                            }

                        }
                        else
                        {
                            // The line runs from the point to the nearer bottom corner of the text
                            // and on to the other, underlining it. Example: point (0,0) with
                            // bottom corners (2,1) and (8,1) gives distances 2.24 and 8.06, so the
                            // path is (0,0), (2,1), (8,1).
                            Point2dCollection plPointCol = new Point2dCollection();
                            plPointCol.Add(m_positionArray[i]);

                            if (m_positionArray[i].GetDistanceTo(m_myTextMap[textPtr].leftBottom) < m_positionArray[i].GetDistanceTo(m_myTextMap[textPtr].rightBottom))
                            {
                                plPointCol.Add(m_myTextMap[textPtr].leftBottom);
                                plPointCol.Add(m_myTextMap[textPtr].rightBottom);
                            }
                            else
                            {
                                plPointCol.Add(m_myTextMap[textPtr].rightBottom);
                                plPointCol.Add(m_myTextMap[textPtr].leftBottom);
                            }

                            ObjectId plineId = m_positionPlineId[i];

                            if (plineId == ObjectId.Null)
                            {
                                // New lines are red with a 0.30 mm lineweight and have zero widths
                                // and bulges.
                                Polyline pline = new Polyline(3);
                                pline.Color = Color.FromRgb(255, 0, 0);
                                pline.LineWeight = LineWeight.LineWeight030;

                                for (int j = 0; j < plPointCol.Count; j++)
                                {
                                    pline.AddVertexAt(j, plPointCol[j], 0, 0, 0);
                                }

                                // The id is stored so later passes reuse this line.
                                plineId = Utilities.AddEntity(pline);
                                m_positionPlineId[i] = plineId;
                            }
                            else
                            {
                                // An existing line, possibly erased, is unerased and its three
                                // vertices are moved, keeping the same id.
                                Polyline pline = (Polyline)trans.GetObject(plineId, OpenMode.ForWrite, true);
                                pline.Erase(false);

                                for (int j = 0; j < plPointCol.Count; j++)
                                {
                                    pline.SetPointAt(j, plPointCol[j]);
                                }
                            }
                            
                            m_positionMatched[i] = true;
                            count++;
                        }
                    }

                }//for(int i=0;i++...

                //进度条
                progressMeter.Stop();

                // Queues and flushes the graphics so the lines appear while the command waits at
                // the next prompt.
                tm.QueueForGraphicsFlush();
                tm.FlushGraphics();
                trans.Commit();

                return count;
            }
        }

        /// <summary>
        /// 查找是否已存在点数群名
        /// </summary>
        /// <param name="StrPtGroupName">点数群名</param>
        /// <returns></returns>
        public bool existPtGroupName(string StrPtGroupName)
        {
            using (C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                AeccPtLib.AeccPointGroups aeccPtGrps = C13NApplication.AeccXDocument.PointGroups;

                try
                {
                    // Indexing the group collection by a missing name throws; any exception counts
                    // as the name being absent.
                    AeccPtLib.AeccPointGroup aeccPtGrp = aeccPtGrps[StrPtGroupName];
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 创建测站坐标点
        /// </summary>
        /// <param name="StrPtGroupName">点数群名</param>
        public void createCoGoPoint(string StrPtGroupName)
        {   
            using (Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {//开启事务
                // Without the AutoCAD COM application nothing is created and the transaction is
                // committed as it is. Without the Civil 3D one an exception is thrown, which
                // CommandCovPoints reports.
                if (C13NApplication.AcadXApplication != null)
                {         
                    if (C13NApplication.AeccXApplication != null)
                    {   
                        AeccPtLib.AeccPoints AeccXPts = C13NApplication.AeccXDocument.Points;
                        AeccPtLib.AeccPoint AeccXPt;

                        //进度条
                        ProgressMeter progressMeter = new ProgressMeter();
                        progressMeter.SetLimit(100);//进度条设定为100步
                        progressMeter.Start(m_StrProgressCreating);

                        int pos = 0;
                        int oldpos = 0;

                        for (int i = 0; i < m_positionArray.Count; i++)
                        {
                            //计算并显示进度
                            pos = (i + 1) * 100 / m_positionArray.Count;
                            if (pos > oldpos)
                            {
                                progressMeter.MeterProgress();
                                oldpos = pos;
                            }

                            // Preview lines are removed whether or not their point was linked.
                            ObjectId plineId = m_positionPlineId[i];

                            if (plineId != ObjectId.Null)
                            {
                                Entity pline = (Entity)trans.GetObject(plineId, OpenMode.ForWrite, true);
                                pline.Erase();
                            }

                            // Only points linked in the last pass become COGO points, with XY
                            // taken from the point and Z from the text's numeric value.
                            if (m_positionMatched[i] == true)
                            {
                                // Example: a point at (100,200) linked to the text 12.5 gives the
                                // array {100, 200, 12.5}.
                                double[] p = new double[] { 
                                    m_positionArray[i].X, 
                                    m_positionArray[i].Y, 
                                    m_myTextMap[m_positionTexts[i]].elevation
                                    };
                                AeccXPt = AeccXPts.Add(p);
                                // The group name is stored as the raw description, which the
                                // group's query below selects on.
                                AeccXPt.Description = StrPtGroupName;
                            }
                        }

                        //设置测站点群属性
                        AeccPtLib.AeccPointGroups aeccPtGrps = C13NApplication.AeccXDocument.PointGroups;
                        String ptGrpName = StrPtGroupName;
                        AeccPtLib.AeccPointGroup aeccPtGrp;

                        // An existing group with this name is reused, otherwise one is added.
                        // Either way its query includes raw descriptions matching the name, so it
                        // gathers the new points along with any earlier ones carrying that
                        // description.
                        try
                        {
                            aeccPtGrp = aeccPtGrps[ptGrpName];
                            aeccPtGrp.QueryBuilder.IncludeRawDescriptions = StrPtGroupName;

                        }
                        catch
                        {
                            aeccPtGrp = aeccPtGrps.Add(ptGrpName);
                            aeccPtGrp.QueryBuilder.IncludeRawDescriptions = StrPtGroupName;
                        }

                        progressMeter.Stop();
                    }//if
                    else
                    {
                        throw new System.Exception("GetActiveObject Error or User Cancelled");
                    }

                }//if AXApp不为空
                trans.Commit();
            }//using---事务结束
        }
    }
}
