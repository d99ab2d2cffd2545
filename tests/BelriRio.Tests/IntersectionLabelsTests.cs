using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BelriRio.UiClasses;
using Xunit;
using WinForms = System.Windows.Forms.Application;

namespace BelriRio.Tests
{
    /// <summary>
    /// CHNINTERSECTIONLABELS on labels.dwg: a TIN surface on the plane z = 10 + 0.02x + 0.01y over
    /// -30..30 (101), grid lines y = -10 (110), y = 10 to x = 40 (111) and x = 0 (112).
    /// </summary>
    [Collection("host")]
    public class IntersectionLabelsTests
    {
        static Database Db { get { return Application.DocumentManager.MdiActiveDocument.Database; } }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Click(object o, string name) { ((Button)Field(o, name)).PerformClick(); }

        /// <summary>
        /// Runs the command with its typed answers; once the labels dialog shows, main drives it.
        /// Dialogs it opens are driven, in the order they show, by the steps given for their type.
        /// </summary>
        static void Run(Action<Form> main, string[] answers, params KeyValuePair<Type, Action<Form>>[] steps)
        {
            var pending = new List<KeyValuePair<Type, Action<Form>>>(steps);
            bool started = false;
            EventHandler idle = (s, e) =>
            {
                var open = WinForms.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                var message = open.FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (message != null) throw new InvalidOperationException("Message box: " + string.Join(" ", message.Controls.Cast<Control>().Select(c => c.Text)));
                if (!started && open.Any(f => f is CreateIntersectionLabelsUI))
                {
                    started = true;
                    main(open.First(f => f is CreateIntersectionLabelsUI));
                    return;
                }
                var step = pending.FirstOrDefault(p => open.Any(f => f.GetType() == p.Key && f.IsHandleCreated));
                if (step.Key == null) return;
                pending.Remove(step);
                step.Value(open.Last(f => f.GetType() == step.Key));
            };
            WinForms.Idle += idle;
            try { HostFixture.Run(new[] { "CHNINTERSECTIONLABELS", "101" }.Concat(answers).ToArray()); }
            finally { WinForms.Idle -= idle; }
            Assert.True(started);
            Assert.Empty(pending);
        }

        static KeyValuePair<Type, Action<Form>> Step<T>(Action<Form> action) { return new KeyValuePair<Type, Action<Form>>(typeof(T), action); }

        /// <summary>Names the new style and OKs.</summary>
        static KeyValuePair<Type, Action<Form>> NewName(string name)
        {
            return Step<NewIntersectionLabelStyleNameUI>(f => { ((TextBox)Field(f, "textBoxNewName")).Text = name; Click(f, "buttonOk"); });
        }

        /// <summary>Adds a reference text component for each content (one below the other) and OKs.</summary>
        static KeyValuePair<Type, Action<Form>> StyleOf(params string[] contents)
        {
            return Step<LabelStyleUI>(f =>
            {
                var grid = (PropertyGrid)Field(f, "propertyGrid_Component");
                for (int i = 0; i < contents.Length; i++)
                {
                    ((ContextMenuStrip)Field(f, "contextMenu_AddComponent")).Items[1].PerformClick();
                    var properties = TypeDescriptor.GetProperties(grid.SelectedObject);
                    properties["Contents"].SetValue(grid.SelectedObject, contents[i]);
                    properties["YOffset"].SetValue(grid.SelectedObject, -1.0 * i);
                }
                Click(f, "button_OK");
            });
        }

        static KeyValuePair<Type, Action<Form>> FileName(string path)
        {
            return Step<Form>(f => { f.Controls["fileName"].Text = path; ((Button)f.Controls["ok"]).PerformClick(); });
        }

        /// <summary>Picks the label type, runs the style drop-down (New while no style of the type exists), adds a row and runs its "..." button.</summary>
        static void AddLabels(Form ui, int labelType)
        {
            ((ComboBox)Field(ui, "comboBox_LabelType")).SelectedIndex = labelType;
            ((Button)Field(ui, "dropDownButton_Style")).PerformClick();
            Click(ui, "button_Add");
            var list = (ListView)Field(ui, "listView_Labels");
            ((LabelsItem)list.Items[list.Items.Count - 1].Tag).SelectButton.PerformClick();
        }

