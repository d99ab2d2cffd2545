/*
 * A LabelStyle for grid line labels. It takes its anchor components, anchor points and contents
 * from the static lists that GridLineLabel exposes, so the style offers exactly what that label
 * type supports.
 */
using System.Collections.Specialized;
using BelriRio.Lib;
using BelriRio.Properties;

namespace BelriRio
{
    public class GridLineLabelStyle : LabelStyle
    {
        public override StringCollection GetEntityAnchorComponent()
        {
            return GridLineLabel.GetSupportedAnchorComponent();
        }

        public override StringCollection GetEntityAnchorPoints()
        {
            return GridLineLabel.GetSupportedAnchorPoints();
        }

        public override StringCollection GetContents()
        {
            return GridLineLabel.GetSupportedContents();
        }
    }
}
