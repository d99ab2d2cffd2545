/*
 * Stores one point's planar coordinates together with an elevation and an offset as four mutable
 * doubles, and every value can be read and replaced through its property after construction.
 */
using ACU = Autodesk.AECC.Interop.UiLand.AeccUiLandApplication;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BelriRio
{
    public class x_y_elevation
    {
        private double x;
        private double y;
        private double elevation;
        private double offset;
        /// <summary>
        /// Arguments are stored by position, so callers must pass elevation third and offset
        /// fourth; both are doubles, so swapping them compiles without any warning.
        /// </summary>
        public x_y_elevation(double x, double y, double elevation, double offset)
        {
            this.x = x;
            this.y = y;
            this.elevation = elevation;
            this.offset = offset;
        }

        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        /// <summary>
        /// No range check is applied, so negative, zero, NaN or infinite offsets are kept exactly
        /// as given.
        /// </summary>
        public double OFFSET
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        /// <summary>
        /// Setting this replaces the stored elevation directly, with no link to X or Y and no
        /// recalculation of OFFSET.
        /// </summary>
        public double ELEVATION
        {
            get
            {
                return elevation;
            }
            set
            {
                elevation = value;
            }
        }
    }
}
