// Stand-in: AutoCAD table and aligned dimension entities.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.DatabaseServices
{
    [Autodesk.AutoCAD.Runtime.DxfName("ACAD_TABLE")]
    public partial class Table : Entity, AcadTable
    {
        internal List<List<string>> cells = new List<List<string>>();
        internal List<double> rowHeights = new List<double>();
        internal List<double> columnWidths = new List<double>();
        internal List<int[]> merged = new List<int[]>();
        public Table() { }
        internal Table(Point3d position, int rows, int cols, double rowHeight, double colWidth)
        {
            Position = position;
            for (int r = 0; r < rows; r++) { cells.Add(Enumerable.Repeat("", cols).ToList()); rowHeights.Add(rowHeight); }
            for (int c = 0; c < cols; c++) columnWidths.Add(colWidth);
        }
        public Point3d Position { get; set; }
        public int Rows { get { return cells.Count; } }
        public int Columns { get { return columnWidths.Count; } }
        public bool HeaderSuppressed { get; set; }
        public bool TitleSuppressed { get; set; }
        public bool RegenerateTableSuppressed { get; set; }
        public string StyleName { get; set; } = "Standard";
        public double Width { get { return columnWidths.Sum(); } }
        public double Height { get { return rowHeights.Sum(); } }
        public void InsertRows(int row, double height, int rows)
        {
            for (int i = 0; i < rows; i++) { cells.Insert(row, Enumerable.Repeat("", Columns).ToList()); rowHeights.Insert(row, height); }
        }
        public void MergeCells(int minRow, int maxRow, int minCol, int maxCol) { merged.Add(new[] { minRow, maxRow, minCol, maxCol }); }
        public void UnmergeCells(int minRow, int maxRow, int minCol, int maxCol) { merged.RemoveAll(m => m[0] == minRow && m[1] == maxRow && m[2] == minCol && m[3] == maxCol); }
        /// <summary>
        /// The colour is ignored and nothing is stored, unlike AutoCAD's table, which sets the
        /// colour of the cell's content.
        /// </summary>
        public void SetCellContentColor(int row, int col, AcadAcCmColor color) { }
        public void SetColumnWidth(int col, double width) { columnWidths[col] = width; }
        public void SetRowHeight(int row, double height) { rowHeights[row] = height; }
        public void SetText(int row, int col, string text) { cells[row][col] = text ?? ""; }
        public string GetText(int row, int col) { return cells[row][col]; }
        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { Position, Position + new Vector3d(Width, -Height, 0) }; }
        /// <summary>
        /// Only Position moves; column widths, row heights and the table's direction stay as they
        /// are, whereas AutoCAD's table is also rotated and scaled by the matrix.
        /// </summary>
        public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); }
        protected override void CloneData(DBObject source)
        {
            var t = (Table)source;
            cells = t.cells.Select(r => r.ToList()).ToList(); rowHeights = t.rowHeights.ToList(); columnWidths = t.columnWidths.ToList(); merged = t.merged.ToList();
        }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f);
            Position = f.GetPoint("position"); StyleName = f.GetString("style", "Standard");
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            rowHeights = f.GetList("rowheights").Select(s => double.Parse(s, inv)).ToList();
            columnWidths = f.GetList("colwidths").Select(s => double.Parse(s, inv)).ToList();
            cells = rowHeights.Select(_ => Enumerable.Repeat("", columnWidths.Count).ToList()).ToList();
            foreach (var c in f.GetList("cells"))
            {
                var p = c.Split(new[] { ':' }, 3);
                cells[int.Parse(p[0])][int.Parse(p[1])] = p[2].Replace("\\s", ";");
            }
            merged = f.GetList("merged").Select(s => s.Split(',').Select(int.Parse).ToArray()).ToList();
            ReadXData(f);
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f);
            f.Set("position", Position); if (StyleName != "Standard") f.Set("style", StyleName);
            f.SetList("rowheights", rowHeights.Select(DwgFields.Format)); f.SetList("colwidths", columnWidths.Select(DwgFields.Format));
            var list = new List<string>();
            for (int r = 0; r < Rows; r++) for (int c = 0; c < Columns; c++) if (cells[r][c] != "") list.Add(r + ":" + c + ":" + cells[r][c].Replace(";", "\\s"));
            if (list.Count > 0) f.SetList("cells", list);
            if (merged.Count > 0) f.SetList("merged", merged.Select(m => string.Join(",", m)));
            WriteXData(f);
        }
    }

    public abstract partial class Dimension : Entity
    {
        public ObjectId DimensionStyle { get; set; }
        public Point3d TextPosition { get; set; }
        public AcDimArrowheadType Arrowhead1Type { get; set; }
        public AcDimArrowheadType Arrowhead2Type { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public string TextStyle { get; set; } = "Standard";
    }

    [Autodesk.AutoCAD.Runtime.DxfName("DIMENSION")]
    public partial class AlignedDimension : Dimension, AcadDimAligned
    {
        public Point3d XLine1Point { get; set; }
        public Point3d XLine2Point { get; set; }
        Point3d dimLine;
        public Point3d DimLinePoint { get { return dimLine; } set { dimLine = value; TextPosition = value; } }
        public double Measurement { get { return XLine1Point.DistanceTo(XLine2Point); } }
        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { XLine1Point, XLine2Point, DimLinePoint }; }
        public override void TransformBy(Matrix3d m) { XLine1Point = XLine1Point.TransformBy(m); XLine2Point = XLine2Point.TransformBy(m); DimLinePoint = DimLinePoint.TransformBy(m); }
        internal protected override void ReadFields(DwgFields f)
        {
            base.ReadFields(f); XLine1Point = f.GetPoint("xline1"); XLine2Point = f.GetPoint("xline2"); DimLinePoint = f.GetPoint("dimline"); TextHeight = f.GetDouble("textheight", 2.5);
        }
        internal protected override void WriteFields(DwgFields f)
        {
            base.WriteFields(f); f.Set("xline1", XLine1Point); f.Set("xline2", XLine2Point); f.Set("dimline", DimLinePoint); f.Set("textheight", TextHeight);
        }
    }
}
