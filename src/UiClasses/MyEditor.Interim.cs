using System.Drawing.Design;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// <summary>
    /// Interim: the UiClasses wrappers name the colour, linetype and lineweight editor of
    /// Tools/Corridor/CorridorLabel/Editor.cs, which is not in the build yet. Until it is, the grid
    /// shows those properties without an editor. Remove this file once Editor.cs is built.
    /// </summary>
    internal class MyEditor : UITypeEditor
    {
    }
}
