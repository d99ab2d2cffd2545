// Stand-in for the display settings of Civil 3D surface styles: each component of a style (boundary,
// contours, triangles, ...) has a plan display with visibility, colour and linetype. A setting is
// visible, ByLayer and ByLayer until set; the settings that were set are kept in the drawing file
// (SURFACESTYLE display=component:visible:color:linetype;...). A surface's Style is the style of its
// style name.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AECC.Interop.Land;

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>How one component of a surface style shows: visibility, colour index and linetype.</summary>
    public class SurfaceDisplayStyle : AeccDisplayStyle
    {
        public bool Visible { get; set; } = true;
        public int Color { get; set; } = 256;
        public string Linetype { get; set; } = "ByLayer";
    }

    public partial class SurfaceStyle
    {
        internal readonly SortedDictionary<string, SurfaceDisplayStyle> displays = new SortedDictionary<string, SurfaceDisplayStyle>();

        /// <summary>The display of a component, made with the defaults on first use.</summary>
        internal SurfaceDisplayStyle Display(string component)
        {
            SurfaceDisplayStyle d;
            if (!displays.TryGetValue(component, out d)) displays[component] = d = new SurfaceDisplayStyle();
            return d;
        }
        void ReadDisplays(DwgFields f)
        {
            foreach (var item in f.GetList("display"))
            {
                var p = item.Split(':');
                displays[p[0]] = new SurfaceDisplayStyle { Visible = p[1] == "1", Color = int.Parse(p[2]), Linetype = p[3] };
            }
        }
        void WriteDisplays(DwgFields f)
        {
            if (displays.Count > 0) f.SetList("display", displays.Select(d => d.Key + ":" + (d.Value.Visible ? "1" : "0") + ":" + d.Value.Color + ":" + d.Value.Linetype));
        }
    }

    // ---- COM ----
    /// <summary>One component of a style, by the name its displays are kept under.</summary>
    class SurfaceComponentStyle : AeccSurfaceBoundaryStyle, AeccSurfaceContourStyle, AeccSurfaceElevationStyle, AeccSurfaceSlopeArrowStyle,
        AeccSurfaceSlopeStyle, AeccSurfaceTriangleStyle, AeccSurfaceWatershedStyle
    {
        readonly SurfaceStyle style;
        readonly string component;
        public SurfaceComponentStyle(SurfaceStyle style, string component) { this.style = style; this.component = component; }
        public AeccDisplayStyle DisplayStyle2d { get { return style.Display(component + "2d"); } }
        public AeccDisplayStyle MajorContourDisplayStyle2d { get { return style.Display("majorcontours2d"); } }
        public AeccDisplayStyle MinorContourDisplayStyle2d { get { return style.Display("minorcontours2d"); } }
    }

    public partial class SurfaceStyle
    {
        AeccSurfaceBoundaryStyle IAeccSurfaceStyle.BoundaryStyle { get { return new SurfaceComponentStyle(this, "boundary"); } }
        AeccSurfaceContourStyle IAeccSurfaceStyle.ContourStyle { get { return new SurfaceComponentStyle(this, "contours"); } }
        AeccSurfaceElevationStyle IAeccSurfaceStyle.ElevationStyle { get { return new SurfaceComponentStyle(this, "elevations"); } }
        AeccSurfaceSlopeArrowStyle IAeccSurfaceStyle.SlopeArrowStyle { get { return new SurfaceComponentStyle(this, "slopearrows"); } }
        AeccSurfaceSlopeStyle IAeccSurfaceStyle.SlopeStyle { get { return new SurfaceComponentStyle(this, "slopes"); } }
        AeccSurfaceTriangleStyle IAeccSurfaceStyle.TriangleStyle { get { return new SurfaceComponentStyle(this, "triangles"); } }
        AeccSurfaceWatershedStyle IAeccSurfaceStyle.WatershedStyle { get { return new SurfaceComponentStyle(this, "watersheds"); } }
    }

    public abstract partial class Surface
    {
        /// <summary>The drawing's style of the surface's style name (null when the drawing has none of that name).</summary>
        AeccSurfaceStyle IAeccSurface.Style { get { return Database.Objects.OfType<SurfaceStyle>().FirstOrDefault(s => s.Name == StyleName); } }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccDisplayStyle { bool Visible { get; set; } int Color { get; set; } string Linetype { get; set; } }
    public partial interface AeccDisplayStyle : IAeccDisplayStyle { }
    public partial interface IAeccSurfaceComponentStyle { AeccDisplayStyle DisplayStyle2d { get; } }
    public partial interface IAeccSurfaceBoundaryStyle : IAeccSurfaceComponentStyle { }
    public partial interface AeccSurfaceBoundaryStyle : IAeccSurfaceBoundaryStyle { }
    public partial interface IAeccSurfaceContourStyle : IAeccSurfaceComponentStyle
    {
        AeccDisplayStyle MajorContourDisplayStyle2d { get; }
        AeccDisplayStyle MinorContourDisplayStyle2d { get; }
    }
    public partial interface AeccSurfaceContourStyle : IAeccSurfaceContourStyle { }
    public partial interface IAeccSurfaceElevationStyle : IAeccSurfaceComponentStyle { }
    public partial interface AeccSurfaceElevationStyle : IAeccSurfaceElevationStyle { }
    public partial interface IAeccSurfaceSlopeArrowStyle : IAeccSurfaceComponentStyle { }
    public partial interface AeccSurfaceSlopeArrowStyle : IAeccSurfaceSlopeArrowStyle { }
    public partial interface IAeccSurfaceSlopeStyle : IAeccSurfaceComponentStyle { }
    public partial interface AeccSurfaceSlopeStyle : IAeccSurfaceSlopeStyle { }
    public partial interface IAeccSurfaceTriangleStyle : IAeccSurfaceComponentStyle { }
    public partial interface AeccSurfaceTriangleStyle : IAeccSurfaceTriangleStyle { }
    public partial interface IAeccSurfaceWatershedStyle : IAeccSurfaceComponentStyle { }
    public partial interface AeccSurfaceWatershedStyle : IAeccSurfaceWatershedStyle { }

    public partial interface IAeccSurfaceStyle
    {
        AeccSurfaceBoundaryStyle BoundaryStyle { get; }
        AeccSurfaceContourStyle ContourStyle { get; }
        AeccSurfaceElevationStyle ElevationStyle { get; }
        AeccSurfaceSlopeArrowStyle SlopeArrowStyle { get; }
        AeccSurfaceSlopeStyle SlopeStyle { get; }
        AeccSurfaceTriangleStyle TriangleStyle { get; }
        AeccSurfaceWatershedStyle WatershedStyle { get; }
    }
    public partial interface IAeccSurface { AeccSurfaceStyle Style { get; } }
}
