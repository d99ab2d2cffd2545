// Stand-in for AutoCAD's COM type library (Autodesk.AutoCAD.Interop[.Common]): the interfaces that
// the plug-in calls. The drawing objects of the stand-in implement them (see *Com.cs), so a COM
// object and its .NET object are one object, as in AutoCAD.
using System;
using System.Collections;

namespace Autodesk.AutoCAD.Interop.Common
{
    public enum AcColor { acByBlock = 0, acRed = 1, acYellow = 2, acGreen = 3, acCyan = 4, acBlue = 5, acMagenta = 6, acWhite = 7, acByLayer = 256 }
    public enum ACAD_COLOR { acByBlock = 0, acRed = 1, acYellow = 2, acGreen = 3, acCyan = 4, acBlue = 5, acMagenta = 6, acWhite = 7, acByLayer = 256 }
    public enum ACAD_LWEIGHT
    {
        acLnWtByLwDefault = -3, acLnWtByBlock = -2, acLnWtByLayer = -1, acLnWt000 = 0, acLnWt005 = 5, acLnWt009 = 9, acLnWt013 = 13, acLnWt015 = 15,
        acLnWt018 = 18, acLnWt020 = 20, acLnWt025 = 25, acLnWt030 = 30, acLnWt035 = 35, acLnWt040 = 40, acLnWt050 = 50, acLnWt053 = 53, acLnWt060 = 60,
        acLnWt070 = 70, acLnWt080 = 80, acLnWt090 = 90, acLnWt100 = 100, acLnWt106 = 106, acLnWt120 = 120, acLnWt140 = 140, acLnWt158 = 158, acLnWt200 = 200, acLnWt211 = 211
    }
    public enum AcAlignment
    {
        acAlignmentLeft = 0, acAlignmentCenter = 1, acAlignmentRight = 2, acAlignmentAligned = 3, acAlignmentMiddle = 4, acAlignmentFit = 5,
        acAlignmentTopLeft = 6, acAlignmentTopCenter = 7, acAlignmentTopRight = 8, acAlignmentMiddleLeft = 9, acAlignmentMiddleCenter = 10,
        acAlignmentMiddleRight = 11, acAlignmentBottomLeft = 12, acAlignmentBottomCenter = 13, acAlignmentBottomRight = 14
    }
    public enum AcDimArrowheadType { acArrowDefault = 0, acArrowClosedBlank = 1, acArrowClosed = 2, acArrowDot = 3, acArrowArchTick = 4, acArrowOblique = 5 }
    public enum AcExtendOption { acExtendNone = 0, acExtendThisEntity = 1, acExtendOtherEntity = 2, acExtendBoth = 3 }
    public enum AcRegenType { acActiveViewport = 0, acAllViewports = 1 }
    public enum AcSaveAsType { ac2000_dwg = 12, ac2004_dwg = 24, ac2007_dwg = 36, ac2010_dwg = 48, acNative = 48 }
    public enum AcSelect { acSelectionSetWindow = 0, acSelectionSetCrossing = 1, acSelectionSetPrevious = 3, acSelectionSetLast = 4, acSelectionSetAll = 5 }

    public partial interface IAcadObject
    {
        long ObjectID { get; }
        string Handle { get; }
        string ObjectName { get; }
        void Delete();
        void Erase();
        void GetXData(string appName, out object xdataType, out object xdataValue);
        void SetXData(object xdataType, object xdataValue);
    }
    public partial interface AcadObject : IAcadObject { }

    public partial interface IAcadEntity : IAcadObject
    {
        ACAD_COLOR color { get; set; }
        string Layer { get; set; }
        string Linetype { get; set; }
        ACAD_LWEIGHT Lineweight { get; set; }
        AcadAcCmColor TrueColor { get; set; }
        bool Visible { get; set; }
        void GetBoundingBox(out object minPoint, out object maxPoint);
        object IntersectWith(object intersectObject, AcExtendOption option);
        void Rotate(object basePoint, double rotationAngle);
        void Update();
    }
    public partial interface AcadEntity : IAcadEntity { }

