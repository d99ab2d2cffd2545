/*
 * Draws a red highlight with a 0.50 lineweight over a Line or Polyline, as a glyph. When the
 * active database shows lineweights, the curve itself is drawn and the glyph's lineweight makes it
 * thick. When it does not, a temporary polyline copy is drawn with a constant width computed from
 * the current lineweight and the size of a pixel in the viewport, so the highlight still looks
 * wide. Only a reference to the curve is kept, and drawing is skipped once it is null or disposed.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace BelriRio.Lib
{
    public class HighlightGlyph : Glyph
    {
        private Curve curve;

        public HighlightGlyph(Curve curve)
        {
            Color color = Color.FromColor(System.Drawing.Color.Red);
            this.DisplayColor = color.EntityColor;
            this.LineWeight = LineWeight.LineWeight050;
            this.curve = curve;
        }

        private bool LineWeightDisplay
        {
            get { return C13NApplication.ActiveAcadDatabase.LineWeightDisplay;}
        }

        protected override void Draw(ViewportDraw vd)
        {
            // The glyph can outlive the entity it marks, so a disposed curve is skipped instead of
            // being read.
            if (this.curve != null && !this.curve.IsDisposed)
            {
                if (this.LineWeightDisplay)
                {
                    this.DrawCurve(vd, this.curve);
                }
                else
                {
                    this.SimulatePolyline(vd, this.curve, this.GetPixelFactor(vd));
                }
            }
        }

        private void DrawCurve(ViewportDraw vd, Curve curve)
        {
            if (curve is Autodesk.AutoCAD.DatabaseServices.Line)
            {
                this.DrawLine(vd, curve as Autodesk.AutoCAD.DatabaseServices.Line);
            }
            else
            {
                if (!(curve is Polyline))
                {
                    // On this path only Line and Polyline are accepted; any other curve type
                    // throws.
                    throw new ArgumentOutOfRangeException("Curve type " + curve.ToString());
                }

                this.DrawPolyline(vd, curve as Polyline);
            }
        }

        private void DrawLine(ViewportDraw vd, Autodesk.AutoCAD.DatabaseServices.Line curve)
        {
            vd.Geometry.WorldLine(curve.StartPoint, curve.EndPoint);
        }

        private void DrawPolyline(ViewportDraw vd, Polyline curve)
        {
            vd.Geometry.Polyline(curve, 0, 0);
        }

        private double GetPixelFactor(ViewportDraw vd)
        {
            double pixelFactor = 1d;
            Point2d screenSize = vd.Viewport.GetNumPixelsInUnitSquare(Point3d.Origin);
            if (screenSize.X > 0d)
            {
                // Pixels per drawing unit is inverted into drawing units per pixel; for example 4
                // pixels per unit gives 0.25. A zero or negative pixel count leaves the factor at
                // 1.
                pixelFactor = 1 / screenSize.X;
            }
            return pixelFactor;
        }

        private void SimulatePolyline(ViewportDraw vd, Curve curve, double pixelFactor)
        {
            using (Polyline pline = GeometryUtility.CurveToPolyline(curve))
            {
                pline.ConstantWidth = this.GetConstWidthForPline(vd.SubEntityTraits.LineWeight, pixelFactor);
                vd.Geometry.Polyline(pline, 0, 0);
            }
        }

        private double GetConstWidthForPline(LineWeight lineWeight, double pixelFactor)
        {
            double width = 1d;
            if (!GeometryUtility.FuzzyZero(pixelFactor) && lineWeight > 0)
            {
                // Lineweight values are hundredths of a millimetre, so LineWeight050 is 50; with a
                // pixel factor of 0.25 the width is 50 * 0.25 / 15, about 0.83 units. ByLayer and
                // other negative settings, or a zero factor, keep the width at 1.
                width = ((int)lineWeight) * pixelFactor / 15d;
            }
            return width;
        }
    }
}
