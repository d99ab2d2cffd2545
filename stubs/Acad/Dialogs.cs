// Stand-in for AutoCAD's colour, linetype and lineweight dialogs (Autodesk.AutoCAD.Windows): plain
// Windows Forms dialogs, each a list to choose from with OK and Cancel. ByLayer and ByBlock are in
// the lists only when IncludeByBlockByLayer is set; the linetypes are those of the working drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>A list of choices with OK and Cancel; OK takes the selected choice.</summary>
    public abstract class ChoiceDialog<T> : Form
    {
        readonly ListBox list = new ListBox { Name = "List", Dock = DockStyle.Fill, IntegralHeight = false };
        List<T> choices;
        public bool IncludeByBlockByLayer { get; set; }

        protected ChoiceDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(240, 300);
            var ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            list.DoubleClick += (s, e) => { if (list.SelectedIndex >= 0) { DialogResult = DialogResult.OK; } };
        }

        /// <summary>The choices in list order.</summary>
        protected abstract IEnumerable<T> Choices();
        protected abstract string NameOf(T choice);
        protected abstract T Current { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            choices = Choices().ToList();
            list.Items.AddRange(choices.Select(c => (object)NameOf(c)).ToArray());
            list.SelectedIndex = Math.Max(0, choices.IndexOf(Current));
            base.OnLoad(e);
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && list.SelectedIndex >= 0) Current = choices[list.SelectedIndex];
            base.OnFormClosing(e);
        }
    }

    /// <summary>Chooses a colour: ByLayer, ByBlock, or an index colour 1 to 255.</summary>
    public class ColorDialog : ChoiceDialog<Autodesk.AutoCAD.Colors.Color>
    {
        public ColorDialog() : base("Select Color") { }
        public Autodesk.AutoCAD.Colors.Color Color { get; set; } = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
        protected override Autodesk.AutoCAD.Colors.Color Current { get { return Color; } set { Color = value; } }
        protected override string NameOf(Autodesk.AutoCAD.Colors.Color choice) { return choice.ColorNameForDisplay; }
        /// <summary>
        /// Offers ByLayer, ByBlock and the 255 index colours only; AutoCAD's colour dialog also has
        /// true-colour and colour-book tabs, so a colour picked there may not be an index colour,
        /// while here `Color` always comes back as one of these.
        /// </summary>
        protected override IEnumerable<Autodesk.AutoCAD.Colors.Color> Choices()
        {
            if (IncludeByBlockByLayer)
            {
                yield return Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByLayer, 256);
                yield return Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByBlock, 0);
            }
            for (short i = 1; i <= 255; i++) yield return Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, i);
        }
    }

    /// <summary>Chooses one of the working drawing's linetypes.</summary>
    public class LinetypeDialog : ChoiceDialog<ObjectId>
    {
        public LinetypeDialog() : base("Select Linetype") { }
        public ObjectId Linetype { get; set; }
        protected override ObjectId Current { get { return Linetype; } set { Linetype = value; } }
        protected override string NameOf(ObjectId choice) { return ((LinetypeTableRecord)choice.Resolve()).Name; }
        protected override IEnumerable<ObjectId> Choices()
        {
            return HostApplicationServices.WorkingDatabase.Objects.OfType<LinetypeTableRecord>()
                .Where(t => IncludeByBlockByLayer || (t.Name != "ByLayer" && t.Name != "ByBlock")).Select(t => t.ObjectId);
        }
    }

    /// <summary>Chooses a lineweight: ByLayer, ByBlock, Default, or a width in millimetres.</summary>
    public class LineWeightDialog : ChoiceDialog<LineWeight>
    {
        public LineWeightDialog() : base("Lineweight") { }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        protected override LineWeight Current { get { return LineWeight; } set { LineWeight = value; } }
        protected override string NameOf(LineWeight choice) { return new LineWeightConverter().ConvertToString(choice); }
        protected override IEnumerable<LineWeight> Choices()
        {
            return Enum.GetValues(typeof(LineWeight)).Cast<LineWeight>().OrderBy(w => w < 0 ? -4 - (int)w : (int)w)
                .Where(w => IncludeByBlockByLayer || (w != LineWeight.ByLayer && w != LineWeight.ByBlock));
        }
    }
}