    public partial interface IAcadLine : IAcadEntity { object StartPoint { get; set; } object EndPoint { get; set; } double Angle { get; } }
    public partial interface AcadLine : IAcadLine { }
    public partial interface IAcadLWPolyline : IAcadEntity { bool Closed { get; set; } object Coordinates { get; set; } double Elevation { get; set; } double GetBulge(int index); }
    public partial interface AcadLWPolyline : IAcadLWPolyline { }
    public partial interface IAcadPoint : IAcadEntity { object Coordinates { get; set; } }
    public partial interface AcadPoint : IAcadPoint { }
    public partial interface IAcadText : IAcadEntity
    {
        string TextString { get; set; }
        object InsertionPoint { get; set; }
        AcAlignment Alignment { get; set; }
        object TextAlignmentPoint { get; set; }
        string StyleName { get; set; }
        double Height { get; set; }
    }
    public partial interface AcadText : IAcadText { }
    public partial interface IAcadMText : IAcadEntity { string TextString { get; set; } }
    public partial interface AcadMText : IAcadMText { }
    public partial interface IAcadBlockReference : IAcadEntity { string Name { get; } object Explode(); }
    public partial interface AcadBlockReference : IAcadBlockReference { }
    public partial interface IAcadDimension : IAcadEntity
    {
        AcDimArrowheadType Arrowhead1Type { get; set; }
        AcDimArrowheadType Arrowhead2Type { get; set; }
        double TextHeight { get; set; }
        string TextStyle { get; set; }
    }
    public partial interface IAcadDimAligned : IAcadDimension { }
    public partial interface AcadDimAligned : IAcadDimAligned { }
    public partial interface IAcadTable : IAcadEntity
    {
        bool HeaderSuppressed { get; set; }
        bool TitleSuppressed { get; set; }
        bool RegenerateTableSuppressed { get; set; }
        string StyleName { get; set; }
        double Width { get; }
        void InsertRows(int row, double height, int rows);
        void MergeCells(int minRow, int maxRow, int minCol, int maxCol);
        void UnmergeCells(int minRow, int maxRow, int minCol, int maxCol);
        void SetCellContentColor(int row, int col, AcadAcCmColor color);
        void SetColumnWidth(int col, double width);
        void SetRowHeight(int row, double height);
        void SetText(int row, int col, string text);
        string GetText(int row, int col);
    }
    public partial interface AcadTable : IAcadTable { }

    public partial interface IAcadBlock : IAcadObject, IEnumerable
    {
        string Name { get; }
        int Count { get; }
        AcadEntity Item(object index);
        AcadLine AddLine(object startPoint, object endPoint);
        AcadLWPolyline AddLightWeightPolyline(object verticesList);
        AcadPoint AddPoint(object point);
        AcadText AddText(string textString, object insertionPoint, double height);
        AcadTable AddTable(object insertionPoint, int numRows, int numColumns, double rowHeight, double colWidth);
        AcadDimAligned AddDimAligned(object extLine1Point, object extLine2Point, object textPosition);
        AcadBlockReference InsertBlock(object insertionPoint, string name, double xscale, double yscale, double zscale, double rotation, object password = null);
    }
    public partial interface AcadBlock : IAcadBlock { }
    public partial interface IAcadModelSpace : IAcadBlock { }
    public partial interface AcadModelSpace : IAcadModelSpace { }
    public partial interface IAcadBlocks : IAcadObject, IEnumerable { int Count { get; } AcadBlock Item(object index); }
    public partial interface AcadBlocks : IAcadBlocks { }

