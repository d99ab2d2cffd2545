// Stand-in for AutoCAD's colour, linetype and lineweight dialogs: each is a plain window with the
// choices in a drop-down list and OK / Cancel.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using AcColor = Autodesk.AutoCAD.Colors.Color;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>Shows the choices and returns the index of the chosen one, or -1 when cancelled.</summary>
    public abstract class ChoiceDialog
    {
        public bool IncludeByBlockByLayer { get; set; }
        internal int Choose(string title, IList<string> choices)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, Width = 260, Height = 130, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                var list = new ComboBox { Name = "choices", DropDownStyle = ComboBoxStyle.DropDownList, Left = 10, Top = 10, Width = 225 };
                list.Items.AddRange(choices.Cast<object>().ToArray());
                if (choices.Count > 0) list.SelectedIndex = 0;
                var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Left = 80, Top = 50 };
                var cancel = new Button { Name = "cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 160, Top = 50, Width = 75 };
                form.Controls.AddRange(new Control[] { list, ok, cancel });
                form.AcceptButton = ok; form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? list.SelectedIndex : -1;
            }
        }
    }

    public class ColorDialog : ChoiceDialog
    {
        public AcColor Color { get; private set; } = AcColor.FromColorIndex(ColorMethod.ByLayer, 256);
        public DialogResult ShowDialog()
        {
            var colors = new List<AcColor>();
            if (IncludeByBlockByLayer) { colors.Add(AcColor.FromColorIndex(ColorMethod.ByLayer, 256)); colors.Add(AcColor.FromColorIndex(ColorMethod.ByBlock, 0)); }
            for (short i = 1; i <= 255; i++) colors.Add(AcColor.FromColorIndex(ColorMethod.ByAci, i));
            int n = Choose("Select Color", colors.Select(c => c.ColorNameForDisplay).ToList());
            if (n < 0) return DialogResult.Cancel;
            Color = colors[n];
            return DialogResult.OK;
        }
    }

    public class LinetypeDialog : ChoiceDialog
    {
        public ObjectId Linetype { get; private set; }
        public DialogResult ShowDialog()
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            var types = db.Objects.OfType<LinetypeTableRecord>().Where(t => IncludeByBlockByLayer || (t.Name != "ByLayer" && t.Name != "ByBlock")).ToList();
            int n = Choose("Select Linetype", types.Select(t => t.Name).ToList());
            if (n < 0) return DialogResult.Cancel;
            Linetype = types[n].ObjectId;
            return DialogResult.OK;
        }
    }

    public class LineWeightDialog : ChoiceDialog
    {
        public LineWeight LineWeight { get; private set; } = LineWeight.ByLayer;
        public DialogResult ShowDialog()
        {
            var weights = System.Enum.GetValues(typeof(LineWeight)).Cast<LineWeight>().Where(w => IncludeByBlockByLayer || (w != LineWeight.ByLayer && w != LineWeight.ByBlock)).OrderBy(w => (int)w).ToList();
            var names = new LineWeightConverter();
            int n = Choose("Lineweight", weights.Select(w => names.ConvertToString(w)).ToList());
            if (n < 0) return DialogResult.Cancel;
            LineWeight = weights[n];
            return DialogResult.OK;
        }
    }
}
