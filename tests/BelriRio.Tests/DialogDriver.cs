using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BelriRio.Tests
{
    /// <summary>
    /// Fills the dialogs a command shows, as a user would: each step waits until its window is shown
    /// and then acts on it (modal dialogs nest: a step may open the next dialog). Message boxes are
    /// recorded and closed. Windows still open after a minute are closed so a test cannot hang.
    /// </summary>
    public sealed class DialogDriver : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 50 };
        readonly List<Tuple<Func<Form>, Action<Form>>> steps = new List<Tuple<Func<Form>, Action<Form>>>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        int next;
        public readonly List<string> Messages = new List<string>();
        public bool Done { get { return next == steps.Count; } }

        public DialogDriver() { timer.Tick += Tick; timer.Start(); }

        readonly List<Form> shownOrder = new List<Form>();
        readonly Stack<List<Form>> running = new Stack<List<Form>>();

        /// <summary>The window in front (the last shown of the visible ones) when it matches.</summary>
        Form Shown(Func<Form, bool> match)
        {
            var visible = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
            shownOrder.RemoveAll(f => !visible.Contains(f));
            shownOrder.AddRange(visible.Where(f => !shownOrder.Contains(f)));
            var top = shownOrder.LastOrDefault();
            return top != null && match(top) ? top : null;
        }

        public DialogDriver On<T>(Action<T> act) where T : Form
        {
            steps.Add(Tuple.Create<Func<Form>, Action<Form>>(() => Shown(f => f is T), f => act((T)f)));
            return this;
        }

        /// <summary>Types the file name into the open or save file dialog and confirms it.</summary>
        public DialogDriver OnFileDialog(string fileName)
        {
            steps.Add(Tuple.Create<Func<Form>, Action<Form>>(() => Shown(f => f.GetType().Name == "DialogForm"), f =>
            {
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = fileName;
                f.Controls.OfType<Button>().First(b => b.Text.Contains("Save") || b.Text.Contains("Open")).PerformClick();
            }));
            return this;
        }

        /// <summary>Picks an item of the list that a property grid's drop-down shows.</summary>
        public DialogDriver OnDropDown(string item)
        {
            steps.Add(Tuple.Create<Func<Form>, Action<Form>>(() => Shown(f => f.GetType().Name == "PropertyGridDropDown"), f =>
                f.Controls.OfType<ListBox>().Single().SelectedItem = item));
            return this;
        }

        /// <summary>Answers a message box with one of its buttons.</summary>
        public DialogDriver OnMessageBox(string button)
        {
            steps.Add(Tuple.Create<Func<Form>, Action<Form>>(() => Shown(IsMessageBox), f =>
                f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick()));
            return this;
        }

        static bool IsMessageBox(Form f) { return f.GetType().Name == "MessageBoxForm"; }

        void Tick(object sender, EventArgs e)
        {
            if (clock.Elapsed.TotalSeconds > 60)
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Reverse().ToList()) f.Close();
                return;
            }
            var form = next < steps.Count ? steps[next].Item1() : null;
            // A window that was open when a still running step began waits until that step is
            // over (its dialog's modal loop has returned); only the dialogs it opened go on.
            if (form != null && running.Count > 0 && running.Peek().Contains(form)) form = null;
            if (form != null)
            {
                var act = steps[next].Item2;
                next++;
                // Run outside the tick, so the timer keeps ticking while the step's dialog is shown.
                form.BeginInvoke((Action)(() =>
                {
                    running.Push(Application.OpenForms.Cast<Form>().ToList());
                    try { act(form); }
                    finally { running.Pop(); }
                }));
                return;
            }
            var box = Shown(IsMessageBox);
            if (box != null)
            {
                var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(text == null ? box.Text : (string)text.GetValue(box));
                box.Close();
            }
        }

        public void Dispose() { timer.Stop(); timer.Dispose(); }

        public static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }
        public static void Click(Form form, string name) { Find<Button>(form, name).PerformClick(); }
        public static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

        /// <summary>Sets a property of the object that a property grid shows, as the grid does.</summary>
        public static void SetProperty(PropertyGrid grid, string name, object value)
        {
            TypeDescriptor.GetProperties(grid.SelectedObject, new Attribute[] { BrowsableAttribute.Yes })[name].SetValue(grid.SelectedObject, value);
        }

        /// <summary>
        /// Opens a property's editor as a user does: selects the property's item in the grid and
        /// clicks the item's drop-down or "..." button; the grid stores what the editor returns.
        /// </summary>
        public static void EditProperty(PropertyGrid grid, string name)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            Func<GridItem, IEnumerable<GridItem>> items = null;
            items = i => new[] { i }.Concat(i.GridItems.Cast<GridItem>().SelectMany(items));
            grid.SelectedGridItem = items(root).First(i => i.Label == name);
            Func<Control, IEnumerable<Control>> controls = null;
            controls = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(controls));
            var box = controls(grid).First(c => c.GetType().Name == "PropertyGridTextBox");
            box.Controls.OfType<Button>().Single(b => b.Visible).PerformClick();
        }
    }
}