    public partial interface IAcadLayer : IAcadObject
    {
        string Name { get; }
        AcColor color { get; set; }
        bool LayerOn { get; set; }
        bool Lock { get; set; }
        bool Freeze { get; set; }
        ACAD_LWEIGHT Lineweight { get; set; }
        string Linetype { get; set; }
        AcadAcCmColor TrueColor { get; set; }
    }
    public partial interface AcadLayer : IAcadLayer { }
    public partial interface IAcadLayers : IAcadObject, IEnumerable { int Count { get; } AcadLayer Add(string name); AcadLayer Item(object index); }
    public partial interface AcadLayers : IAcadLayers { }
    public partial interface IAcadLineType : IAcadObject { string Name { get; } string Description { get; } }
    public partial interface AcadLineType : IAcadLineType { }
    public partial interface IAcadLineTypes : IAcadObject, IEnumerable { int Count { get; } AcadLineType Item(object index); AcadLineType Add(string name); void Load(string name, string fileName); }
    public partial interface AcadLineTypes : IAcadLineTypes { }
    public partial interface IAcadTextStyle : IAcadObject { string Name { get; } }
    public partial interface AcadTextStyle : IAcadTextStyle { }
    public partial interface IAcadTextStyles : IAcadObject, IEnumerable { int Count { get; } }
    public partial interface AcadTextStyles : IAcadTextStyles { }
    public partial interface IAcadDimStyle : IAcadObject { string Name { get; } }
    public partial interface AcadDimStyle : IAcadDimStyle { }
    public partial interface IAcadDimStyles : IAcadObject, IEnumerable { int Count { get; } }
    public partial interface AcadDimStyles : IAcadDimStyles { }

    public partial interface IAcadAcCmColor
    {
        AcColor ColorIndex { get; set; }
        int Red { get; }
        int Green { get; }
        int Blue { get; }
        int EntityColor { get; set; }
        void SetRGB(int red, int green, int blue);
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("9B3E1C52-4F7A-4D21-8C6E-2A5B7D9E0F13"), System.Runtime.InteropServices.CoClass(typeof(AcadAcCmColorClass))]
    public partial interface AcadAcCmColor : IAcadAcCmColor { }

    /// <summary>A colour as AutoCAD's COM colour object: an index (1-255, ByLayer 256, ByBlock 0) or true colour.</summary>
    public class AcadAcCmColorClass : AcadAcCmColor
    {
        AcColor index = AcColor.acByLayer;
        int r, g, b;
        bool rgb;
        public AcColor ColorIndex
        {
            get { return index; }
            set { index = value; rgb = false; var c = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, (short)value).ColorValue; r = c.R; g = c.G; b = c.B; }
        }
        public int Red { get { return r; } }
        public int Green { get { return g; } }
        public int Blue { get { return b; } }
        public bool IsTrueColor { get { return rgb; } }
        /// <summary>The packed form AutoCAD uses: method byte 0xC3 with an index, 0xC2 with r,g,b, 0xC0 for ByLayer.</summary>
        public int EntityColor
        {
            get
            {
                if (rgb) return unchecked((int)0xC2000000) | (r << 16) | (g << 8) | b;
                if (index == AcColor.acByLayer) return unchecked((int)0xC0000000);
                if (index == AcColor.acByBlock) return unchecked((int)0xC1000000);
                return unchecked((int)0xC3000000) | (int)index;
            }
            set
            {
                int method = (value >> 24) & 0xFF;
                if (method == 0xC2) SetRGB((value >> 16) & 0xFF, (value >> 8) & 0xFF, value & 0xFF);
                else if (method == 0xC0) ColorIndex = AcColor.acByLayer;
                else if (method == 0xC1) ColorIndex = AcColor.acByBlock;
                else ColorIndex = (AcColor)(value & 0xFF);
            }
        }
        public void SetRGB(int red, int green, int blue) { r = red; g = green; b = blue; rgb = true; index = (AcColor)256; }
        internal Autodesk.AutoCAD.Colors.Color ToColor()
        {
            if (rgb) return Autodesk.AutoCAD.Colors.Color.FromRgb((byte)r, (byte)g, (byte)b);
            if (index == AcColor.acByLayer) return Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
            if (index == AcColor.acByBlock) return Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByBlock, 0);
            return Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, (short)index);
        }
        internal static AcadAcCmColorClass From(Autodesk.AutoCAD.Colors.Color c)
        {
            var x = new AcadAcCmColorClass();
            if (c.ColorMethod == Autodesk.AutoCAD.Colors.ColorMethod.ByColor) x.SetRGB(c.Red, c.Green, c.Blue);
            else x.ColorIndex = (AcColor)c.ColorIndex;
            return x;
        }
    }

    public partial interface IAxDbDocument : Autodesk.AutoCAD.Interop.IAcadDatabase { void Open(string fileName, object password = null); string Name { get; } }
    public partial interface AxDbDocument : IAxDbDocument { }
}