        static string[] Texts(string layer)
        {
            return Db.Objects.OfType<MText>().Where(t => t.Layer == layer).Select(t => t.Contents + "@" + t.Location.X.ToString("0.##") + "," + t.Location.Y.ToString("0.##")).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void StylesAndLabelsAreDrawnStoredAndComeBackAndStylesSurviveExportAndImport()
        {
            string drawing = HostFixture.OpenCopy("labels.dwg");
            string xml = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "-styles.xml");
            // Line labels on 110 split by 112; point labels at the ends of 112 and where 110 crosses it.
            Run(ui =>
            {
                AddLabels(ui, 1);
                AddLabels(ui, 0);
                Click(ui, "button_Export");
                Click(ui, "button_OK");
            }, new[] { "A", "110", "112", "Q", "E", "112", "I", "110", "112", "Q" },
                NewName("Slope and width"), StyleOf("Grid Line Slope", "Grid Line Width"),
                NewName("Elevation"), StyleOf("Grid Point Elevation"), FileName(xml));

            // Slope 0.02 and width 20 at each half's midpoint (texts one unit below the slope); elevations at the points.
            var expected = new[] { "2%@-10,-10", "2%@10,-10", "20.000@-10,-11", "20.000@10,-11", "10.200@0,20", "9.800@0,-20", "9.900@0,-10" }.OrderBy(s => s).ToArray();
            Assert.Equal(expected, Texts("INTERSECTION-LABELS"));
            Assert.Empty(Db.Objects.OfType<Circle>());

            // The styles (NOD) and the labelings (the surface's extension dictionary) are in the saved drawing.
            HostFixture.Run("SAVE", "OPEN " + drawing);
            int[] rows = null;
            Run(ui =>
            {
                var list = (ListView)Field(ui, "listView_Labels");
                rows = list.Items.Cast<ListViewItem>().Select(i => int.Parse(i.SubItems[3].Text)).ToArray();
                Click(ui, "button_OK");
            }, new string[0]);
            Assert.Equal(new[] { 2, 3 }, rows);
            Assert.Equal(expected, Texts("INTERSECTION-LABELS"));

            // The exported styles, imported into a drawing without styles, export the same file again.
            HostFixture.OpenCopy("labels.dwg");
            string again = xml + ".again.xml";
            Run(ui => { Click(ui, "button_Import"); Click(ui, "button_Export"); Click(ui, "button_Cancel"); }, new string[0],
                FileName(xml), FileName(again));
            Assert.Equal(File.ReadAllText(xml), File.ReadAllText(again));
            Assert.Contains("Grid Line Width", File.ReadAllText(xml));
        }

        [Fact]
        public void APointOffTheSurfaceGetsAnEmptyLabel()
        {
            HostFixture.OpenCopy("labels.dwg");
            Run(ui => { AddLabels(ui, 0); Click(ui, "button_OK"); }, new[] { "E", "111", "Q" },
                NewName("Elevation"), StyleOf("Grid Point Elevation"));
            Assert.Equal(new[] { "@40,10", "9.700@-20,10" }, Texts("INTERSECTION-LABELS"));
        }

        [Fact]
        public void ALabelWhoseTextWasErasedBeforeSavingIsListedAndDrawnAgain()
        {
            string drawing = HostFixture.OpenCopy("labels.dwg");
            Run(ui => { AddLabels(ui, 0); Click(ui, "button_OK"); }, new[] { "E", "111", "Q" },
                NewName("Elevation"), StyleOf("Grid Point Elevation"));
            Db.Objects.OfType<MText>().First(t => t.Contents == "9.700").ObjectId.GetObject(OpenMode.ForWrite).Erase();
            HostFixture.Run("SAVE", "OPEN " + drawing);
            int rows = 0;
            Run(ui => { rows = ((ListView)Field(ui, "listView_Labels")).Items.Count; Click(ui, "button_OK"); }, new string[0]);
            Assert.Equal(1, rows);
            Assert.Equal(new[] { "@40,10", "9.700@-20,10" }, Texts("INTERSECTION-LABELS"));
        }
    }
}
