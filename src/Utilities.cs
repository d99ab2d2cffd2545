/*
 * Supplies static helpers for an AutoCAD Civil add-in. They edit one AutoCAD table through a
 * shared handle, bring template blocks and tables in from a content drawing, and add, erase, pick
 * and select entities. They also convert between numbers and station, angle, distance, grade and
 * coordinate text under the Civil settings. The table helpers share pPublicTable, so OpenTable
 * must run before MergeTableCell, SetTableText and InsertRows, and CloseTable ends the sequence.
 * The Format*Settings methods pass settings values to FormatDistanceA, FormatAngleA or
 * FormatGradeA, which round through RoundVal, while setdata and setdata1 tag tables with XData
 * that gettable and getsset later select by.
 */
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Drawing.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using AutocadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace BelriRio
{
    /// <summary>
    /// Every member is static, so pPublicTable, BasePoint and EarthWorkSetting are one shared copy
    /// for all callers in the process.
    /// </summary>
    class Utilities
    {
        /// <summary>
        /// Table that OpenTable found and the other table helpers act on; each of them returns at
        /// once while it is null, and CloseTable sets it back to null after updating the table.
        /// </summary>
        public static AcadTable pPublicTable = null;
        /// <summary>
        /// Win32 virtual-key code of the Esc key, in the form CheckKey passes to GetAsyncKeyState.
        /// </summary>
        public const short VK_ESCAPE = 27;

        /// <summary>
        /// Pi to 14 decimals, used by StringToAngle2 for its degree-to-radian step; CalcDirRad and
        /// FormatAngleA compute their own pi from 4 * atan(1) instead.
        /// </summary>
        public const double PI = 3.14159265358979;
        public static double trash_data = -99999.99;

        /// <summary>
        /// Returned by StringToAngle2 when the text can't be parsed; StringToAngle reports the same
        /// cases with -1.
        /// </summary>
        public static int ERROR = -2;
        public const double CancelValue = -99999.999;

        public static double[] BasePoint = new double[3];

        /// <summary>The earthwork settings the earthwork dialog edits and its drawing reads.</summary>
        public static EarthWork.EO_Setting EarthWorkSetting = new EarthWork.EO_Setting();

        /// <summary>
        /// Win32 user32 call that reports the state of a virtual key whichever window has focus;
        /// CheckKey wraps it.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        public static extern short GetAsyncKeyState(int vKey);

        //AutoCAD Part//
        #region Table Manipulation Functions

        public static bool OpenTable(Int64 oldid)
        {
            // Walks every model space entity through the COM interface, looking for one whose
            // ObjectID equals oldid, and stores it in pPublicTable. True only means such an entity
            // was found: if it is not a table, the as-cast leaves pPublicTable null and the later
            // table helpers do nothing. The document lock is released on both the found and the
            // not-found path.
            DocumentLock loc = C13NApplication.ActiveAcadDocument.LockDocument();
            AcadDocument acad_doc = C13NApplication.AcadXApplication.ActiveDocument;
            foreach (AcadEntity item in acad_doc.ModelSpace)
            {
                if (item.ObjectID == oldid)
                {
                    pPublicTable = item as AcadTable;
                    loc.Dispose();
                    return true;
                }
            }
            loc.Dispose();
            return false;
        }

        /// <summary>
        /// Merges rows minrow through maxrow within the single column col of the open table, under
        /// a document lock. Does nothing until OpenTable has set pPublicTable.
        /// </summary>
        public static void MergeTableCell(int minrow, int maxrow, int col)
        {

            if (pPublicTable == null)
                return;


            DocumentLock loc = C13NApplication.ActiveAcadDocument.LockDocument();

            pPublicTable.MergeCells(minrow, maxrow, col, col);

            loc.Dispose();
        }


        /// <summary>
        /// Writes text into one cell of the open table. The text is split around the first
        /// occurrence of the str_Utilities_DegreeReplace resource, and the parts go to the
        /// str_Utilities_Degree format as {0} and {1}. Text without that pattern is written as
        /// given.
        /// </summary>
        public static void SetTableText(int row, int col, string tablestr)
        {

            if (pPublicTable == null)
                return;


            DocumentLock loc = C13NApplication.ActiveAcadDocument.LockDocument();
            string text = tablestr;
            string pattern = Properties.Resources.str_Utilities_DegreeReplace;

            // Any exception from the split or from SetText is swallowed, so a failed write leaves
            // the cell as it was; both paths release the document lock before returning.
            try
            {
                int degree_index = text.IndexOf(pattern);
                if (degree_index != -1)
                {
                    string str1 = text.Substring(0, degree_index);
                    // The second part starts after the whole pattern, so a pattern of several
                    // characters is dropped completely from the text.
                    string str2 = text.Substring(degree_index + pattern.Length);
                    text = String.Format(Properties.Resources.str_Utilities_Degree, str1, str2);
                }
                pPublicTable.SetText(row, col, text);
                loc.Dispose();
                return;
            }
            catch (System.Exception)
            {
                loc.Dispose();
                return;
            }
        }

        /// <summary>
        /// Inserts rows new rows of the given height at index row of the open table, under a
        /// document lock; nothing happens while pPublicTable is null.
        /// </summary>
        public static void InsertRows(int row, double height, int rows)
        {

            if (pPublicTable == null)
                return;


            DocumentLock loc = C13NApplication.ActiveAcadDocument.LockDocument();

            pPublicTable.InsertRows(row, height, rows);

            loc.Dispose();
        }

        /// <summary>
        /// Ends a table edit: Update refreshes the open table after the merges, texts and rows set
        /// since OpenTable, then the handle is cleared so later table calls do nothing until the
        /// next OpenTable.
        /// </summary>
        public static void CloseTable()
        {

            if (pPublicTable == null)
                return;


            DocumentLock loc = C13NApplication.ActiveAcadDocument.LockDocument();

            pPublicTable.Update();
            pPublicTable = null;
            loc.Dispose();
        }

        /// <summary>
        /// Makes sure a block definition named tablestr exists in the active drawing, copying it
        /// from the template drawing in the content path when it is missing. A name already present
        /// returns at once, and a name the template drawing lacks returns without changes. Errors
        /// are printed to the command line, not thrown.
        /// </summary>
        public static void InsertBlock(string tablestr)
        {
            DocumentLock loc = C13NApplication.ActiveAcadDocument.LockDocument();

            // The template drawing's path is ContentPath with the file name concatenated directly,
            // so ContentPath has to end with a path separator.
            string blokcfilename = C13NApplication.Preferences.ContentPath + "Countrification vba tables.dwg";
            string blokcname = tablestr;

            AcadDocument acad_doc = C13NApplication.AcadXApplication.ActiveDocument;
            AcadBlocks blocks = acad_doc.Blocks;
            AcadBlock block = null;
            // First pass, over the active drawing's block table: finding the name here means
            // nothing has to be imported.
            for (int i = 0; i < blocks.Count; i++)
            {
                block = blocks.Item(i);
                if (blokcname == block.Name)
                {
                    loc.Dispose();
                    return;
                }
            }

            try
            {
                AxDbDocument AcDbDocument;
                string progID = "ObjectDBX.AxDbDocument.20";
                // The template drawing is opened as an ObjectDBX document, which gives access to
                // its block table without opening the file in the editor.
                AcDbDocument = C13NApplication.AcadXApplication.GetInterfaceObject(progID) as AxDbDocument;
                AcDbDocument.Open(blokcfilename, "");
                blocks = AcDbDocument.Blocks;
                bool exists = false;
                // Second pass, over the template drawing's block table, to check the wanted block
                // is there before anything is inserted.
                for (int i = 0; i < blocks.Count; i++)
                {
                    block = blocks.Item(i);
                    if (blokcname == block.Name)
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    loc.Dispose();
                    return;
                }
                else
                {
                    try
                    {
                        // Inserting the whole template file at the origin brings all of its block
                        // definitions into the active drawing, the wanted one included.
                        double[] basepoint = new Point3d(0, 0, 0).ToArray();
                        acad_doc.ModelSpace.InsertBlock(basepoint, blokcfilename, 1, 1, 1, 0);

                        // The insert also leaves a reference to the template file itself in model
                        // space. Every reference carrying that file's block name is deleted, so
                        // only the definitions stay.
                        foreach (AcadEntity item in acad_doc.ModelSpace)
                        {
                            if (item is AcadBlockReference)
                            {
                                AcadBlockReference blockref = item as AcadBlockReference;
                                if (blockref.Name == "Countrification vba tables")
                                {
                                    blockref.Delete();
                                }
                            }
                        }
                        loc.Dispose();
                    }
                    catch (System.Exception ex)
                    {
                        loc.Dispose();
                        acad_doc.Utility.Prompt(ex.ToString());
                    }
                }

            }
            catch (System.Exception ex)
            {
                loc.Dispose();
                acad_doc.Utility.Prompt(ex.ToString());
                return;
            }
        }
        #endregion

        #region general parts

        /// <summary>
        /// 获得临时选择集,排除位于隐藏、关闭或冻结图层上的对象
        /// </summary>
        /// <param name="theRxClass">对象类型</param>
        /// <param name="excludeInvisibleLayer">是否排除隐藏、关闭或冻结图层上的对象</param>
        /// <returns></returns>
        public static ObjectIdCollection getEntitySel(RXClass theRxClass, bool excludeInvisibleLayer)
        {

            // Selects, without asking the user, every entity whose DXF type name matches
            // theRxClass, and optionally keeps only those on layers that are not hidden, off or
            // frozen. When SelectAll does not return OK, for example because nothing matches, the
            // result is an empty collection.
            using (Transaction Trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                // Group code 0 (DxfCode.Start) filters by entity type name, so only objects whose
                // DXF name equals the class's DxfName are picked.
                TypedValue[] filterList = new TypedValue[1] { new TypedValue((int)DxfCode.Start, theRxClass.DxfName) };
                SelectionFilter filter = new SelectionFilter(filterList);
                PromptSelectionResult selResult = C13NApplication.ActiveAcadEditor.SelectAll(filter);
                ObjectIdCollection ids = new ObjectIdCollection();
                if (selResult.Status == PromptStatus.OK)
                {
                    SelectionSet SSet = selResult.Value;
                    //将临时选择集中获取的对象 Id 装进 IdCollection
                    ids = new ObjectIdCollection(SSet.GetObjectIds());
                }
                //是否还需要排除隐藏层
                if (excludeInvisibleLayer && ids.Count > 0)
                {
                    //检验对象所在图层是否隐藏、关闭、冻结
                    for (int count = 0; count < ids.Count; count++)
                    {
                        // An id is removed when its entity can't be opened or its layer is hidden,
                        // off or frozen; count is then stepped back, so the id that slid into this
                        // index is checked next. For ids A, B, C with B on a frozen layer, B is
                        // removed at index 1 and C is then checked at index 1.
                        Entity ent = (Entity)Trans.GetObject(ids[count], OpenMode.ForRead, false);
                        if (ent == null)
                        {
                            ids.RemoveAt(count);
                            count--;
                            continue; ;
                        }
                        LayerTableRecord layer = (LayerTableRecord)Trans.GetObject(ent.LayerId, OpenMode.ForRead);
                        if (layer.IsHidden || layer.IsOff || layer.IsFrozen)
                        {
                            ids.RemoveAt(count);
                            count--;
                            continue;
                        }
                    }
                }

                return ids;
            }


        }
        /// <summary>
        /// 判断某一entity是否位于一个被锁定图层上
        /// </summary>
        /// <param name="entId">entity的ObejctId</param>
        /// <returns>是则返回真</returns>
        public static bool IsOnLockedLayer(ObjectId entId)
        {
            // Opens the entity, then its layer record, both read-only, and reports that layer's
            // IsLocked flag.
            using (Transaction Trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                Entity ent = (Entity)Trans.GetObject(entId, OpenMode.ForRead, false);
                LayerTableRecord layer = (LayerTableRecord)Trans.GetObject(ent.LayerId, OpenMode.ForRead);
                return layer.IsLocked;
            }
        }
        /// <summary>
        /// 在当前空间插入实体
        /// 打开当前空间,添加实体,返回实体Id
        /// </summary>
        /// <param name="ent">要添加的实体</param>
        /// <returns>对象的ObjectId</returns>
        public static ObjectId AddEntity(Entity ent)
        {
            ObjectId ret;

            // Appends ent to the current space of the active drawing under a document lock, inside
            // its own committed transaction, and registers it as newly created. The returned id is
            // the one AppendEntity assigns; ObjectId.Null comes back only from the lock check
            // below.
            DocumentLock dl = AutocadApp.DocumentManager.MdiActiveDocument.LockDocument();
            //打开当前空间,添加实体,返回实体Id
            if (dl == null)
            {
                C13NApplication.MessageBox("This drawing is still locked for changes at the moment!");
                return ObjectId.Null;
            }

            using (Transaction Trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                // CurrentSpaceId is the block table record being worked in, so the entity lands in
                // model space or the active layout, whichever is current when this runs.
                BlockTableRecord space = (BlockTableRecord)Trans.GetObject(C13NApplication.ActiveAcadDatabase.CurrentSpaceId, OpenMode.ForWrite, false);
                ret = space.AppendEntity(ent);
                Trans.AddNewlyCreatedDBObject(ent, true);
                Trans.Commit();
                Trans.Dispose();
                dl.Dispose();
            }
            return ret;
        }
        /// <summary>
        /// 将一组对象添加到当前命令空间
        /// </summary>
        /// <param name="pEntData">实体组</param>
        /// <returns>反回新实体的ObjectId</returns>
        public static ObjectIdCollection AddEntities(DBObjectCollection ents)
        {
            // Adds each object by a separate AddEntity call, so every entity gets its own lock and
            // transaction, and the ids come back in the collection's order. Each object has to be
            // an Entity, or the cast throws.
            ObjectIdCollection ret = new ObjectIdCollection();
            foreach (DBObject ent in ents)
            {
                ret.Add(Utilities.AddEntity((Entity)ent));
            }
            return ret;
        }
        /// <summary>
        /// 删除指定ObjectId的实体对象
        /// </summary>
        /// <param name="id">ObjectId</param>
        public static void Erase(ObjectId id)
        {
            // Erases one entity under a document lock, in its own committed transaction; the third
            // GetObject argument lets an object that is already erased be opened as well.
            DocumentLock dl = AutocadApp.DocumentManager.MdiActiveDocument.LockDocument();
            using (Transaction Trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction())
            {
                ((Entity)Trans.GetObject(id, OpenMode.ForWrite, true)).Erase();
                Trans.Commit();
                Trans.Dispose();
            }
            dl.Dispose();
        }
        /// <summary>
        /// 将形如4+567的字符串转换为双精度数组形式转换为4567.0
        /// </summary>
        /// <param name="sStation">起始桩号可以以0+开头</param>
        /// <returns>转换后的浮点型的Station桩号,末端桩号可以以00+开头</returns>
        public static double StationString2Double(string sStation)
        {
            //先要判断是否是(0+026.5)的特殊格式
            if (sStation[0] == '(')//如果是以左括号开头
            {
                //判断是否有+号
                for (int i = 0; i < sStation.Length; i++)
                {
                    // Turns station text such as 4+567 into 4567 by deleting '+', '-' and '_'
                    // (and, when the text starts with '(', the parentheses) and parsing the rest.
                    // Text starting with '(' or '-' comes out negative. For "(0+026.5)" the loop
                    // removes '(' first, then '+', then the closing ')', leaving "0026.5", which
                    // becomes "-0026.5" and -26.5.
                    if (sStation[i] == '(' || sStation[i] == ')' || sStation[i] == '+' || sStation[i] == '-' || sStation[i] == '_')//去除+号
                    {
                        sStation = sStation.Remove(i, 1);
                    }
                }
                // A leading '(' marks a negative station, so a minus sign is put in front once the
                // separators and brackets are gone.
                sStation = '-' + sStation;
            }
            else if (sStation[0] == '-')
            {
                for (int i = 0; i < sStation.Length; i++)
                {
                    if (sStation[i] == '+' || sStation[i] == '-' || sStation[i] == '_')//去除+号
                    {
                        sStation = sStation.Remove(i, 1);
                    }
                }
                // The leading '-' was deleted along with the other separators in the loop, so it
                // is restored before parsing: "-0+026.5" becomes "0026.5" and then "-0026.5".
                sStation = '-' + sStation;
            }
            else
            {  //判断是否有+号
                for (int i = 0; i < sStation.Length; i++)
                {
                    // Without a leading '(' or '-' the value stays positive: "4+567" loses its '+'
                    // and parses as 4567.
                    if (sStation[i] == '+' || sStation[i] == '-' || sStation[i] == '_')//去除+号
                    {
                        sStation = sStation.Remove(i, 1);
                    }
                }
            }


            // A zero result is parsed again from "0", so "-0+000" gives positive 0 instead of the
            // negative zero that parsing "-0000" yields.
            if (Convert.ToDouble(sStation) == 0)
                sStation = "0";

            return Convert.ToDouble(sStation);//转换为浮点型
        }
        /// <summary>
        /// Prompts until the user picks an entity whose exact type is Line, or cancels. Picks of
        /// other types, and prompt results other than OK and Cancel, repeat the prompt. Cancel
        /// returns null, as does any exception, whose text goes to the command line.
        /// </summary>
        public static Line PickLine(string PromptString)
        {
            Database DB = HostApplicationServices.WorkingDatabase;
            Transaction Trans = DB.TransactionManager.StartTransaction();
            try
            {
                PromptEntityOptions opts = new PromptEntityOptions("\n" + PromptString);
                PromptEntityResult rest;

                Entity LineEnt = null;
                while ((rest = C13NApplication.ActiveAcadEditor.GetEntity(opts)).Status != PromptStatus.Cancel)
                {
                    if (rest.Status == PromptStatus.OK)
                    {
                        ObjectId LineID = rest.ObjectId;
                        LineEnt = (Entity)Trans.GetObject(LineID, OpenMode.ForRead);
                        // The exact type comparison also rejects classes derived from Line, not
                        // only unrelated entities.
                        if (LineEnt.GetType() == typeof(Line))
                        {
                            return (Line)LineEnt;
                        }
                    }
                }
                Trans.Commit();
            }
            catch (System.Exception ex)
            {
                C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
            }
            finally
            {
                Trans.Dispose();
            }
            return null;
        }
        /// <summary>
        /// Same prompt loop as PickLine, accepting only entities whose exact type is the
        /// lightweight Polyline; other polyline classes, such as 2D and 3D polylines, make it
        /// prompt again.
        /// </summary>
        public static Polyline PickPolyLine(string PromptString)
        {
            Database DB = HostApplicationServices.WorkingDatabase;
            Transaction Trans = DB.TransactionManager.StartTransaction();
            try
            {
                PromptEntityOptions opts = new PromptEntityOptions("\n" + PromptString);
                PromptEntityResult rest;

                Entity LineEnt = null;
                while ((rest = C13NApplication.ActiveAcadEditor.GetEntity(opts)).Status != PromptStatus.Cancel)
                {
                    if (rest.Status == PromptStatus.OK)
                    {
                        ObjectId LineID = rest.ObjectId;
                        LineEnt = (Entity)Trans.GetObject(LineID, OpenMode.ForRead);
                        if (LineEnt.GetType() == typeof(Polyline))
                        {
                            return (Polyline)LineEnt;
                        }
                    }
                }
                Trans.Commit();
            }
            catch (System.Exception ex)
            {
                C13NApplication.ActiveAcadEditor.WriteMessage(ex.ToString());
            }
            finally
            {
                Trans.Dispose();
            }
            return null;
        }

        /// <summary>
        /// 将双精度的station桩号转换为字符串形式的桩号用于改变路线的起止桩号时使用
        /// </summary>
        /// <param name="station_settings">路线的桩号设置</param>
        /// <param name="station_value">路线的桩号的双精度值</param>
        /// <returns>返回桩号的字符串形式</returns>
        public static string DoubleToStationString(IAeccSettingsStation station_settings, double station_value)
        {
            //get the rough station string
            string station_string = station_value.ToString();

            // Formats a station number by the alignment's station settings. Resultant and Primary
            // run rounding, optional removal of all-zero decimals, sign, then delimiter insertion;
            // Offset stops after rounding and sign, so it gets no delimiter. Any other format
            // returns the plain ToString of the value. Sign must come before delimiter, because
            // the delimiter step strips a leading '+', '-' or parentheses and puts them back.
            switch (station_settings.Format.Value)
            {
                // Example: 1234.5, decimal rounding at precision 2, Minus sign, '+' delimiter and
                // a position that maps to three digits. Rounding gives "1234.5", the decimals are
                // not all zero, the sign step leaves it, and the delimiter step yields "1+234.5".
                case AeccStationFormatType.aecc13StFmtResultant:
                    station_string = ProcessAccordingToRounding(station_settings, station_string, station_value);

                    if (station_settings.DropDecimalsForWholeNumbers.Value)
                        station_string = ProcessAccordingToDropDecimalsForWholeNumbers(station_settings, station_string);
                    station_string = ProcessAccordingToSign(station_settings, station_string, station_value);
                    station_string = ProcessAccordingToDelimiterSettings(station_settings, station_string);
                    break;

                case AeccStationFormatType.aecc13StFmtOffset:
                    station_string = ProcessAccordingToRounding(station_settings, station_string, station_value);
                    station_string = ProcessAccordingToSign(station_settings, station_string, station_value);
                    break;

                case AeccStationFormatType.aecc13StFmtPrimary:
                    station_string = ProcessAccordingToRounding(station_settings, station_string, station_value);

                    if (station_settings.DropDecimalsForWholeNumbers.Value)
                        station_string = ProcessAccordingToDropDecimalsForWholeNumbers(station_settings, station_string);
                    station_string = ProcessAccordingToSign(station_settings, station_string, station_value);
                    station_string = ProcessAccordingToDelimiterSettings(station_settings, station_string);
                    break;
            }
            return station_string;
        }


        #region Process Station Functions
        /// <summary>
        /// 对桩号字符串进行罗列
        /// </summary>
        /// <param name="station_settings">桩号设置</param>
        /// <param name="station_string">桩号字符串</param>
        /// <returns>添加小数点后生成的字符串</returns>
        public static string ProcessAccordingToDelimiterSettings(IAeccSettingsStation station_settings, string station_string)
        {
            // Inserts the station delimiter into a formatted station string. The delimiter comes
            // from the settings, with a space for any unlisted value. A leading '+', a leading '-'
            // and surrounding parentheses are removed first, so
            // ProcessAccordingToStationDelimiterPosition counts only digits, and are restored
            // afterwards in the same nesting.
            char unit = ' ';
            switch (station_settings.StationDelimiterCharacter.Value)
            {
                case AeccStationDelimiterCharacterType.aecc13StndDelimCharPlus:
                    unit = '+';
                    break;

                case AeccStationDelimiterCharacterType.aecc13StndDelimCharMinus:
                    unit = '-';
                    break;

                case AeccStationDelimiterCharacterType.aecc13StndDelimCharPlusMinusPlus:
                    unit = '+';
                    break;

                case AeccStationDelimiterCharacterType.aecc13StndDelimCharPlusMinusUnderscore:
                    unit = '_';
                    break;

                case AeccStationDelimiterCharacterType.aecc13StndDelimCharSpace:
                    unit = ' ';
                    break;

                default:
                    break;
            }
            //首先去掉字符串前面的+号和-号，()
            bool is_round_irm = false;
            bool is_tag_plus = false;
            bool is_tag_sub = false;
            bool is_dot = false;
            // A leading '+' is only present when ProcessAccordingToSign ran with the Plus sign
            // type.
            if (station_string[0] == '+')
            {
                is_tag_plus = true;
                station_string = station_string.Remove(0, 1);
            }

            if (station_string[0] == '-')
            {
                is_tag_sub = true;
                station_string = station_string.Remove(0, 1);
            }

            // Parentheses are taken to wrap the whole string: the first and last characters are
            // removed, matching the "(...)" form ProcessAccordingToSign produces.
            if (station_string.IndexOf('(') != -1)
            {
                is_round_irm = true;
                station_string = station_string.Remove(0, 1);
                station_string = station_string.Remove(station_string.Length - 1);
            }

            int index_dot = station_string.IndexOf('.');

            //如果整数那么按照DropDecimal规则
            if (index_dot == -1)
            {
                // A whole number gets a temporary trailing '.', because the position step counts
                // digits leftward from the decimal point; is_dot records this so the dot is
                // removed after insertion. For "1234" and three digits this gives "1234.", then
                // "1+234.", then "1+234".
                is_dot = true;
                station_string = station_string + '.';
                index_dot = station_string.IndexOf('.');
            }

            station_string = ProcessAccordingToStationDelimiterPosition(station_settings, unit, station_string, index_dot);

            if (is_dot)
            {
                index_dot = station_string.IndexOf('.');
                station_string = station_string.Remove(index_dot, 1);
            }
            //再将前面的字符串处理后加上
            if (is_tag_plus)
                station_string = '+' + station_string;
            if (is_tag_sub)
                station_string = '-' + station_string;
            if (is_round_irm)
                station_string = '(' + station_string + ')';

            return station_string;

        }

        /// <summary>
        /// 根据桩号罗列标准对桩号字符串进行罗列
        /// </summary>
        /// <param name="station_settings">桩号设置</param>
        /// <param name="delimiter">分隔符</param>
        /// <param name="station_string">初始桩号字符串</param>
        /// <param name="dot_index">小数点所在位置</param>
        /// <returns>罗列后的桩号字符串</returns>
        public static string ProcessAccordingToStationDelimiterPosition(IAeccSettingsStation station_settings, char delimiter, string station_string, int dot_index)
        {
            // Puts the delimiter k digits left of the decimal point, where k (1 to 5) comes from
            // the position setting and stays 0 for unlisted values. Walking left from dot_index, i
            // is the character index and j the digits passed; when j reaches k the delimiter is
            // inserted at i. If the start of the string comes first, zeros pad the integer part to
            // k digits and "0" plus the delimiter goes in front.
            int i = 0, j = 0, k = 0;
            switch (station_settings.StationDelimiterPosition.Value)
            {
                case AeccStationDelimiterPositionType.aecc13StndDelimPosThousands:
                    k = 1;
                    break;

                case AeccStationDelimiterPositionType.aecc13StndDelimPosMillions:
                    k = 2;
                    break;

                case AeccStationDelimiterPositionType.aecc13StndDelimPosTrillions:
                    k = 3;
                    break;

                case AeccStationDelimiterPositionType.aecc13StndDelimPosTenThousands:
                    k = 4;
                    break;

                case AeccStationDelimiterPositionType.aecc13StndDelimPosHundredThousands:
                    k = 5;
                    break;

                default:
                    break;
            }


            i = dot_index;
            j = 0;
            // Trace for "45.6" with k = 3: i runs 2, 1, 0 while j runs 0, 1, 2. At i = 0, j is
            // still below k, so one zero is added ("045.6") and then "0+", giving "0+045.6".
            // "12345.67" with k = 3 gets the delimiter at index 2: "12+345.67".
            for (; i >= 0 && j <= k; --i, ++j)
            {
                if (j == k)
                {
                    // When the count is met exactly at index 0, inserting there would leave a bare
                    // leading delimiter, so a "0" is written before it: "345.6" with k = 3 becomes
                    // "0+345.6".
                    if (i == 0)
                    {
                        station_string = "0" + delimiter + station_string;
                        break;
                    }
                    station_string = station_string.Insert(i, delimiter.ToString());
                    break;

                }


                if (i == 0 && j != k)
                {
                    for (int l = 0; l < k - j; l++)
                        station_string = "0" + station_string;
                    station_string = "0" + delimiter + station_string;
                }
            }

            return station_string;
        }

        /// <summary>
        /// 根据桩号对最小宽度进行分解
        /// </summary>
        /// <param name="station_settings">桩号设置</param>
        /// <param name="station_string">初始桩号字符串</param>
        /// <returns>改变桩号后的桩号字符串d</returns>
        public static string ProcessAccordingToMinimumDisplayWidth(IAeccSettingsStation station_settings, string station_string)
        {
            int length = station_string.Length;
            int min_width = station_settings.MinimumDisplayWidth.Value;


            return station_string;
        }

        /// <summary>
        /// 根据桩号罗列的规则对整数小数点按照桩号小数点进行罗列
        /// </summary>
        /// <param name="station_settings">桩号设置</param>
        /// <param name="station_string">初始桩号字符串</param>
        /// <returns>整数小数点罗列后的桩号字符串</returns>
        public static string ProcessAccordingToDropDecimalsForWholeNumbers(IAeccSettingsStation station_settings, string station_string)
        {
            // Removes the decimal part when every digit after the point is zero, scanning from the
            // right end back toward the point. "12.000" becomes "12", while "12.50" keeps all its
            // characters because the scan stops at the 5. A string without a point is returned as
            // it is.
            int index_dot = station_string.IndexOf('.');
            int right_bound = 0;
            //表示不是小数
            if (index_dot != -1)
            {
                right_bound = station_string.Length - 1;
                for (; right_bound > index_dot; right_bound--)
                {
                    if (station_string[right_bound] != '0')
                    {
                        break;
                    }
                }

                if (right_bound == index_dot)
                    station_string = station_string.Remove(index_dot);

            }

            return station_string;
        }

        /// <summary>
        /// 根据桩号补号对桩号符号的改变
        /// </summary>
        /// <param name="station_settings">桩号设置</param>
        /// <param name="station_string">初始桩号字符串</param>
        /// <param name="station_value">桩号的双精度值</param>
        /// <returns>修改符号后的桩号字符串</returns>
        public static string ProcessAccordingToSign(IAeccSettingsStation station_settings, string station_string, double station_value)
        {
            // Applies the sign style to a string that already carries '-' for negative values.
            // Parentheses drop that first character and wrap the rest, so "-12.5" becomes
            // "(12.5)". Plus adds '+' to zero and positive values. Minus and any other style leave
            // the string as it is.
            switch (station_settings.Sign.Value)
            {
                case AeccSignType.aecc13SgTParentheses:
                    if (station_value < 0)
                    {
                        station_string = station_string.Remove(0, 1);
                        station_string = '(' + station_string + ')';
                    }

                    break;

                case AeccSignType.aecc13SgTPlus:
                    if (station_value >= 0)
                        station_string = '+' + station_string;
                    break;
                case AeccSignType.aecc13SgTMinus:
                default:
                    break;
            }

            return station_string;
        }

        /// <summary>
        /// 根据桩号的舍入方式对桩号的小数位进行桩号的舍入
        /// </summary>
        /// <param name="station_settings">桩号的设置</param>
        /// <param name="station_string">初始桩号的值</param>
        /// <param name="station_value">桩号的双精度形式</param>
        /// <returns>舍入后的桩号的字符串</returns>
        public static string ProcessAccordingToRounding(IAeccSettingsStation station_settings, string station_string, double station_value)
        {
            // Rebuilds the string from station_value, ignoring the string passed in, and rounds to
            // the settings' precision. Decimal uses Math.Round; Below cuts the digits past the
            // precision, truncating toward zero, so 2.349 at precision 2 gives 2.34 and -2.349
            // gives -2.34. A value whose text has no point is not rounded. The result is again a
            // plain ToString, so trailing zeros are dropped: 2.30 comes back as "2.3".
            station_string = station_value.ToString();
            int index_dot = station_string.IndexOf('.');// the index of '.'

            if (index_dot != -1)
            {
                switch (station_settings.Rounding.Value)
                {
                    case AeccRoundingType.aecc13RndTDecimal:
                        station_value = Math.Round(station_value, station_settings.Precision.Value);
                        //                do not change the station_string
                        break;

                    case AeccRoundingType.aecc13RndTAbove:
                        // The eight padding zeros keep the cut position inside the string when the
                        // value has fewer decimals than the precision: "2.3" at precision 2
                        // becomes "2.300000000" and is cut to "2.30".
                        station_string = station_string + "00000000";
                        bool bDigitsCut = station_string.Substring(index_dot + station_settings.Precision.Value + 1).Trim('0').Length > 0;
                        station_string = station_string.Remove(index_dot + station_settings.Precision.Value + 1);

                        // Appending a 9 past the last kept decimal makes the following Math.Round
                        // go up. For example, 2.341 at precision 2 is cut to "2.34", becomes
                        // "2.349", and rounds to 2.35. A value whose cut decimals are all zeros,
                        // such as 2.34, stays as it is.
                        if (bDigitsCut)
                            station_string = station_string + '9';
                        station_value = Convert.ToDouble(station_string);
                        station_value = Math.Round(station_value, station_settings.Precision.Value);
                        break;

                    case AeccRoundingType.aecc13RndTBelow:
                        station_string = station_string + "00000000";
                        station_string = station_string.Remove(index_dot + station_settings.Precision.Value + 1);
                        station_value = Convert.ToDouble(station_string);
                        break;

                }

            }
            station_string = station_value.ToString();
            return station_string;
        }
        #endregion

        /// <summary>
        /// Formats a number with exactly as many decimals as the station precision, using the
        /// fixed-point specifier: precision 2 builds "{0:F2}", and 3.14159 prints as "3.14". No
        /// sign, delimiter or rounding style from the settings is applied.
        /// </summary>
        public static string OutputStringAccordingToStationSettings(IAeccSettingsStation station_settings, double output_value)
        {
            //get the number format according to the settings
            string num_output_format = "{0:F" + station_settings.Precision.Value.ToString() + "}";

            return String.Format(num_output_format, output_value);
        }

        /// <summary>
        /// Returns the absolute difference of the profile's elevations at the two stations, so
        /// their order doesn't matter.
        /// </summary>
        public static double GetElevationDistanceAccordingToStaion(AeccProfile profile, double station1, double station2)
        {

            double elevation1 = ((IAeccProfile)profile).ElevationAt(station1);
            double elevation2 = ((IAeccProfile)profile).ElevationAt(station2);

            return Math.Abs(elevation1 - elevation2);
        }


        /// <summary>
        /// 将字符串转换为浮点型
        /// </summary>
        /// <param name="text">要转换的字符串</param>
        /// <returns>转换后的浮点型</returns>
        public static double String2Double(string text)
        {
            double double_value;
            double_value = Convert.ToDouble(text);
            return double_value;
        }
        /// <summary>
        /// 将字符串转换为整型
        /// </summary>
        /// <param name="text">被转换的字符串</param>
        /// <returns>转换后的整型</returns>
        public static int String2Int(string text)
        {
            // Wrapper around Convert.ToInt32; text with a decimal part, or a value outside the int
            // range, throws instead of being rounded or clamped.
            int int_value;
            int_value = Convert.ToInt32(text);
            return int_value;
        }
        /// <summary>
        /// 处理角度输入,以输入形式如123°23'23"的角度转化值一个int型表示数值
        /// </summary>
        /// <param name="angle">角度字符串形式</param>
        /// <returns>角度的双精度数值型,-1表示出错</returns>
        public static double StringToAngle(string angle)
        {
            // Parses an angle from a plain number or from degree-minute-second text and returns
            // decimal degrees. Accepted forms are D, D°, D°M', D°M'S", M', M'S" and S", with the
            // degree sign taken from the str_Utilities_DegreeSymbol resource. A parse failure,
            // leftover text, or a second mark without a minute mark returns -1. For 30°15'36" the
            // sum is 30 + 15/60 + 36/3600 = 30.26.
            double double_angle = 0;
            double int_degree = 0;
            string int_degree_string;
            double int_minute = 0;
            string minute_string;
            double double_second = 0;
            string second_string;

            try
            {
                double_angle = Convert.ToDouble(angle);
            }
            catch (System.Exception ex)
            {
                int degree_index = angle.IndexOf(Properties.Resources.str_Utilities_DegreeSymbol);
                if (degree_index != -1)
                {
                    int_degree_string = angle.Remove(degree_index);
                    // The degree string is one character shorter than the input exactly when one
                    // character follows it, as in "123°". Those degrees may carry decimals, while
                    // degrees followed by minutes must be whole and are parsed with ToInt32.
                    if (int_degree_string.Length == angle.Length - 1)
                    {//角度形式为123°

                        try
                        {
                            int_degree = Convert.ToDouble(int_degree_string);
                            double_angle += int_degree;
                        }
                        catch (System.Exception ex1)
                        {
                            return -1;
                        }

                    }
                    else
                    {
                        try
                        {
                            // After the degrees, the text before the minute mark must be a whole
                            // number of minutes and the text before the second mark a number of
                            // seconds; any text after the last mark found makes the input invalid.
                            int_degree = Convert.ToInt32(int_degree_string);
                            double_angle += int_degree;
                            angle = angle.Remove(0, degree_index + 1);
                            degree_index = angle.IndexOf("\'");
                            if (degree_index != -1)
                            {
                                minute_string = angle.Remove(degree_index);
                                try
                                {
                                    int_minute = Convert.ToInt32(minute_string);
                                    double_angle += int_minute / 60;
                                    angle = angle.Remove(0, degree_index + 1);
                                    degree_index = angle.IndexOf('\"');
                                    if (degree_index != -1)
                                    {
                                        second_string = angle.Remove(degree_index);
                                        try
                                        {
                                            double_second = Convert.ToDouble(second_string);
                                            double_angle += double_second / 3600;
                                            angle = angle.Remove(0, degree_index + 1);
                                            if (angle.Length != 0)
                                                return -1;
                                        }
                                        catch (System.Exception ex2)
                                        {
                                            return -1;
                                        }
                                    }
                                    else
                                    {
                                        if (angle.Length != 0)
                                            return -1;
                                    }
                                }
                                catch (System.Exception ex1)
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                // With no minute mark, nothing may follow the degree sign, and a
                                // second mark on its own is rejected.
                                degree_index = angle.IndexOf("\"");
                                if (degree_index == -1)
                                {
                                    if (angle.Length != 0)
                                        return -1;

                                }
                                else
                                {
                                    return -1; //如果没有'就不能出现"号
                                }
                            }

                        }
                        catch (System.Exception ex1)
                        {
                            return -1;
                        }
                    }

                }
                else
                {
                    // Without a degree sign the text starts with minutes: "45'" is read as a
                    // decimal minute count, "45'30"" as whole minutes plus seconds, and a lone
                    // "90"" as seconds.
                    int_degree = 0;
                    degree_index = angle.IndexOf("'");
                    if (degree_index != -1)//判断123'23"的类型
                    {
                        minute_string = angle.Remove(degree_index);
                        if (minute_string.Length == angle.Length - 1)
                        {
                            try
                            {

                                int_minute = Convert.ToDouble(minute_string);
                                double_angle += int_minute / 60;
                            }
                            catch (System.Exception ex1)
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            try
                            {
                                int_minute = Convert.ToInt32(minute_string);
                                double_angle += int_minute / 60;
                                angle = angle.Remove(0, degree_index + 1);
                                degree_index = angle.IndexOf('\"');
                                if (degree_index != -1) //判断后面是否有"出现
                                {
                                    second_string = angle.Remove(degree_index);
                                    try
                                    {
                                        double_second = Convert.ToDouble(second_string);
                                        double_angle += double_second / 3600;
                                        angle = angle.Remove(0, degree_index + 1);
                                        if (angle.Length != 0)
                                            return -1;
                                    }
                                    catch (System.Exception ex2)
                                    {
                                        return -1;
                                    }
                                }
                                else
                                {
                                    if (angle.Length != 0)
                                        return -1;
                                }

                            }
                            catch (System.Exception ex1)
                            {
                                return -1;
                            }
                        }
                    }
                    else//判断123"的类型
                    {
                        degree_index = angle.IndexOf('\"');
                        if (degree_index != -1)
                        {
                            second_string = angle.Remove(degree_index);
                            try
                            {
                                double_second = Convert.ToDouble(second_string);
                                double_angle += double_second / 3600;
                            }
                            catch (System.Exception ex1)
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return -1;
                        }
                    }



                }
            }
            // Every form, plain numbers included, must end strictly between 0 and 180 degrees; 0,
            // 180 and negative angles give -1 the same way unreadable text does.
            if (double_angle <= 0 || double_angle >= 180)
                return -1;
            return double_angle;


        }
        /// <summary>
        /// 处理角度输入,以输入形式如123°23'23"的角度转化值一个double类型表示角度数值
        /// </summary>
        /// <param name="angle">角度字符串形式</param>
        /// <returns>角度的双精度数值型,-1表示出错</returns>
        public static double StringToAngle2(string angle)
        {
            // Reads the same forms as StringToAngle with the same steps, but reports failure as
            // ERROR (-2) and returns radians. There is no 0 to 180 check, so any parsed value is
            // converted.
            double double_angle = 0;
            double int_degree = 0;
            string int_degree_string;
            double int_minute = 0;
            string minute_string;
            double double_second = 0;
            string second_string;

            try
            {
                double_angle = Convert.ToDouble(angle);
            }
            catch (System.Exception ex)
            {
                int degree_index = angle.IndexOf(Properties.Resources.str_Utilities_DegreeSymbol);
                if (degree_index != -1)
                {
                    int_degree_string = angle.Remove(degree_index);
                    if (int_degree_string.Length == angle.Length - 1)
                    {//角度形式为123°

                        try
                        {
                            int_degree = Convert.ToDouble(int_degree_string);
                            double_angle += int_degree;
                        }
                        catch (System.Exception ex1)
                        {
                            return ERROR;
                        }

                    }
                    else
                    {
                        try
                        {
                            int_degree = Convert.ToInt32(int_degree_string);
                            double_angle += int_degree;
                            angle = angle.Remove(0, degree_index + 1);
                            degree_index = angle.IndexOf("\'");
                            if (degree_index != -1)
                            {
                                minute_string = angle.Remove(degree_index);
                                try
                                {
                                    int_minute = Convert.ToInt32(minute_string);
                                    double_angle += int_minute / 60;
                                    angle = angle.Remove(0, degree_index + 1);
                                    degree_index = angle.IndexOf('\"');
                                    if (degree_index != -1)
                                    {
                                        second_string = angle.Remove(degree_index);
                                        try
                                        {
                                            double_second = Convert.ToDouble(second_string);
                                            double_angle += double_second / 3600;
                                            angle = angle.Remove(0, degree_index + 1);
                                            if (angle.Length != 0)
                                                return ERROR;
                                        }
                                        catch (System.Exception ex2)
                                        {
                                            return ERROR;
                                        }
                                    }
                                    else
                                    {
                                        if (angle.Length != 0)
                                            return ERROR;
                                    }
                                }
                                catch (System.Exception ex1)
                                {
                                    return ERROR;
                                }
                            }
                            else
                            {
                                degree_index = angle.IndexOf("\"");
                                if (degree_index == -1)
                                {
                                    if (angle.Length != 0)
                                        return ERROR;

                                }
                                else
                                {
                                    return ERROR; //如果没有'就不能出现"号
                                }
                            }

                        }
                        catch (System.Exception ex1)
                        {
                            return ERROR;
                        }
                    }

                }
                else
                {
                    int_degree = 0;
                    degree_index = angle.IndexOf("'");
                    if (degree_index != -1)//判断123'23"的类型
                    {
                        minute_string = angle.Remove(degree_index);
                        if (minute_string.Length == angle.Length - 1)
                        {
                            try
                            {

                                int_minute = Convert.ToDouble(minute_string);
                                double_angle += int_minute / 60;
                            }
                            catch (System.Exception ex1)
                            {
                                return ERROR;
                            }
                        }
                        else
                        {
                            try
                            {
                                int_minute = Convert.ToInt32(minute_string);
                                double_angle += int_minute / 60;
                                angle = angle.Remove(0, degree_index + 1);
                                degree_index = angle.IndexOf('\"');
                                if (degree_index != -1) //判断后面是否有"出现
                                {
                                    second_string = angle.Remove(degree_index);
                                    try
                                    {
                                        double_second = Convert.ToDouble(second_string);
                                        double_angle += double_second / 3600;
                                        angle = angle.Remove(0, degree_index + 1);
                                        if (angle.Length != 0)
                                            return ERROR;
                                    }
                                    catch (System.Exception ex2)
                                    {
                                        return ERROR;
                                    }
                                }
                                else
                                {
                                    if (angle.Length != 0)
                                        return ERROR;
                                }

                            }
                            catch (System.Exception ex1)
                            {
                                return ERROR;
                            }
                        }
                    }
                    else//判断123"的类型
                    {
                        degree_index = angle.IndexOf('\"');
                        if (degree_index != -1)
                        {
                            second_string = angle.Remove(degree_index);
                            try
                            {
                                double_second = Convert.ToDouble(second_string);
                                double_angle += double_second / 3600;
                            }
                            catch (System.Exception ex1)
                            {
                                return ERROR;
                            }
                        }
                        else
                        {
                            return ERROR;
                        }
                    }



                }
            }

            // Degrees to radians with the class's PI constant: 90 becomes about 1.5708.
            double_angle = double_angle * Utilities.PI / 180;
            return double_angle;


        }
        /// <summary>
        /// 转换单位为米
        /// </summary>
        /// <param name="station_settings">路线的桩号设置</param>
        /// <param name="value">转换的双精度值</param>
        /// <returns>返回转换的米制的单位</returns>
        public static double TransformUnitToMeter(IAeccSettingsStation station_settings, double value)
        {
            // Multiplies by the meter factor of the station unit: 100 feet give 30.48 and 2
            // kilometers give 2000. A unit outside the listed cases leaves the result at 0.
            double meter_value = 0;
            switch (station_settings.Unit.Value)
            {
                case AeccCoordinateUnitType.aecc13CoordUnitFeet:
                    meter_value = value * 0.3048;
                    break;
                case AeccCoordinateUnitType.aecc13CoordUnitInch:
                    meter_value = value * 0.0254;
                    break;
                case AeccCoordinateUnitType.aecc13CoordUnitKilometer:
                    meter_value = value * 1000;
                    break;
                case AeccCoordinateUnitType.aecc13CoordUnitMeter:
                    meter_value = value;
                    break;
                case AeccCoordinateUnitType.aecc13CoordUnitMile:
                    meter_value = value * 1609.31;
                    break;
                case AeccCoordinateUnitType.aecc13CoordUnitYard:
                    meter_value = value * 0.9144;
                    break;
                default:
                    break;
            }

            return meter_value;
        }

        /// <summary>
        /// 共有函数,判断桩号是否合法
        /// 如果不合法则隐式给出桩号的合法数值和当前路线的起始桩号
        /// </summary>
        /// <param name="StartStation">起始桩号双精度值</param>
        /// <param name="EndStation">终止桩号双精度值</param>
        /// <param name="current_alignment">当前路线</param>
        /// <param name="start_station_textbox">起始桩号文本框</param>
        /// <param name="end_station_textbox">终止桩号文本框</param>
        /// <returns></returns>
        public static bool VerifyStartAndEndStaions(ref double StartStation, ref double EndStation, AeccAlignment current_alignment, ref TextBox start_station_textbox, ref TextBox end_station_textbox)
        {

            // A start that is not below the end, equal stations included, shows a message and
            // resets both ref values to the alignment's own start and end. Both text boxes are
            // rewritten with the alignment's station strings, equations included, and false is
            // returned. Valid input returns true and changes nothing.
            if (StartStation >= EndStation)
            {
                C13NApplication.MessageBox(Properties.Resources.ErrorInvalidStations);
                StartStation = current_alignment.StartingStation;
                EndStation = current_alignment.EndingStation;
                start_station_textbox.Text = current_alignment.GetStationStringWithEquations(StartStation);
                end_station_textbox.Text = current_alignment.GetStationStringWithEquations(EndStation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 共有函数,处理路线选择,如果当前路线为空则选择路线列表的第一个路线
        /// </summary>
        /// <param name="alignment_array">存储所有路线的相关路线对象的数组</param>
        /// <param name="current_alignment">当前路线</param>
        /// <param name="combobox">显示路线名字的窗体控件</param>
        public static void SetDefaultAlignment(ArrayList alignment_array, ref AeccAlignment current_alignment, ref ComboBox combobox)
        {
            //如果当前路线为空则选择路线列表的第一个路线
            if (combobox.Items.Count > 0)
            {
                // Turning on sorting reorders the combo box items, so index 0 is the first name
                // alphabetically. The alignment whose display name matches it becomes current,
                // even if one was already set, and its name is shown. With no match, or an empty
                // box, current_alignment keeps its value.
                combobox.Sorted = true;
                string cur_alignment_name = (string)combobox.Items[0];
                for (int i = 0; i < alignment_array.Count; i++)
                {
                    if (cur_alignment_name == ((AeccAlignment)alignment_array[i]).DisplayName)
                    {
                        current_alignment = ((AeccAlignment)alignment_array[i]);
                        combobox.Text = current_alignment.DisplayName;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 共有函数,检验HTML文件名字是否合法,缺几补几
        /// </summary>
        /// <param name="strSaveFileName">文件名路径形式</param>
        /// <returns>返回检验后路线路径形式字符串</returns>
        public static string CheckForHTMLFileName(string strSaveFileName)
        {
            // Works on a lowercased copy. Forward slashes become backslashes, ".html" is appended
            // when the last ".html" isn't at the end, and a name without ':' is cut to its last
            // path segment and moved into the user's Documents folder. "reports/a" becomes
            // "reports\a", then "reports\a.html", then the Documents path plus "\a.html". If no
            // step applied, the original string returns with its case unchanged.
            string text = strSaveFileName.ToLower();
            bool changed = false;
            if (text.IndexOf("/") != -1)
            {
                text = text.Replace("/", "\\");
                changed = true;
            }
            if (text.LastIndexOf(".html") != text.Length - ".html".Length)
            {
                text = text + ".html";
                changed = true;
            }
            if (text.IndexOf(":") == -1)
            {
                string env_modelview_directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                int index = 0;
                index = text.LastIndexOf("\\");
                if (index != -1)
                    text = text.Remove(0, index + 1);
                text = env_modelview_directory + "\\" + text;
                changed = true;
            }
            if (changed)
                return text;
            return strSaveFileName;
        }

        /// <summary>
        /// 共有函数,判断字符串是否是数字形式
        /// </summary>
        /// <param name="value">被判断的字符串</param>
        /// <returns>是数字返回真</returns>
        public static bool IsNumeric(string value)
        {
            // Both digit runs and the point are optional, so besides "12", "-3.5" and ".5" the
            // pattern also accepts "", "+", "." and "5."; exponents, thousands separators and
            // spaces are rejected.
            return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
        }

        /// <summary>
        /// 共有函数,检查几个重要的对象是否已初始化
        /// </summary>
        /// <returns>成功则返回真</returns>
        public static bool Initialize()
        {
            // True only when the COM AutoCAD application, the editor, the Civil application and
            // the Civil document are all non-null.
            if (C13NApplication.AcadXApplication != null
                && C13NApplication.ActiveAcadEditor != null
                && C13NApplication.AeccXApplication != null
                && C13NApplication.AeccXDocument != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 共有函数,获得本地程序资料路径
        /// </summary>
        /// <returns>成功返回路径字符串,否则返回空字符串</returns>
        public static string LocalApplicationDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// 共有函数,获得windows文件路径
        /// </summary>
        /// <returns>成功返回windows文件路径字符串,否则返回空字符串</returns>
        public static string WindowsPath()
        {
            // Takes the system folder path and cuts it at its last backslash, so a path ending in
            // "\system32" yields its parent folder.
            string strTemp = Environment.GetFolderPath(Environment.SpecialFolder.System);
            strTemp = strTemp.Remove(strTemp.LastIndexOf("\\"));
            return strTemp;
        }

        #region Format Tools
        /// <summary>
        /// 共有函数,格式化路线K格式2988.65
        /// </summary>
        /// <param name="a">被格式化的浮点数</param>
        /// <returns>格式化后的浮点数的字符串形式</returns>
        public static string km(double a)
        {
            // Formats meters as a kilometer station: z is the whole kilometers (VB Int rounds
            // down) and x the remaining meters, rounded to three decimals and padded to three
            // integer digits. 2988.65 gives z = 2, x = 988.65 and "K2+988.650"; 45.2 gives
            // "K0+045.200".
            double z, x;
            string ff;

            z = Microsoft.VisualBasic.Conversion.Int((a / 1000));
            x = Math.Round(((a - (z) * 1000)), 3);

            ff = x.ToString("#000.000");

            return "K" + z.ToString() + "+" + ff;
        }
        /// <summary>
        /// 共有函数,格式化浮点数,保留小数点后两位
        /// </summary>
        /// <param name="a">被格式化的浮点数</param>
        /// <returns>格式化后的浮点数的字符串形式</returns>
        public static string fdouble(double a)
        {
            // Always two decimals and at least one integer digit: 3 prints as "3.00" and 0.456 as
            // "0.46".
            return a.ToString("#0.00");
         
        }
        #endregion

        /// <summary>
        /// Report path inside the folder named by the TEMP environment variable; the file name is
        /// fixed, so each call returns the same path.
        /// </summary>
        public static string SetPathForCivilReport()
        {
            string temp = Microsoft.VisualBasic.Interaction.Environ("temp");

            string path = temp + @"\civilreport.html";

            return path;
        }

        /// <summary>
        /// Parses station text with StationString2Double alone; no alignment or station equation is
        /// involved.
        /// </summary>
        public static double GetRawStation(string station_string)
        {
            return StationString2Double(station_string);
        }

        /// <summary>
        /// 公用函数,桩号恢复标准函数,因为桩号有时候需要的是英里＋36.3英尺形式
        /// </summary>
        /// <param name="align">路线</param>
        /// <param name="station">桩号</param>
        /// <returns>恢复标准后的桩号标准字符串</returns>
        public static string StationEquationCalculation(AeccAlignment align, double station)
        {
            // Keeps the last equation, in the collection's order, whose raw back station lies
            // below the given station; if the equations are stored in increasing order, this is
            // the one governing the station. disStation is measured from that equation's ahead
            // station, added for an increasing equation and subtracted otherwise.
            AeccStationEquations equations = align.StationEquations;

            AeccStationEquation stationEquation= null;
            foreach (AeccStationEquation equation in equations)
            {
                if (equation.RawStationBack < station)
                {
                    stationEquation = equation;
                }
            }

            double temp;
            double disStation;

            if (stationEquation != null)
            {
                // Example: an Ahead equation with raw back station 1000 and ahead station 1500
                // maps raw station 1200 to 1500 + 200 = 1700.
                temp = station - stationEquation.RawStationBack;

                if (stationEquation.Type == AeccStationEquationType.aecc13EquationTypeAhead)
                {
                    disStation = stationEquation.StationAhead + temp;
                }
                else
                {
                    disStation = stationEquation.StationAhead - temp;
                }
            }
            else
            {
                disStation = station;
            }

            // The "K" prefix is put in front of the string that the alignment formats. The alignment
            // applies its station equations to the raw station itself (giving disStation above), so
            // the raw station is passed, not disStation.
            return "K" + align.GetStationStringWithEquations(station);
        }


        /// <summary>
        /// 公共函数,以字符串形式输出n个空格
        /// </summary>
        /// <param name="nSpaceCount">空格的数目</param>
        /// <returns>连接n个<td> &nbsp </td>字符串</returns>
        public static string MakeSpaceString(int nSpaceCount)
        {
            //'建立输出空格字符串
            string MakeSpaceString = "";
            // Builds one HTML table cell holding a non-breaking space per count; zero or a
            // negative count returns an empty string.
            for (int i = 0; i < nSpaceCount; i++)
            {
                MakeSpaceString = MakeSpaceString + "<td>" + " " + "&nbsp" + " " + "</td>";
            }
            return MakeSpaceString;
        }

        /// <summary>
        /// 公共函数,将弧度制角度转换为角度制DMS
        /// </summary>
        /// <param name="a">角度数值</param>
        /// <returns>DMS格式角度字符串</returns>
        public static string dfm(double a)
        {
            // Converts radians to degrees, minutes and seconds for the str_Utilities_DMSReplace
            // format. Half of 0.01 second (0.5 / 360000 degree) is added away from zero, so
            // truncating seconds to two decimals acts as rounding. No sign is printed, because all
            // three parts come from the absolute value. For 0.5 radian, 28.6479 degrees splits
            // into 28, 38 and 52.40.
            double d, m, s;

            a = a * 180 / 3.141592653589793;
            if (a > 0)
            {
                a = a + (0.5 / 360000);
            }
            else
            {
                a = a - (0.5 / 360000);
            }
            d = Microsoft.VisualBasic.Conversion.Int(Math.Abs(a));
            m = Microsoft.VisualBasic.Conversion.Int((Math.Abs(a) - (d)) * 60);
            s = Microsoft.VisualBasic.Conversion.Int((Math.Abs(((Math.Abs(a) - (d)) * 60 - (m)) * 60)) * 100) / 100;

            return string.Format(BelriRio.Properties.Resources.str_Utilities_DMSReplace, d, m, s);

        }
        /// <summary>
        /// 公共函数,将弧度制角度转换为角度制D:M:S
        /// </summary>
        /// <param name="a">角度数值</param>
        /// <returns>DMS格式角度字符串</returns>
        public static string dfm1(double a)
        {
            // Same conversion and rounding as dfm, written with the str_Utilities_DMS format
            // instead.
            double d, m, s;

            a = a * 180 / 3.141592653589793;
            if (a > 0)
            {
                a = a + (0.5 / 360000);
            }
            else
            {
                a = a - (0.5 / 360000);
            }
            d = Microsoft.VisualBasic.Conversion.Int(Math.Abs(a));
            m = Microsoft.VisualBasic.Conversion.Int((Math.Abs(a) - (d)) * 60);
            s = Microsoft.VisualBasic.Conversion.Int((Math.Abs(((Math.Abs(a) - (d)) * 60 - (m)) * 60)) * 100) / 100;

            return string.Format(BelriRio.Properties.Resources.str_Utilities_DMS, d, m, s);
        }

        /// <summary>
        /// 公共函数,获得路线单位
        /// </summary>
        /// <returns>返回路线单位的字符串</returns>
        public static string GetUnitStr()
        {
            string strGetUnitStr;

            // Reads the distance unit from the drawing's ambient settings and names it "Feet" or
            // "Meters"; every other unit gives an empty string.
            IAeccSettingsAmbient ambientSettings = ((IAeccSettingsDrawing)C13NApplication.AeccXDocument.Settings.DrawingSettings).AmbientSettings;
            AeccCoordinateUnitType unitDis = ambientSettings.DistanceSettings.Unit.Value;
            string strUnit = "";

            if (unitDis == AeccCoordinateUnitType.aecc13CoordUnitFeet)
                strUnit = "Feet";
            else if (unitDis == AeccCoordinateUnitType.aecc13CoordUnitMeter)
                strUnit = "Meters";

            strGetUnitStr = strUnit;

            return strGetUnitStr;
        }

        /// <summary>
        /// 公共函数,将浮点型坡度按照当前的坡度格式显示
        /// </summary>
        /// <param name="dGrade">浮点型坡度</param>
        /// <param name="grdFormat">格式化的格式</param>
        /// <param name="grdPrec">精度</param>
        /// <param name="grdRounding">舍入方式</param>
        /// <param name="grdSign">符号位置方式</param>
        /// <returns>返回一个字符串按照特定参数格式化坡度</returns>
        public static string FormatGradeA(double dGrade, AeccGradeSlopeFormatType grdFormat, int grdPrec, AeccRoundingType grdRounding, AeccSignType grdSign)
        {
            // Picks the sign text from the raw grade, then formats its magnitude. Decimal and
            // Percent show the rounded value, Percent after multiplying by 100; the two ratio
            // formats show the rounded reciprocal, or the horizontal resource text for a zero
            // grade. For -0.025 with Percent, precision 2 and the Minus style, the sign is "-" and
            // 2.5 rounds to "2.50", parsing back to 2.5 for "-2.5%".
            string strFormat = "";
            string sign = "";
            string end_space = "";

            switch (grdSign)
            {
                case AeccSignType.aecc13SgTPlus:
                    if (dGrade < 0)
                        sign = "-";
                    else
                        sign = "+";
                    break;
                case AeccSignType.aecc13SgTParentheses:
                    if (dGrade < 0)
                    {
                        sign = "(";
                        end_space = ")";
                    }
                    break;
                case AeccSignType.aecc13SgTMinus:
                    if (dGrade < 0)
                        sign = "-";
                    break;
            }

            dGrade = Math.Abs(dGrade);
            string strGrd = "";


            switch (grdFormat)
            {
                case AeccGradeSlopeFormatType.aecc13GrdSlpTDecimal:    // lenth units
                    // Going through RoundVal and back to double applies the rounding style but
                    // drops trailing zeros, so the precision caps the decimals shown rather than
                    // fixing their count.
                    dGrade = Convert.ToDouble(RoundVal(dGrade, grdPrec, grdRounding));
                    strGrd = dGrade.ToString();
                    strFormat = sign + strGrd + end_space;
                    break;

                case AeccGradeSlopeFormatType.aecc13GrdSlpTPercent:    // percentage
                    dGrade *= 100;
                    dGrade = Convert.ToDouble(RoundVal(dGrade, grdPrec, grdRounding));
                    strGrd = dGrade.ToString() + "%";
                    strFormat = sign + strGrd + end_space;
                    break;

                case AeccGradeSlopeFormatType.aecc13GrdSlpTHorzToVert: // horizontal to vertical
                    if (dGrade.Equals(0))
                        strFormat = Properties.Resources.NameHorizontal;
                    else
                    {
                        // The grade is inverted before rounding: a grade of 0.025 gives 40,
                        // printed "1:40". The sign text goes after "1:" and any closing
                        // parenthesis at the end.
                        dGrade = Convert.ToDouble(RoundVal(1 / dGrade, grdPrec, grdRounding));
                        strFormat = "1:" + sign + dGrade.ToString() + end_space;
                    }

                    break;

                case AeccGradeSlopeFormatType.aecc13GrdSlpTVertToHorz: // vertical to horizontal
                    if (dGrade.Equals(0))
                        strFormat = Properties.Resources.NameHorizontal;
                    else
                    {
                        dGrade = Convert.ToDouble(RoundVal(1 / dGrade, grdPrec, grdRounding));
                        strFormat = sign + dGrade.ToString() + end_space + ":1";
                    }

                    break;
            }

            return strFormat;
        }

        /// <summary>
        /// 公共函数,获得某路线站位的标准x,y坐标
        /// </summary>
        /// <param name="oAlignment">路线</param>
        /// <param name="nStation">站位</param>
        /// <param name="nNorthing">x坐标引用</param>
        /// <param name="nEasting">y坐标引用</param>
        /// <returns>函数是否执行成功se-y否,tr-y是</returns>
        public static bool GetPointLocation(ref AeccAlignment oAlignment, double nStation, ref double nNorthing, ref double nEasting)
        {
            // Asks the alignment for the point at the station with zero offset. The ref
            // coordinates are overwritten only when the call reports
            // aecc13arvAlignmentReturnValue0; any other result, or an exception, returns false and
            // leaves nNorthing and nEasting as they were.
            bool functionReturnValue;
            try
            {
                double nElevation, nNorthing2, nEasting2;
                if (oAlignment.PointLocationEx(nStation, 0, 0, out nEasting2, out nNorthing2, out nElevation) == AeccAlignmentReturnValue.aecc13arvAlignmentReturnValue0)
                {
                    nNorthing = nNorthing2;
                    nEasting = nEasting2;
                    functionReturnValue = true;
                }
                else
                {
                    functionReturnValue = false;
                }
            }
            catch (System.Exception)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 公共函数,文件保存路径选择对话框操作无返回值
        /// </summary>
        /// <param name="g_reportFileName">保存文件字符串</param>
        /// <param name="ReportFileNameEdit">修改保存文件字符串控件</param>
        public static void FileSelectionButton_Click(ref string g_reportFileName, ref TextBox ReportFileNameEdit)
        {

            //保存文件对话框界面功能
            SaveFileDialog ofdMapName = new SaveFileDialog();

            // Opens a save dialog filtered to HTML files and seeded with the current report name.
            // Only OK writes the chosen path back to the ref string and the text box; cancelling
            // leaves both unchanged.
            ofdMapName.DefaultExt = "html";
            ofdMapName.Title = Properties.Resources.str_Utilities_SelectHtmlFile;
            ofdMapName.Filter = "HTML Files|*.HTML";
            ofdMapName.FilterIndex = 1;
            ofdMapName.FileName = g_reportFileName;         //显示上次取得的字符串

            if (ofdMapName.ShowDialog() == DialogResult.OK)
            {
                g_reportFileName = ofdMapName.FileName;    //若OK修改字符串控件
                ReportFileNameEdit.Text = g_reportFileName;       //若OK显示字符串信息
                return;
            }
        }

        /// <summary>
        /// 方法说明, write the footer of the html report.
        /// </summary>
        /// <param name="rptName">文件名</param>
        /// <returns>返回是否操作成功</returns>
        public static bool WriteReportFooter(string rptName)
        {
            // Appends the closing body and HTML tags to the report file, creating the file if it
            // doesn't exist. Returns true whenever it completes; a failure to open or write
            // surfaces as an exception from StreamWriter rather than as false.
            bool result = true;

            string s;
            StreamWriter sw = new StreamWriter(rptName, true);

            s = "</Body></HTML>";

            sw.WriteLine(s);

            sw.Close();
            sw = null;
            result = true;
            return result;

        }


        /// <summary>
        /// 公共函数,函数功能:计算两点间距离
        /// </summary>
        /// <param name="sNorth">起始点N坐标</param>
        /// <param name="sEast">起始点E坐标</param>
        /// <param name="eNorth">终止点N坐标</param>
        /// <param name="eEast">终止点E坐标</param>
        /// <returns>返回计算的距离</returns>
        public static double CalcDist(double sNorth,//起始点N坐标Double 1 
           double sEast,	//起始点E坐标Double 1 
           double eNorth,	//终止点N坐标Double 1 
           double eEast)  //终止点E坐标Double 1     
        {
            // Euclidean distance in the plane: points (N 0, E 0) and (N 3, E 4) are 5 apart. The
            // absolute values before squaring don't change the result.
            double dist;        //两点间距离输出

            dist =
                Math.Pow(Math.Pow(Math.Abs(sEast - eEast), 2) + Math.Pow(Math.Abs(sNorth - eNorth), 2), 0.5);
            return dist;
        }

        /// <summary>
        /// 公共函数,计算两点方向角弧度制
        /// </summary>
        /// <param name="sNorth">起始点N坐标</param>
        /// <param name="sEast">起始点E坐标</param>
        /// <param name="eNorth">终止点N坐标</param>
        /// <param name="eEast">终止点E坐标</param>
        /// <returns>弧度制方向角,右手坐标系,弧度制</returns>
        public static double CalcDirRad(double sNorth,//起始点N坐标Double 1 
            double sEast,	//起始点E坐标Double 1 
            double eNorth,	//终止点N坐标Double 1 
            double eEast)  //终止点E坐标Double 1     
        {
            // Returns the azimuth from start to end as a clockwise angle from north in radians,
            // from 0 up to but not including 2π. Axis directions are settled before Atan, so there
            // is no division by zero: north is 0, east π/2, south π, west 3π/2, and coinciding
            // points give 0.
            double azimuth;        //方向角输出
            double dN, dE;
            double PI = 4 * Math.Atan(1);

            dN = eNorth - sNorth;
            dE = eEast - sEast;
            if (dE == 0 & dN == 0)
            {
                azimuth = 0;
                return azimuth;
            }
            if (dN == 0)
            {
                if (dE > 0)
                {
                    azimuth = 0.5 * PI;
                }
                else
                {
                    azimuth = 1.5 * PI;
                }
                return azimuth;
            }
            if (dE == 0)
            {
                if (dN > 0)
                {
                    azimuth = 0;
                }
                else
                {
                    azimuth = PI;
                }
                return azimuth;
            }
            // The base angle is measured from the east-west axis, and each quadrant turns it into
            // an angle from north. For dN = 1 and dE = 1, atan(1) = π/4 and the last branch gives
            // π/2 − π/4 = π/4; for dN = −1 and dE = −1 the result is 3π/2 − π/4 = 5π/4.
            azimuth = Math.Atan(Math.Abs(dN / dE));
            if (dN > 0 & dE < 0)
            {
                azimuth = 1.5 * PI + azimuth;
            }
            else if (dN < 0 & dE < 0)
            {
                azimuth = 1.5 * PI - azimuth;
            }
            else if (dN < 0 & dE > 0)
            {
                azimuth = 0.5 * PI + azimuth;
            }
            else
            {
                azimuth = 0.5 * PI - azimuth;
            }
            return azimuth;
        }

        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化距离
        /// </summary>
        /// <param name="dDis">浮点型距离</param>
        /// <param name="oDistSettings">应用程序集的distance设置</param>
        /// <returns>返回格式化后的距离字符串</returns>
        public static string FormatDistSettings(double dDis, AeccSettingsDistance oDistSettings)
        {
            // Passes the distance settings' unit, precision, rounding and sign straight to
            // FormatDistanceA.
            return FormatDistanceA(
                dDis,
                oDistSettings.Unit.Value,
                (short)(oDistSettings.Precision.Value),
                oDistSettings.Rounding.Value,
                oDistSettings.Sign.Value);
        }


        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化角度
        /// </summary>
        /// <param name="dAngle">浮点型角度</param>
        /// <param name="oAngleSettings">应用程序集的角度设置</param>
        /// <returns>返回格式化后的角度字符串</returns>
        public static string FormatAngleSettings(double dAngle, AeccSettingsAngle oAngleSettings)
        {
            // Passes unit, precision, rounding and sign to FormatAngleA, but the format is always
            // the traditional degree-minute-second form, whatever the settings hold.
            return FormatAngleA(
                dAngle,
                oAngleSettings.Unit.Value,
                (short)oAngleSettings.Precision.Value,
                oAngleSettings.Rounding.Value,
                AeccFormatType.aecc13FmtTraditional,
                oAngleSettings.Sign.Value);
        }


        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化高程
        /// </summary>
        /// <param name="dDis">浮点型高程</param>
        /// <param name="oElevationSettings">应用程序集的elevation设置</param>
        /// <returns>返回格式化后的高程字符串</returns>
        public static string FormatElevationSettings(double dDis, AeccSettingsElevation oElevationSettings)
        {
            // Formats an elevation like a distance, using the elevation's own unit, precision,
            // rounding and sign settings.
            return FormatDistanceA(
                dDis,
                oElevationSettings.Unit.Value,                      //'DistUnit
                (short)(oElevationSettings.Precision.Value),	//'DistPrec
                oElevationSettings.Rounding.Value,                  //'DistRounding
                oElevationSettings.Sign.Value);                     //'DistSign
        }


        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化坐标
        /// </summary>
        /// <param name="dDis">浮点型高程</param>
        /// <param name="oCoordSettings">应用程序集的Coordinate设置</param>
        /// <returns>返回格式化后的坐标字符串</returns>
        public static string FormatCoordSettings(double dDis, AeccSettingsCoordinate oCoordSettings)
        {
            // Coordinates also go through FormatDistanceA, so they get the same drawing-unit
            // scaling and unit suffixes as distances.
            return FormatDistanceA(
                dDis,
                oCoordSettings.Unit.Value,                      //'DistUnit
                oCoordSettings.Precision.Value,             //'DistPrec
                oCoordSettings.Rounding.Value,                  //'DistRounding
                oCoordSettings.Sign.Value);                     //'DistSign
        }


        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化坡度
        /// </summary>
        /// <param name="dGrad">浮点型高程</param>
        /// <param name="oGradSettings">应用程序集的坡度设置</param>
        /// <returns>返回格式化后的坡度字符串</returns>
        public static string FormatGradSettings(double dGrad, AeccSettingsGradeSlope oGradSettings)
        {
            // Passes the grade settings' format, precision, rounding and sign to FormatGradeA.
            return FormatGradeA(
                dGrad,
                oGradSettings.Format.Value,
                oGradSettings.Precision.Value,             //'DistPrec
                oGradSettings.Rounding.Value,                  //'DistRounding
                oGradSettings.Sign.Value);                     //'DistSign
        }


        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化距离
        /// </summary>
        /// <param name="dDis">浮点型距离</param>
        /// <param name="disUnit">路线距离单位</param>
        /// <param name="disPrec">精度</param>
        /// <param name="disRounding">舍入方式</param>
        /// <param name="disSign">符号位置</param>
        /// <returns>返回格式化后的距离字符串</returns>
        public static string FormatDistanceA(double dDis, AeccCoordinateUnitType disUnit, int disPrec, AeccRoundingType disRounding, AeccSignType disSign)
        {
            // Builds sign text from the raw value, formats the magnitude in the requested unit and
            // joins them. Meters keep RoundVal's string with its fixed decimals; other units parse
            // it back to double, losing trailing zeros, and add a suffix. For 1234.5 in a meter
            // drawing shown in kilometers at precision 2, 1.2345 rounds to "1.23", giving
            // "1.23km". An unlisted unit leaves only the sign text.
            string fd = null;
            string end_space = null;
            switch (disSign)
            {
                case AeccSignType.aecc13SgTPlus:
                    if (dDis < 0)
                        fd = "-";
                    else
                        fd = "+";
                    break;
                case AeccSignType.aecc13SgTParentheses:
                    if (dDis < 0)
                    {
                        fd = "(";
                        end_space = ")";
                    }
                    break;
                case AeccSignType.aecc13SgTMinus:
                    if (dDis < 0)
                        fd = "-";
                    break;
            }

            dDis = Math.Abs(dDis);
            // When the drawing units are feet, the magnitude is scaled by 0.3048006096012 to meters
            // before the unit conversions below. The Feet, Inch, Yard and Mile cases divide by the
            // same factor.
            AeccDrawingUnitType drawing_unit = C13NApplication.AeccXDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits;
            if (drawing_unit == AeccDrawingUnitType.aecc13DwgUnitFeet)
                dDis = dDis * 0.3048006096012;

            string strDist = null;

            switch (disUnit)
            {
                case AeccCoordinateUnitType.aecc13CoordUnitMeter:   /* meters */
                    strDist = RoundVal(dDis, (int)disPrec, disRounding);
                    break;

                case AeccCoordinateUnitType.aecc13CoordUnitKilometer: /* kilometer */
                    dDis /= 1000;
                    dDis = Convert.ToDouble(RoundVal(dDis, (int)disPrec, disRounding));
                    strDist = dDis.ToString() + "km";
                    break;

                case AeccCoordinateUnitType.aecc13CoordUnitFeet:   /* decimal feet */
                    // Dividing by the same factor turns the meter value back into feet, so a feet
                    // drawing shown in feet round-trips: 10 drawing feet shows as 10'.
                    dDis /= 0.3048006096012;
                    dDis = Convert.ToDouble(RoundVal(dDis, (int)disPrec, disRounding));
                    strDist = dDis.ToString() + "'";
                    break;

                case AeccCoordinateUnitType.aecc13CoordUnitInch:  /* inch */
                    // Inches are feet times 12, yards are feet over 3, and miles are feet over
                    // 5280 (1760 × 3).
                    dDis = dDis * 12 / 0.3048006096012;
                    dDis = Convert.ToDouble(RoundVal(dDis, (int)disPrec, disRounding));
                    strDist = dDis.ToString() + "\"";
                    break;

                case AeccCoordinateUnitType.aecc13CoordUnitYard:  /* Yard */
                    dDis = dDis / 3 / 0.3048006096012;
                    dDis = Convert.ToDouble(RoundVal(dDis, (int)disPrec, disRounding));
                    strDist = dDis.ToString() + "yd";
                    break;

                case AeccCoordinateUnitType.aecc13CoordUnitMile:   /* Miles */
                    dDis = dDis / 1760 / 3 / 0.3048006096012;
                    dDis = Convert.ToDouble(RoundVal(dDis, (int)disPrec, disRounding));
                    strDist = dDis.ToString() + "miles";
                    break;
            }

            string strFormat = fd + strDist + end_space;

            return strFormat;
        }

        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化角度
        /// </summary>
        /// <param name="dRadAng">浮点型弧度角度</param>
        /// <param name="angUnit">角度单位</param>
        /// <param name="angPrec">精度</param>
        /// <param name="angRounding">舍入方式</param>
        /// <param name="angFormat">角度个数表现形式</param>
        /// <param name="angSign">符号位置</param>
        /// <returns>返回格式化后的角度字符串</returns>
        public static string FormatAngleA(double dRadAng, AeccAngleUnitType angUnit, short angPrec, AeccRoundingType angRounding, AeccFormatType angFormat, AeccSignType angSign)
        {
            // Sets the sign text from the raw angle, then formats the magnitude by unit. For
            // degrees in any format but decimal degrees, the angle is cut into whole degrees,
            // minutes, seconds and a fraction of a second by truncation, without the rounding
            // style. Decimal degrees, gradians and radians go through RoundVal.
            string fd = null;
            string end_space = null;

            switch (angSign)
            {
                case AeccSignType.aecc13SgTPlus:
                    if (dRadAng < 0)
                        fd = "-";
                    else
                        fd = "+";
                    break;
                case AeccSignType.aecc13SgTParentheses:
                    if (dRadAng < 0)
                    {
                        fd = "(";
                        end_space = ")";
                    }
                    break;
                case AeccSignType.aecc13SgTMinus:
                    if (dRadAng < 0)
                        fd = "-";
                    break;
            }

            dRadAng = Math.Abs(dRadAng);
            string strAng = null;
            double d;
            short int_degree, int_minute, int_second, sec, a;
            string strDegree = null, strMinute = null, strSecond = null, strSec = null;
            double PI = 4 * Math.Atan(1);


            switch (angUnit)
            {

                case AeccAngleUnitType.aecc13AngUnitDegree:
                    d = dRadAng * 180 / PI;
                    // Trace for 30.5125 degrees at precision 6: 30 degrees, then 0.5125 × 60 =
                    // 30.75 gives 30 minutes, then 0.75 × 60 = 45 seconds with a fraction of 0.
                    // The loop scales that fraction by 10 twice (6 − 4), so sec is 0.
                    if (angFormat != AeccFormatType.aecc13FmtDegrees)
                    {
                        int_degree = (short)d;
                        d = (d - int_degree) * 60;
                        int_minute = (short)d;
                        d = (d - int_minute) * 60;
                        int_second = (short)d;
                        d = d - int_second;

                        // The fraction of a second is multiplied by 10 once per precision step
                        // above 4, so precision 5 keeps one digit of the fraction and precision 6
                        // two; at precision 4 or less, sec is 0.
                        for (a = (short)(angPrec - 4); a > 0; a--)
                        {
                            d = d * 10;
                        }

                        sec = (short)d;

                        strDegree = int_degree.ToString();
                        strMinute = int_minute.ToString();
                        // Minutes and seconds are padded to two digits, so 5 minutes prints as
                        // "05".
                        if (strMinute.Length == 1) 
                            strMinute = "0" + strMinute;

                        strSecond = int_second.ToString();
                        if (strSecond.Length == 1) 
                            strSecond = "0" + strSecond;

                        strSec = sec.ToString();

                    }
                    else
                    {
                        d = Convert.ToDouble(RoundVal(d, angPrec, angRounding));
                    }

                    switch (angFormat)
                    {

                        case AeccFormatType.aecc13FmtDegrees:
                            strAng = d.ToString() + " (d)";
                            break;
                        case AeccFormatType.aecc13FmtDegMinSec:
                            // The packed form writes the degrees and a point, then minutes,
                            // seconds and fraction digits run together: 30, 30, 45 and 0 give
                            // "30.30450 (dms)".
                            strAng = strDegree + '.' + strMinute + strSecond + strSec + " (dms)";
                            break;
                        case AeccFormatType.aecc13FmtTraditional:
                            strAng = String.Format(Properties.Resources.str_Utilities_DMS, strDegree, strMinute, strSecond);
                            break;
                        case AeccFormatType.aecc13FmtFormal:
                            // The formal form uses character 176, the degree sign, and puts the
                            // fraction digits after a point in the seconds, giving 30° 30' 45.0"
                            // for the same angle.
                            strAng = strDegree + Microsoft.VisualBasic.Strings.Chr(176).ToString() + ' ' + strMinute + "' " +     // degree sign (f) 
                                                strSecond + '.' + strSec + '\"';
                            break;
                    }
                    break;

                case AeccAngleUnitType.aecc13AngUnitGradian:
                    // 200 gradians make a half turn, so π/2 radians give "100 (g)".
                    dRadAng = dRadAng * 200 / PI;
                    dRadAng = Convert.ToDouble(RoundVal(dRadAng, angPrec, angRounding));
                    strAng = dRadAng.ToString() + " (g)";
                    break;

                case AeccAngleUnitType.aecc13AngUnitRadian:
                    dRadAng = Convert.ToDouble(RoundVal(dRadAng, angPrec, angRounding));
                    strAng = dRadAng.ToString() + " (r)";
                    break;
            }

            string strFormat = fd + strAng + end_space;

            return strFormat;
        }

        /// <summary>
        /// Private Function, format a double number
        /// </summary>
        /// <param name="dValue">浮点型数值</param>
        /// <param name="iPrec">精度</param>
        /// <param name="eRounding">舍入方式</param>
        /// <returns>格式化后字符串</returns>
        public static string RoundVal(double value, int prec, AeccRoundingType roundType)
        {
            // Formats value with prec fixed decimals (0 to 8), then applies the rounding style.
            // Decimal keeps that string, trailing zeros included. Below and Above parse it back
            // and, when standard rounding moved the magnitude the wrong way, step one unit of the
            // last decimal; the result is then a plain ToString, losing trailing zeros. Magnitudes
            // of 10e9 (1e10) and up are written in scientific notation instead.
            string strRounding = null;
            double v;
            string s = null;

            if (Math.Abs(value) < 10e9)
            {
                v = value;

                switch (prec)
                {
                    case 0:
                        s = v.ToString("#0");
                        break;
                    case 1:
                        s = v.ToString("#0.0");
                        break;
                    case 2:
                        s = v.ToString("#0.00");
                        break;
                    case 3:
                        s = v.ToString("#0.000");
                        break;
                    case 4:
                        s = v.ToString("#0.0000");
                        break;
                    case 5:
                        s = v.ToString("#0.00000");
                        break;
                    case 6:
                        s = v.ToString("#0.000000");
                        break;
                    case 7:
                        s = v.ToString("#0.0000000");
                        break;
                    case 8:
                        s = v.ToString("#0.00000000");
                        break;
                }

                if (roundType != AeccRoundingType.aecc13RndTDecimal)
                {
                    v = Convert.ToDouble(s);
                    double point = Math.Pow(10, -1 * prec);

                    switch (roundType)
                    {
                        // Below example: 2.346 at precision 2 formats as "2.35", larger in
                        // magnitude than the input, so 0.01 comes off and gives 2.34; -2.346 gives
                        // -2.34 the same way.
                        case AeccRoundingType.aecc13RndTBelow:
                            if (Math.Abs(v) > Math.Abs(value))
                            {
                                v = Math.Abs(v) - point;
                                if (value < 0)
                                    v = -1 * v;
                            }
                            break;

                        // Above example: 2.341 formats as "2.34", smaller than the input, so 0.01
                        // is added to give 2.35. A value already at the precision, such as 2.34,
                        // is left alone by both styles.
                        case AeccRoundingType.aecc13RndTAbove:
                            if (Math.Abs(v) < Math.Abs(value))
                            {
                                v = Math.Abs(v) + point;
                                if (value < 0)
                                    v = -1 * v;
                            }
                            break;
                    }
                    s = v.ToString();
                }

                strRounding = s;
            }
            else
            {
                strRounding = value.ToString("0.00000000000000E+00");
            }

            return strRounding;
        }

        /// <summary>
        /// 公共函数,判断两数值是否相等
        /// </summary>
        /// <param name="nVal1">数值1</param>
        /// <param name="nVal2">数值2</param>
        /// <returns>返回是否相等</returns>
        public static bool IsEqual(double nVal1, double nVal2)
        {
            // Values count as equal when they differ by less than 1e-6; the tolerance is absolute,
            // whatever the size of the values.
            bool functionReturnValue;

            bool bRet = false;
            if (Math.Abs(nVal2 - nVal1) < 0.000001)
            {
                bRet = true;
            }

            functionReturnValue = bRet;

            return functionReturnValue;
        }

        /// <summary>
        /// True only when dblVal1 exceeds dblVal2 by more than 1e-6: 1.0000005 against 1 is false,
        /// and 1.00001 against 1 is true.
        /// </summary>
        public static bool fuzzyGreaterThan(double dblVal1, double dblVal2)
        {
            double TOLERANCE = 0.000001;

            if (dblVal1 - dblVal2 <= TOLERANCE)
                return false;

            return true;
        }

        /// <summary>
        /// Mirror of fuzzyGreaterThan: true only when dblVal2 exceeds dblVal1 by more than 1e-6.
        /// </summary>
        public static bool fuzzyLessThan(double dblVal1, double dblVal2)
        {
            double TOLERANCE = 0.000001;

            if (dblVal2 - dblVal1 <= TOLERANCE)
                return false;

            return true;
        }

        /// <summary>
        /// Joins IsEqual and fuzzyGreaterThan, so a value up to 1e-6 below the other still counts
        /// as greater or equal.
        /// </summary>
        public static bool fuzzyGreaterOrEqualThan(double dblVal1, double dblVal2)
        {
            return (
                    IsEqual(dblVal1, dblVal2) || fuzzyGreaterThan(dblVal1, dblVal2));
        }

        /// <summary>
        /// Counterpart for less-or-equal: values within 1e-6 count as equal, and larger gaps are
        /// decided by fuzzyLessThan.
        /// </summary>
        public static bool fuzzyLessOrEqualThan(double dblVal1, double dblVal2)
        {
            return (
                    IsEqual(dblVal1, dblVal2) || fuzzyLessThan(dblVal1, dblVal2));
        }

        /// <summary>
        /// 公共函数,按照autocad 2008 Civil设置,格式化浮点型
        /// </summary>
        /// <param name="nDouble">浮点数</param>
        /// <param name="nNumber">格式化数值</param>
        /// <returns>返回格式化后的字符串</returns>
        public static string FormatDouble(double nDouble, int nNumber)
        {
            // Builds a VB format pattern with nNumber decimals, clamped to 0 through 10: 3 gives
            // "#0.000", so 2.5 prints as "2.500", and 0 gives "#0".
            string functionReturnValue;

            string strComp; 
            int I;

            strComp = "#0";

            if (nNumber < 0)
            {
                nNumber = 0;
            }
            else if (nNumber > 10)
            {
                nNumber = 10;
            }

            for (I = 1; I <= nNumber; I++)
            {

                if (I == 1)
                {
                    strComp = strComp + ".0";
                }
                else
                {
                    strComp = strComp + "0";
                }

            }

            functionReturnValue = Microsoft.VisualBasic.Strings.Format(nDouble, strComp);

            return functionReturnValue;
        }

        /// <summary>
        /// 公共函数,数组添加数据
        /// </summary>
        /// <param name="arDouble">ArrayList数组</param>
        /// <param name="nCount">加入数据个数,初始化为0</param>
        /// <param name="nDbl">要加入的数</param>
        public static void AddDouble(ref ArrayList arDouble, ref long nCount, double nDbl)
        {
            // Appends nDbl and advances the caller's count by one, so the count tracks the list as
            // long as it starts equal to the list's length.
            nCount = nCount + 1;
            arDouble.Add(nDbl);
        }

        /// <summary>
        /// 精典函数,数组添加数据
        /// </summary>
        /// <param name="arPoint">double型一维数组数据</param>
        /// <param name="nCount">加入数据个数,初始化为0</param>
        /// <param name="nEasting">加入点的y坐标数值</param>
        /// <param name="nNorthing">加入点的x坐标数值</param>
        /// <param name="nElevation">加入点的z坐标数值</param>
        public static void AddPoint(ref double[] arPoint, ref long nCount, double nEasting, double nNorthing, double nElevation)
        {
            // Grows the array to nCount + 1 elements, keeping its old contents, and stores
            // easting, northing and elevation at the three highest indices. From a count of 0, the
            // first point fills indices 1 to 3 of a four-element array and the second fills 4 to 6
            // of seven, so index 0 is never written.
            nCount = nCount + 3;
            arPoint = (double[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray((Array)arPoint, (Array)new double[nCount + 1]);
            arPoint[(int)(nCount - 2)] = nEasting;
            arPoint[(int)(nCount - 1)] = nNorthing;
            arPoint[(int)nCount] = nElevation;
        }


        /// <summary>
        /// 公共函数,格式化浮点型为固定格式,在默认格式化方法中添加##0000.00
        /// </summary>
        /// <param name="a">浮点型数据</param>
        /// <returns>格式化后字符串</returns>
        public static string fdouble1(double a)
        {
            // At least four integer digits, two decimals and a trailing space: 12.5 prints as
            // "0012.50 ".
            return a.ToString("##0000.00 ");
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public static string ToUnicode(string Str_Renamed)
        {
            return Str_Renamed;
        }

        /// <summary>
        /// Any nonzero state that GetAsyncKeyState returns for the key counts as pressed.
        /// </summary>
        public static bool CheckKey(int lngKey)
        {
            bool blnRet = false;

            if (GetAsyncKeyState(lngKey) != 0)
            {
                blnRet = true;
            }
            else
            {
                blnRet = false;
            }


            return blnRet;

        }
        /// <summary>
        /// Returns the larger of two values, and b when they are equal.
        /// </summary>
        public static double max(double a, double b)
        {
            double t = 0;
            if (a > b)
            {
                t = a;
            }
            else
            {
                t = b;
            }
            return t;
        }
        /// <summary>
        /// Tags the table with extended data: group 1001 names the application stt and group 1000
        /// holds the alignment's ObjectID. gettable and getsset later select the table by this same
        /// pair.
        /// </summary>
        public static void setdata(AeccAlignment sroad, AcadTable stable, string stt)
        {
            short[] iGC = new short[2];
            object[] varXData = new object[2];

            iGC[0] = 1001;
            varXData[0] = stt;

            iGC[1] = 1000;
            varXData[1] = sroad.ObjectID;

            stable.SetXData(iGC, varXData);
        }

        /// <summary>
        /// Same tagging as setdata, with the profile's ObjectID as the 1000 value.
        /// </summary>
        public static void setdata1(AeccProfile sroad, AcadTable stable, string stt)
        {

            short[] iGC = new short[2];
            object[] varXData = new object[2];

            iGC[0] = 1001;
            varXData[0] = stt;

            iGC[1] = 1000;
            varXData[1] = sroad.ObjectID;

            stable.SetXData(iGC, varXData);
        }

        /// <summary>
        /// Finds a table by the XData pair setdata wrote. Any selection set named "Example" is
        /// deleted first, since a name can't be added twice. A new set then selects everything in
        /// the drawing filtered by application ss and value id, the first match is taken, and the
        /// set is deleted again.
        /// </summary>
        public static AcadTable gettable(string ss, int id)
        {
            AcadTable tt = null;
            AcadSelectionSet sSet;
            for (int i = 0; i < C13NApplication.AeccXDocument.SelectionSets.Count; i++)
            {
                AcadSelectionSet s = C13NApplication.AeccXDocument.SelectionSets.Item(i);
                if (s.Name == "Example" && !Microsoft.VisualBasic.Information.IsDBNull(s))
                {
                    sSet = C13NApplication.AeccXDocument.SelectionSets.Item("Example");
                    sSet.Delete();
                }
            }

            sSet = C13NApplication.AeccXDocument.SelectionSets.Add("Example");

            short[] iGC = new short[2];
            object[] varXData = new object[2];

            iGC[0] = 1001;
            varXData[0] = ss;

            iGC[1] = 1000;
            varXData[1] = id;

            // The two arrays filter on groups 1001 and 1000, the layout setdata and setdata1
            // write, so only entities carrying that application name and value are selected.
            sSet.Select(AcSelect.acSelectionSetAll, null, null, iGC, varXData);
            tt = (AcadTable)sSet.Item(0);
            sSet.Delete();
            return tt;
        }

        /// <summary>
        /// Asks for the insertion point, brings in the template blocks and lays out the template
        /// table of blockname there (its block exploded), the table tagged (tag, 0). Null when no
        /// point is given.
        /// </summary>
        public static AcadTable InsertTemplateTable(string blockname, string tag, string prompt)
        {
            // Cancel, or any other result that isn't OK, returns null before anything is inserted.
            PromptPointResult res = C13NApplication.ActiveAcadDocument.Editor.GetPoint(prompt);
            if (res.Status != PromptStatus.OK)
                return null;
            // InsertBlock first makes the definition available in this drawing, because the COM
            // InsertBlock below is given only a block name.
            InsertBlock(blockname);
            AcadBlockReference bref = C13NApplication.AcadXApplication.ActiveDocument.ModelSpace.InsertBlock(res.Value.ToArray(), blockname, 1, 1, 1, 0);
            // Exploding the reference leaves the table and the block's other contents as separate
            // entities in model space; the reference itself is then deleted.
            bref.Explode();
            bref.Delete();
            return gettable(tag, 0);
        }

        /// <summary>
        /// Like gettable, but returns the whole filtered selection set, named "Example1", instead
        /// of its first item. The set stays in the document's collection until the next getsset
        /// call deletes it by name.
        /// </summary>
        public static AcadSelectionSet getsset(string ss, long id)
        {
            AcadSelectionSet sSet;
            for (int i = 0; i < C13NApplication.AeccXDocument.SelectionSets.Count; i++)
            {
                sSet = C13NApplication.AeccXDocument.SelectionSets.Item(i);
                if (sSet.Name == "Example1")
                {
                    sSet.Delete();
                }
            }

            sSet = C13NApplication.AeccXDocument.SelectionSets.Add("Example1");
            short[] iGC = new short[2];
            object[] varXData = new object[2];

            iGC[0] = 1001;
            varXData[0] = ss;

            iGC[1] = 1000;
            varXData[1] = id;

            sSet.Select(AcSelect.acSelectionSetAll, null, null, iGC, varXData);
            return sSet;
        }

        /// <summary>
        /// Prompts for an alignment through PromptEntity.GetAlignment and turns the picked ObjectId
        /// into its old id pointer, the key ObjectIdToObject on the COM document takes. When the
        /// prompt doesn't return OK, alignment keeps its previous value.
        /// </summary>
        public static void GetAlignment(ref object alignment)
        {
            ObjectId objid;
            if (BelriRio.Lib.PromptEntity.GetAlignment(out objid) == PromptStatus.OK)
            {
                Int64 id = objid.OldIdPtr.ToInt64();
                alignment = C13NApplication.AeccXDocument.ObjectIdToObject(id);
            }


        }

        /// <summary>
        /// Creates the folder, with any missing parent folders, only when it is absent.
        /// </summary>
        public static void CheckDirectory(string sFolderPath)
        {
            if (!System.IO.Directory.Exists(sFolderPath))
            {
                System.IO.Directory.CreateDirectory(sFolderPath);
            }
        }

        /// <summary>
        /// Finds the program registered to open PDF documents by reading the default value of the
        /// AcroExch.Document open command, removing its quotes and cutting everything after ".exe".
        /// A missing key or value shows a message asking for the reader and starts nothing.
        /// </summary>
        public static void OpenPDFPage(string PDFFilePath, int page)
        {
            string value;
            try
            {
                value = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("AcroExch.Document\\Shell\\Open\\Command").GetValue("").ToString();
                value = value.Trim(new char[] { '"' });
                value = value.Remove(value.LastIndexOf(".exe") + ".exe".Length);
            }
            catch (System.Exception ex)
            {
                C13NApplication.MessageBox(Properties.Resources.PromptPleaseInstallAcrobatReader);
                return;
            }
            // The argument string holds the page request and the quoted file path, so a path with
            // spaces reaches the program as one argument.
            System.Diagnostics.Process.Start(value, "/A \"page=" + (page).ToString() + "\" \"" + PDFFilePath + "\"");
        }

        /// <summary>
        /// Opens the help PDF from the Countrification VBA folder under the AutoCAD program path,
        /// at page 1.
        /// </summary>
        public static void OpenPDFPage1()
        {
            Utilities.OpenPDFPage(C13NApplication.AcadXApplication.Path + "\\Countrification VBA\\" + Properties.Resources.str_Utilities_HelpFileName, 1);
        }



        #region Drawing helpers
        /// <summary>
        /// Fills MaxPoint and MinPoint with the largest and smallest X and Y over all vertices.
        /// Only indices 0 and 1 are written, so both arrays need at least two elements. Bulges are
        /// not taken into account, only vertex positions, and a polyline with no vertices leaves
        /// the arrays as they were.
        /// </summary>
        public static void Polyline_GetBoundingBox(Polyline polyline, ref double[] MaxPoint, ref double[] MinPoint)
        {
            for (int i = 0; i < polyline.NumberOfVertices; i++)
            {
                if (i == 0)
                {
                    MaxPoint[0] = polyline.GetPoint2dAt(i).X;
                    MaxPoint[1] = polyline.GetPoint2dAt(i).Y;
                    MinPoint[0] = polyline.GetPoint2dAt(i).X;
                    MinPoint[1] = polyline.GetPoint2dAt(i).Y;
                }
                else
                {
                    MaxPoint[0] = MaxPoint[0] < polyline.GetPoint2dAt(i).X ? polyline.GetPoint2dAt(i).X : MaxPoint[0];
                    MaxPoint[1] = MaxPoint[1] < polyline.GetPoint2dAt(i).Y ? polyline.GetPoint2dAt(i).Y : MaxPoint[1];
                    MinPoint[0] = MinPoint[0] > polyline.GetPoint2dAt(i).X ? polyline.GetPoint2dAt(i).X : MinPoint[0];
                    MinPoint[1] = MinPoint[1] > polyline.GetPoint2dAt(i).Y ? polyline.GetPoint2dAt(i).Y : MinPoint[1];
                }
            }
        }

        /// <summary>
        /// Turns an AutoCAD color into a number with red in the low byte and blue in the high byte.
        /// The ARGB integer is written in hex, its last six digits are read as RR, GG and BB,
        /// reordered to BBGGRR and parsed. For alpha 255, red 255, green 128 and blue 16, the hex
        /// is ffff8010, ff8010 becomes 1080ff, and the result is 1081599.
        /// </summary>
        public static long SetRGBValue(Autodesk.AutoCAD.Colors.Color color)
        {
            string strRGB = Convert.ToString(color.ColorValue.ToArgb(), 16);
            strRGB = strRGB.Substring(strRGB.Length - 6);
            string R = strRGB.Substring(0, 2);
            string G = strRGB.Substring(2, 2);
            string B = strRGB.Substring(4, 2);
            strRGB = B + G + R;
            return Convert.ToInt64(strRGB, 16);
        }

        /// <summary>
        /// Looks up a text style by name in the active drawing. A missing name makes the table
        /// indexer throw; the exception is rethrown with the same error status and a message naming
        /// the style.
        /// </summary>
        public static ObjectId TextStyleIdFromName(string strTextStyleName)
        {
            ObjectId idTextStyle = ObjectId.Null;
            Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction();
            try
            {
                TextStyleTable tst = (TextStyleTable)trans.GetObject(C13NApplication.ActiveAcadDatabase.TextStyleTableId, OpenMode.ForRead);
                idTextStyle = tst[strTextStyleName];
                trans.Commit();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                trans.Dispose();
                throw new Autodesk.AutoCAD.Runtime.Exception(e.ErrorStatus, Properties.Resources.ErrorInvalidTextStyle + " - " + strTextStyleName);
            }
            return idTextStyle;
        }
        /// <summary>
        /// Same lookup for a block definition in the block table; an unknown name is rethrown with
        /// the block name in the message.
        /// </summary>
        public static ObjectId BlockIdFromName(string strBlockName)
        {
            ObjectId idBlock = ObjectId.Null;
            Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction();
            try
            {
                BlockTable bt = (BlockTable)trans.GetObject(C13NApplication.ActiveAcadDatabase.BlockTableId, OpenMode.ForRead);
                idBlock = bt[strBlockName];
                trans.Commit();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                trans.Dispose();
                throw new Autodesk.AutoCAD.Runtime.Exception(e.ErrorStatus, Properties.Resources.ErrorInvalidBlockName + " - " + strBlockName);
            }
            return idBlock;
        }

        /// <summary>
        /// Same lookup for a dimension style. The id starts as the drawing's current dimension
        /// style, but a missing name still ends in the rethrown exception rather than that default.
        /// </summary>
        public static ObjectId DimStyleIdFromName(string strDimStyleName)
        {
            ObjectId idDimStyle = C13NApplication.ActiveAcadDatabase.Dimstyle;
            Transaction trans = C13NApplication.ActiveAcadDatabase.TransactionManager.StartTransaction();
            try
            {
                DimStyleTable dst = (DimStyleTable)trans.GetObject(C13NApplication.ActiveAcadDatabase.DimStyleTableId, OpenMode.ForRead);
                idDimStyle = dst[strDimStyleName];
                trans.Commit();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                trans.Dispose();
                throw new Autodesk.AutoCAD.Runtime.Exception(e.ErrorStatus, Properties.Resources.ErrorInvalidDimensionStyle + " - " + strDimStyleName);
            }
            return idDimStyle;
        }

        /// <summary>
        /// Copies the strings into a new collection, so adding to or removing from either
        /// collection doesn't affect the other; the string instances themselves are shared, and
        /// strings are immutable.
        /// </summary>
        public static StringCollection Clone(StringCollection stringCollection)
        {
            string[] strArray = new string[stringCollection.Count];
            stringCollection.CopyTo(strArray, 0);
            StringCollection result = new StringCollection();
            result.AddRange(strArray);
            return result;
        }
        #endregion

        /// <summary>
        /// Returns false at the first backslash, slash, colon, asterisk, less-than, greater-than or
        /// vertical bar. Any other character, including '?' and '"', is accepted, and so is an
        /// empty name.
        /// </summary>
        public static bool ValidateFileName(string filename)
        {
            for (int i = 0; i < filename.Length; i++)
            {
                switch (filename[i])
                {
                    case '\\':
                        return false;
                    case '/':
                        return false;
                    case ':':
                        return false;
                    case '*':
                        return false;
                    case '<':
                        return false;
                    case '>':
                        return false;
                    case '|':
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 共有函数,交换颜色类型
        /// </summary>
        /// <param name="acad_color">AutoCAD颜色类型</param>
        /// <returns>AutoCAD数据库颜色类型</returns>
        public static Autodesk.AutoCAD.Colors.Color AcadAcCmColorToColor(AcadAcCmColor acad_color)
        {
            // Builds a true-color value from the red, green and blue components alone, each cast
            // to byte.
            return Autodesk.AutoCAD.Colors.Color.FromRgb((byte)acad_color.Red, (byte)acad_color.Green, (byte)acad_color.Blue);
        }

        /// <summary>
        /// 共有函数,交换颜色类型
        /// </summary>
        /// <param name="acad_color">AutoCAD颜色类型</param>
        /// <returns>.Net 的Forms的颜色类型</returns>
        public static System.Drawing.Color AcadAcCmColorToSystemColor(AcadAcCmColor acad_color)
        {
            // Builds an opaque System.Drawing color from the three components; three-argument
            // FromArgb sets alpha to 255 and throws for components outside 0 to 255.
            return System.Drawing.Color.FromArgb(acad_color.Red, acad_color.Green, acad_color.Blue);
        }

        #region utility class

        /// <summary>
        /// Property grid editor that offers a two-line drop-down of the localized true and false
        /// names. The grid calls GetEditStyle to decide whether to show a drop-down button and
        /// EditValue to show the list. Choosing an item closes the drop-down through the stored
        /// editor service, and the chosen text becomes the property value.
        /// </summary>
        public class BooleanListBoxEditor : UITypeEditor
        {
            /// <summary>
            /// One list box is created per editor instance and reused for every edit.
            /// </summary>
            private ListBox listBox;
            /// <summary>
            /// Editor service of the edit in progress; EditValue sets it and a selection change
            /// clears it after closing the drop-down.
            /// </summary>
            private IWindowsFormsEditorService service;

            /// <summary>
            /// Fills the list with the two resource names between BeginUpdate and EndUpdate, and
            /// makes it exactly two rows of its font high.
            /// </summary>
            public BooleanListBoxEditor()
            {
                listBox = new ListBox();

                int iNumberOfItems = 2;
                listBox.BorderStyle = BorderStyle.None;
                listBox.Items.Clear();
                listBox.BeginUpdate();
                listBox.Items.Add(Properties.Resources.NameTrue);
                listBox.Items.Add(Properties.Resources.NameFalse);
                listBox.EndUpdate();

                listBox.Size = new System.Drawing.Size(10, listBox.Font.Height * iNumberOfItems);

                listBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
            }

            /// <summary>
            /// DropDownControl returns once the drop-down closes. The selected item, a resource
            /// string rather than a bool, is returned; with no selection or no service the original
            /// value is kept.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (service != null)
                {
                    service.DropDownControl(listBox);
                    if (listBox.SelectedItem != null)
                    {
                        return listBox.SelectedItem;
                    }
                }

                return value;
            }

            /// <summary>
            /// Read-only properties get no editor button and editable ones get a drop-down; without
            /// a context or instance, the base class decides.
            /// </summary>
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                if (context != null && context.Instance != null)
                {
                    if (context.PropertyDescriptor.IsReadOnly)
                    {
                        return UITypeEditorEditStyle.None;
                    }
                    else
                    {
                        return UITypeEditorEditStyle.DropDown;
                    }
                }
                return base.GetEditStyle(context);
            }

            /// <summary>
            /// Closing on the first selection change makes one click choose a value, and clearing
            /// service ends the link to the finished edit.
            /// </summary>
            private void OnSelectedIndexChanged(object sender, EventArgs e)
            {
                if (service != null)
                {
                    service.CloseDropDown();
                    service = null;
                }
            }
        }
        #endregion

        #endregion
    }
}
