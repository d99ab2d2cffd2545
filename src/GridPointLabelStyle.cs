using System.Collections.Specialized;
using Autodesk.AECC.Interop.Land;
using BelriRio.Lib;

namespace BelriRio
{
    /// <summary>
    /// Represent a GridPoint Label Style
    /// </summary>
    public class GridPointLabelStyle : LabelStyle
    {
        /// <summary>
        /// Return a collection of anchor component supported by GridPointLabel
        /// </summary>
        /// <returns>collection of anchor component supported by GridPointLabel</returns>
        public override StringCollection GetEntityAnchorComponent()
        {
            // Delegates to GridPointLabel's static list, so the style offers exactly the anchor
            // components that GridPointLabel declares; a change there reaches every caller of this
            // style.
            return GridPointLabel.GetSupportedAnchorComponent();
        }

        /// <summary>
        /// Return a collection of anchor points supported by GridPointLabel
        /// </summary>
        /// <returns>collection of anchor point supported by GridPointLabel</returns>
        public override StringCollection GetEntityAnchorPoints()
        {
            // Anchor points likewise come from GridPointLabel, keeping the style's choices in step
            // with the label type.
            return GridPointLabel.GetSupportedAnchorPoints();
        }

        /// <summary>
        /// Return a collection of contents supported by GridPointLabel
        /// </summary>
        /// <returns>collection of contents supported by GridPointLabel</returns>
        public override StringCollection GetContents()
        {
            // Text contents are also taken from GridPointLabel rather than kept on the style.
            return GridPointLabel.GetSupportedContents();
        }
    }
}