namespace Autodesk.AutoCAD.Interop
{
    using Autodesk.AutoCAD.Interop.Common;

    public partial interface IAcadDatabase
    {
        AcadModelSpace ModelSpace { get; }
        AcadBlocks Blocks { get; }
        AcadLayers Layers { get; }
        AcadLineTypes Linetypes { get; }
        AcadTextStyles TextStyles { get; }
        AcadDimStyles DimStyles { get; }
        AcadObject ObjectIdToObject(long objectID);
        AcadObject HandleToObject(string handle);
    }

    public partial interface IAcadDocument : IAcadDatabase
    {
        string Name { get; }
        string Path { get; }
        string FullName { get; }
        bool Saved { get; }
        AcadSelectionSets SelectionSets { get; }
        AcadUtility Utility { get; }
        AcadLayer ActiveLayer { get; set; }
        void Regen(AcRegenType which);
        void Save();
        void SaveAs(string fullFileName, object saveAsType = null, object securityParams = null);
        void SendCommand(string command);
    }
    public partial interface AcadDocument : IAcadDocument { }

    public partial interface IAcadSelectionSet : IEnumerable
    {
        string Name { get; }
        int Count { get; }
        AcadEntity Item(object index);
        void Clear();
        void Delete();
        void Select(AcSelect mode, object point1 = null, object point2 = null, object filterType = null, object filterData = null);
    }
    public partial interface AcadSelectionSet : IAcadSelectionSet { }
    public partial interface IAcadSelectionSets : IEnumerable { int Count { get; } AcadSelectionSet Add(string name); AcadSelectionSet Item(object index); }
    public partial interface AcadSelectionSets : IAcadSelectionSets { }

    public partial interface IAcadUtility
    {
        object GetEntity(out object pickedObject, out object pickedPoint, object prompt = null);
        void Prompt(string message);
    }
    public partial interface AcadUtility : IAcadUtility { }

    public partial interface IAcadPopupMenuItem { string Label { get; } string Macro { get; } }
    public partial interface AcadPopupMenuItem : IAcadPopupMenuItem { }
    public partial interface IAcadPopupMenu : IEnumerable
    {
        string Name { get; }
        int Count { get; }
        bool OnMenuBar { get; }
        AcadPopupMenuItem Item(object index);
        AcadPopupMenuItem AddMenuItem(object index, string label, string macro);
        void InsertInMenuBar(object index);
        void RemoveFromMenuBar();
    }
    public partial interface AcadPopupMenu : IAcadPopupMenu { }
    public partial interface IAcadPopupMenus : IEnumerable { int Count { get; } AcadPopupMenu Add(string menuName); AcadPopupMenu Item(object index); }
    public partial interface AcadPopupMenus : IAcadPopupMenus { }
    public partial interface IAcadMenuGroup { string Name { get; } AcadPopupMenus Menus { get; } }
    public partial interface AcadMenuGroup : IAcadMenuGroup { }
    public partial interface IAcadMenuGroups : IEnumerable { int Count { get; } AcadMenuGroup Item(object index); }
    public partial interface AcadMenuGroups : IAcadMenuGroups { }
    public partial interface IAcadMenuBar : IEnumerable { int Count { get; } AcadPopupMenu Item(object index); }
    public partial interface AcadMenuBar : IAcadMenuBar { }

    public partial interface IAcadApplication
    {
        AcadDocument ActiveDocument { get; }
        string Path { get; }
        string Name { get; }
        AcadMenuGroups MenuGroups { get; }
        AcadMenuBar MenuBar { get; }
        object GetInterfaceObject(string progID);
    }
    public partial interface AcadApplication : IAcadApplication { }
}
