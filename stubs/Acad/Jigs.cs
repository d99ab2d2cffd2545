// Stand-in for AutoCAD's jigs, transients and glyphs. There is no screen: a jig samples the typed
// point and then draws once, transients are kept by the transient manager and drawn into a
// viewport that shows nothing.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public enum TransientDrawingMode { Main = 0, Highlight = 1, DirectShortTerm = 2, DirectTopmost = 3, Contrast = 4 }

    public class DrawableTraits : RXObject { }

    /// <summary>Colour, linetype scale and lineweight of what is drawn next.</summary>
    public class SubEntityTraits : RXObject
    {
        public short Color { get; set; } = 256;
        public double LineTypeScale { get; set; } = 1;
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
    }

    /// <summary>Drawing into the viewport: there is no screen, so each primitive is accepted and shows nothing.</summary>
    public class ViewportGeometry : RXObject
    {
        public bool WorldLine(Point3d startPoint, Point3d endPoint) { return true; }
        public bool Circle(Point3d center, double radius, Vector3d normal) { return true; }
        public bool Polyline(Autodesk.AutoCAD.DatabaseServices.Polyline value, int fromIndex, int segments) { return true; }
    }

    /// <summary>The viewport: one drawing unit is one pixel.</summary>
    public class Viewport : RXObject
    {
        public Point2d GetNumPixelsInUnitSquare(Point3d givenWorldpt) { return new Point2d(1, 1); }
    }

    public class WorldDraw : RXObject { public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits(); }

    public class ViewportDraw : RXObject
    {
        public ViewportGeometry Geometry { get; } = new ViewportGeometry();
        public Viewport Viewport { get; } = new Viewport();
        public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits();
    }

    /// <summary>A marker drawn in the display colour and lineweight it is given.</summary>
    public abstract class Glyph : Drawable
    {
        public EntityColor DisplayColor { get; set; }
        public LineWeight LineWeight { get; set; }
        protected abstract void Draw(ViewportDraw vd);
        public void ViewportDraw(ViewportDraw vd)
        {
            vd.SubEntityTraits.Color = DisplayColor.ColorIndex;
            vd.SubEntityTraits.LineWeight = LineWeight;
            Draw(vd);
        }
    }

    /// <summary>Keeps the transients shown; adding or updating one draws it once.</summary>
    public class TransientManager : RXObject
    {
        static readonly TransientManager current = new TransientManager();
        readonly List<Drawable> transients = new List<Drawable>();
        public static TransientManager CurrentTransientManager { get { return current; } }
        internal IList<Drawable> Transients { get { return transients; } }

        public bool AddTransient(Drawable drawable, TransientDrawingMode mode, int subDrawingMode, IntegerCollection viewportNumbers)
        {
            if (transients.Contains(drawable)) return false;
            transients.Add(drawable);
            Show(drawable);
            return true;
        }
        public bool EraseTransient(Drawable drawable, IntegerCollection viewportNumbers) { return transients.Remove(drawable); }
        public void UpdateTransient(Drawable drawable, IntegerCollection viewportNumbers) { if (transients.Contains(drawable)) Show(drawable); }

        static void Show(Drawable drawable)
        {
            var t = drawable as Autodesk.AutoCAD.EditorInput.Transient;
            if (t != null) t.Draw();
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>A graphic shown over the drawing, drawn by the transient manager.</summary>
    public abstract class Transient : Drawable
    {
        protected abstract void SubViewportDraw(ViewportDraw vd);
        protected abstract bool SubWorldDraw(WorldDraw wd);
        protected abstract int SubSetAttributes(DrawableTraits traits);
        internal void Draw()
        {
            SubSetAttributes(new DrawableTraits());
            if (!SubWorldDraw(new WorldDraw())) SubViewportDraw(new ViewportDraw());
        }
    }

    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }

    public class JigPromptPointOptions : PromptOptions
    {
        public JigPromptPointOptions() : base("") { }
        public JigPromptPointOptions(string message) : base(message) { }
    }

    /// <summary>What a jig asks for while it samples: each answer is a typed line.</summary>
    public class JigPrompts
    {
        readonly Editor editor;
        internal JigPrompts(Editor editor) { this.editor = editor; }
        internal PromptResult Last { get; private set; }
        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            var r = editor.ReadPoint(options);
            Last = r;
            return r;
        }
    }

    public abstract class Jig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);
        internal SamplerStatus Sample(JigPrompts prompts) { return Sampler(prompts); }
        internal virtual void DrawOnce() { }
    }

    public abstract class DrawJig : Jig
    {
        protected DrawJig() { }
        protected abstract bool WorldDraw(WorldDraw draw);
        protected virtual void ViewportDraw(ViewportDraw draw) { }
        internal override void DrawOnce() { if (!WorldDraw(new WorldDraw())) ViewportDraw(new ViewportDraw()); }
    }

    public partial class Editor
    {
        /// <summary>Runs a jig: it samples the typed point (or keyword), then draws once.</summary>
        public PromptResult Drag(Jig jig)
        {
            var prompts = new JigPrompts(this);
            var status = jig.Sample(prompts);
            var result = prompts.Last ?? new PromptResult(PromptStatus.Error, null);
            if (result.Status != PromptStatus.OK) return result;
            if (status == SamplerStatus.Cancel) return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
            jig.DrawOnce();
            return result;
        }

        /// <summary>A typed point, or one of the options' keywords.</summary>
        internal PromptPointResult ReadPoint(PromptOptions o)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
                if (s == "") return new PromptPointResult(PromptStatus.None, Point3d.Origin);
                Point3d p;
                if (TryParsePoint(s, out p)) return new PromptPointResult(PromptStatus.OK, p);
                var k = o.Keywords.Match(s);
                if (k != null) return new PromptPointResult(PromptStatus.Keyword, Point3d.Origin, k.GlobalName);
                HostConsole.WriteLine("Invalid point.");
            }
        }
    }
}

namespace Autodesk.AutoCAD.Internal.Reactors
{
    public class ViewChangeEventArgs : EventArgs { }
    public delegate void ViewFinalChangeEventHandler(object sender, ViewChangeEventArgs e);

    /// <summary>Tells its subscribers when the view has changed (the host's view commands).</summary>
    public class ViewFinalChangeEventManager
    {
        static readonly ViewFinalChangeEventManager instance = new ViewFinalChangeEventManager();
        public static ViewFinalChangeEventManager Instance() { return instance; }
        public event ViewFinalChangeEventHandler SendViewFinalChange;
        internal void OnViewFinalChange() { var h = SendViewFinalChange; if (h != null) h(this, new ViewChangeEventArgs()); }
    }
}
