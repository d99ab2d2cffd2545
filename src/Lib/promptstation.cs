/*
 * Asks the user for a position along a Civil 3D alignment, either by typing a station value or by
 * dragging a point in the drawing, and keeps the result as raw station, derived station and
 * offset. Go runs a loop that switches between the two modes whenever the user enters the mode
 * keyword, and saves the last mode used in the settings. In point mode the editor drives this jig:
 * Sampler projects each new cursor position onto the alignment through SetBasePoint, and
 * ViewportDraw shows that projection. Typed stations go through ProcessStation, which maps derived
 * stations to raw ones via StationEquationHelper. The alignment field is only set while Go runs,
 * so the helpers depend on being called from inside it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;

using Geometry = Autodesk.AutoCAD.Geometry;
using Settings = BelriRio.Properties.Settings;
using Resources = BelriRio.Properties.Resources;
using Autodesk.AutoCAD.Colors;

namespace BelriRio.Lib
{
    /// <summary>
    /// Input mode. Go writes these numeric values to the settings, and the constructor that takes
    /// only a prompt string reads them back, so they must stay stable.
    /// </summary>
    public enum PromptStationType
    {
        InputStation = 0,
        InputPoint = 1
    }

    public class PromptStation : DrawJig
    {
        /// <summary>
        /// The leading newline starts the prompt on a fresh command-line row.
        /// </summary>
        private static readonly string defaultPromptString =
          "\n" + Resources.Str_PromptStation;
        private readonly PromptDoubleOptions stationPromptOptions;
        private readonly Geometry.Point2d worldGeometryOffset = new Geometry.Point2d(30, 30);

        //variables for jigging
        private readonly JigPromptPointOptions pointPromptOptions = new JigPromptPointOptions();
        /// <summary>
        /// Opened for read inside the transaction in Go and cleared when Go ends; Sampler,
        /// SetBasePoint and ProcessStation use it only in between.
        /// </summary>
        private Alignment alignment;
        /// <summary>
        /// True when the last typed station or cursor position resolved to a point on the
        /// alignment; it decides whether anything is drawn and whether Go returns the prompt status
        /// or None.
        /// </summary>
        private bool isOnAlignment;
        /// <summary>
        /// Cursor position from the jig. After a typed station it is set equal to basePoint, so the
        /// preview line has no length.
        /// </summary>
        private Geometry.Point3d mousePoint;
        /// <summary>
        /// Point on the alignment centerline, at offset 0, at RawStation.
        /// </summary>
        private Geometry.Point3d basePoint;

        public PromptStation(ObjectId alignmentId) : this(alignmentId, PromptStation.defaultPromptString)
        {
        }

        /// <summary>
        /// The three-argument constructor runs first with InputStation, then this body replaces the
        /// mode with the one saved by the last Go call, so this overload resumes the user's
        /// previous choice.
        /// </summary>
        public PromptStation(ObjectId alignmentId, string promptString) : this(alignmentId, PromptStationType.InputStation, promptString)
        {
            var promptType = Settings.Default.LibPromptStationType;
            PromptType = (PromptStationType)promptType;
        }

        public PromptStation(ObjectId alignmentId, PromptStationType promptType)
          : this(alignmentId, promptType, PromptStation.defaultPromptString)
        {
        }

        public PromptStation(ObjectId alignmentId, PromptStationType promptType, string promptString)
        {
            this.PromptType = promptType;

            if (alignmentId.IsNull)
            {
                throw new ArgumentNullException("The AlignmentId is Null!");
            }
            this.Alignment = alignmentId;
            this.pointPromptOptions.Message = promptString;
            // In point mode this keyword switches to typed input, and the keyword added to the
            // station prompt below switches back; Go performs the switch when either prompt
            // returns PromptStatus.Keyword.
            this.pointPromptOptions.Keywords.Add(
                Resources.str_PromptStation_Station,
                "Station",
                Resources.str_PromptStation_Station);

            this.stationPromptOptions = new PromptDoubleOptions(promptString);
            this.stationPromptOptions.Keywords.Add(
                Resources.str_PromptStation_Point,
                "Point",
                Resources.str_PromptStation_Point);
            this.stationPromptOptions.DefaultValue = 0;
        }

        public PromptStationType PromptType { get; private set; }

        /// <summary>
        /// Station as shown to the user, after the alignment's station equations are applied.
        /// </summary>
        public double DerivedStation { get; private set; }

        /// <summary>
        /// Station along the alignment geometry itself, used for the point lookups.
        /// </summary>
        public double RawStation { get; private set; }

        /// <summary>
        /// Offset of the picked point from the alignment; it is 0 after a typed station.
        /// </summary>
        public double Offset { get; private set; }

        public ObjectId Alignment { get; private set; }

        public PromptStatus Go()
        {
            using (var trans = C13NApplication.StartTransaction())
            {
                this.alignment = trans.GetObject(
                    this.Alignment,
                    OpenMode.ForRead) as Alignment;

                PromptStatus promptStatus;

                // Each pass runs the prompt for the current mode. A keyword flips the mode and
                // prompts again, a failed typed station (Error) prompts again in the same mode,
                // and any other status ends the loop.
                while (true)
                {
                    if (this.PromptType == PromptStationType.InputPoint)
                    {
                        // Drag runs the jig, calling Sampler and the draw overrides while the
                        // cursor moves.
                        var point = C13NApplication.ActiveAcadEditor.Drag(this);

                        if (point.Status == PromptStatus.Keyword)
                        {
                            this.PromptType = PromptStationType.InputStation;

                            continue;
                        }

                        promptStatus = point.Status;

                        break;
                    }

                    var result = this.PromptInputStation();

                    if (result == PromptStatus.Keyword)
                    {
                        this.PromptType = PromptStationType.InputPoint;

                        continue;
                    }

                    // Error comes from ProcessStation when the station is out of range or the
                    // duplicate-station dialog was cancelled, so the user is simply asked again.
                    if (result == PromptStatus.Error)
                    {
                        continue;
                    }

                    promptStatus = result;

                    break;
                }

                // The alignment object belongs to the transaction that is disposed at the end of
                // this block, so the field is cleared here.
                this.alignment = null;
                Settings.Default.LibPromptStationType = (uint)this.PromptType;

                // Any status, even OK, is reported as None when the last position was off the
                // alignment, so callers read the station properties only after an OK.
                return this.isOnAlignment ? promptStatus : PromptStatus.None;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "User can continue")]
        protected override SamplerStatus Sampler(JigPrompts jigPrompts)
        {
            var pointResult = jigPrompts.AcquirePoint(this.pointPromptOptions);

            // A keyword is left for Drag to report back to Go, and nothing is redrawn.
            if (pointResult.Status == PromptStatus.Keyword)
            {
                return SamplerStatus.NoChange;
            }

            if (pointResult.Status == PromptStatus.OK)
            {
                // An unchanged cursor position returns NoChange, skipping the projection and the
                // redraw.
                if (this.mousePoint == pointResult.Value)
                {
                    return SamplerStatus.NoChange;
                }

                this.mousePoint = pointResult.Value;
                this.SetBasePoint();
                return SamplerStatus.OK;
            }
            else
            {
                // Cancel or any other status ends the drag.
                return SamplerStatus.Cancel;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "User can continue")]
        protected override void ViewportDraw(ViewportDraw draw)
        {
            // Nothing is drawn while the cursor cannot be projected onto the alignment.
            if (!this.isOnAlignment)
            {
                return;
            }

            var pixelSizeAtPoint = draw.Viewport.GetNumPixelsInUnitSquare(this.basePoint);
            var pixelSizeVector = new Geometry.Vector2d(pixelSizeAtPoint.X, pixelSizeAtPoint.Y);

            // The traits are saved here and restored after drawing, so the red color and the scale
            // do not carry over to other graphics.
            var old_color = draw.SubEntityTraits.Color;
            var old_lineTypeScale = draw.SubEntityTraits.LineTypeScale;

            double scale = 1;

            // Converts a fixed screen size into drawing units. With 4 pixels per unit, scale = 1 /
            // 4 * 20 = 5 units (20 pixels), and the circle radius of 1.25 units stays 5 pixels at
            // any zoom. A zero pixel size keeps scale at 1 to avoid dividing by zero.
            if (pixelSizeVector.X > 0)
            {
                scale = 1.0 / pixelSizeVector.X * 20.0;
            }

            draw.SubEntityTraits.LineTypeScale = scale;
            draw.SubEntityTraits.Color = Autodesk.AutoCAD.Colors.Color.FromColor(System.Drawing.Color.Red).ColorIndex;

            // The line runs from the projected centerline point to the cursor and shows the
            // offset; the circle marks the station.
            draw.Geometry.WorldLine(this.basePoint, this.mousePoint);
            draw.Geometry.Circle(this.basePoint, scale * 0.25, Geometry.Vector3d.ZAxis);
            
            draw.SubEntityTraits.Color = old_color;
            draw.SubEntityTraits.LineTypeScale = old_lineTypeScale;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "User can continue")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "WorldDraw cannot be null.")]
        protected override bool WorldDraw(WorldDraw worldDraw)
        {
            // Returning false leaves the drawing to ViewportDraw, whose marker size depends on
            // each viewport's zoom.
            return false;
        }

        private bool ProcessStation(double inputStation)
        {
            try
            {
                // The typed value is a derived station. Converting it to raw can open a dialog
                // when that station occurs more than once, and throws when it is out of range or
                // the dialog is cancelled.
                this.RawStation = StationEquationHelper.GetRawStationFromDerived(
                    this.alignment,
                    inputStation);

                // The derived station is recomputed from the raw one instead of copying the input,
                // so it is the value the alignment actually yields for that raw station.
                this.DerivedStation = StationEquationHelper.GetDerivedStationFromRaw(
                    this.alignment,
                    this.RawStation);

                this.isOnAlignment = true;
                this.Offset = 0.0;

                double x = 0.0;
                double y = 0.0;
                this.alignment.PointLocation(this.RawStation, 0.0, ref x, ref y);

                this.basePoint = new Geometry.Point3d(x, y, 0.0);

                // With the mouse point equal to the base point, the preview line has zero length.
                this.mousePoint = this.basePoint;
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                C13NApplication.ActiveAcadEditor.WriteMessage(
                    "\n" + Resources.Str_PromptStation_OutOfRange);
            }
            catch (InvalidOperationException)
            {
            }

            // Both exceptions lead here. Out of range prints a message and a cancelled
            // duplicate-station dialog prints nothing; either way PromptInputStation returns Error
            // and Go asks again.
            this.isOnAlignment = false;

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Point not on alignment.")]
        private void SetBasePoint()
        {
            try
            {
                double station = 0.0;
                double offset = 0.0;
                double easting = this.mousePoint.X;
                double northing = this.mousePoint.Y;

                // Projects the cursor onto the alignment, giving its raw station and its offset
                // from the centerline.
                this.alignment.StationOffset(easting, northing, ref station, ref offset);
                this.RawStation = station;
                this.DerivedStation = StationEquationHelper.GetDerivedStationFromRaw(
                  this.alignment,
                  this.RawStation);

                this.Offset = offset;

                double x = 0.0;
                double y = 0.0;
                // basePoint is the foot of that projection on the centerline, at offset 0.
                this.alignment.PointLocation(this.RawStation, 0.0, ref x, ref y);

                this.basePoint = new Geometry.Point3d(x, y, 0.0);

                this.isOnAlignment = true;
            }
            catch (PointNotOnEntityException)
            {
                // The station properties keep their previous values. Only the flag marks the
                // cursor as off the alignment, which hides the preview and makes Go return None.
                this.isOnAlignment = false;
            }
        }

        private PromptStatus PromptInputStation()
        {
            var result = C13NApplication.ActiveAcadEditor.GetDouble(this.stationPromptOptions);

            // A usable station maps to OK and an unusable one to Error, so Go prompts again. Any
            // status other than OK and Keyword is reported as Cancel.
            if (result.Status == PromptStatus.OK)
            {
                return this.ProcessStation(result.Value) ? PromptStatus.OK : PromptStatus.Error;
            }
            else if (result.Status == PromptStatus.Keyword)
            {
                return PromptStatus.Keyword;
            }
            else
            {
                return PromptStatus.Cancel;
            }
        }
    }
}
