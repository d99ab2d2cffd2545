/*
 * Edits one LabelStyle in place in a modal WinForms dialog. The constructor fills a missing layer
 * and orientation reference, adds the style's layer to the active drawing when it is absent, and
 * loads the text style, block name and content lists into LP_GlobalVars before it lists the
 * components and selects the first. Each selection in the component list runs ShowComponent, which
 * rebuilds the anchor list and points the property grid at one of three reused wrappers. Adding
 * and deleting keep Style.ComponentsList and the list's names in step, and OK holds the dialog
 * open until every component validates.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

using BelriRio.Lib;
using BelriRio.Properties;

namespace BelriRio.UiClasses
{
    /// <summary>
    /// Editor of one label style: its layer, its orientation reference and its components. The
    /// current component is edited in the property grid through its UiClasses wrapper (STextProp,
    /// RTextProp or BlockProp); every change goes straight to the style.
    /// </summary>
    public class LabelStyleUI : Form
    {
        /// <summary>
        /// One wrapper per kind of component, built once with this form; ShowComponent re-points
        /// the matching one at the shown component through SetObject instead of making a new one.
        /// </summary>
        private readonly STextProp staticTextProp;
        private readonly RTextProp referenceTextProp;
        private readonly BlockProp blockProp;
        /// <summary>
        /// The component shown in the grid, set by ShowComponent; Delete acts on it, and it goes
        /// back to null once the last component is deleted.
        /// </summary>
        private LabelStyleComponent currentComponent;

        private Label label_Layer;
        private ComboBox comboBox_Layer;
        private Label label_OrientationReference;
        private ComboBox comboBox_OrientationReference;
        private Label label_Component;
        private ComboBox comboBox_Component;
        private Button button_AddComponent;
        private ContextMenuStrip contextMenu_AddComponent;
        private Button button_DeleteComponent;
        private PropertyGrid propertyGrid_Component;
        private Button button_OK;
        private Button button_Cancel;

        public LabelStyleUI(LabelStyle style, string defaultLayer)
        {
            // InitializeComponent comes first because every step below fills or selects its
            // controls, and the selection changes below already raise the handlers it wires up.
            InitializeComponent();

            Style = style;
            Text = Resources.NameLabelProperties + " - " + style.Name;
            staticTextProp = new STextProp(this);
            referenceTextProp = new RTextProp(this);
            blockProp = new BlockProp(this);

            // These defaults are written into the style itself, not only shown in the dialog.
            if (string.IsNullOrEmpty(Style.LayerName))
            {
                Style.LayerName = defaultLayer;
            }
            if (string.IsNullOrEmpty(Style.OrientationReference))
            {
                Style.OrientationReference = Resources.NameOriRefObject;
            }

            // The style's layer is created when the drawing does not have it, so the list holds it.
            bool hasLayer = false;
            // The match is the case-sensitive string ==, so a layer whose name differs only in
            // case counts as absent.
            foreach (Autodesk.AutoCAD.Interop.Common.AcadLayer layer in C13NApplication.AeccXApplication.ActiveDocument.Layers)
            {
                comboBox_Layer.Items.Add(layer.Name);
                if (layer.Name == Style.LayerName)
                {
                    hasLayer = true;
                }
            }
            if (!hasLayer)
            {
                C13NApplication.AcadXApplication.ActiveDocument.Layers.Add(Style.LayerName);
                comboBox_Layer.Items.Add(Style.LayerName);
            }
            // This raises ComboBox_Layer_SelectedIndexChanged, which writes the same name back to
            // Style.LayerName.
            comboBox_Layer.SelectedItem = Style.LayerName;

            comboBox_OrientationReference.Items.Add(Resources.NameOriRefObject);
            comboBox_OrientationReference.Items.Add(Resources.NameOriRefWCS);
            // A value other than these two finds no item, so nothing is selected and the style
            // keeps that value until the user picks one.
            comboBox_OrientationReference.SelectedItem = Style.OrientationReference;

            // The lists the property grid offers; the contents list must be there before a
            // reference text component is created.
            ArrayList items = new ArrayList();
            foreach (Autodesk.AutoCAD.Interop.Common.AcadTextStyle textStyle in C13NApplication.AeccXApplication.ActiveDocument.TextStyles)
            {
                // Text styles with an empty name are left out; the rest keep the drawing's order,
                // unsorted, unlike the block names.
                if (textStyle.Name.Length > 0)
                {
                    items.Add(textStyle.Name);
                }
            }
            LP_GlobalVars.UpdateItems(items, LabelingCommon.VarType.TextStyle);

            items = new ArrayList();
            foreach (Autodesk.AutoCAD.Interop.Common.AcadBlock block in C13NApplication.AeccXApplication.ActiveDocument.Blocks)
            {
                // Names holding '*' are left out, which drops AutoCAD's anonymous and layout
                // blocks such as *Model_Space.
                if (!block.Name.Contains("*"))
                {
                    items.Add(block.Name);
                }
            }
            items.Sort();
            LP_GlobalVars.UpdateItems(items, LabelingCommon.VarType.BlockName);

            LP_GlobalVars.UpdateItems(new ArrayList(Style.GetContents()), LabelingCommon.VarType.Content);

            foreach (LabelStyleComponent component in Style.ComponentsList)
            {
                comboBox_Component.Items.Add(component.ComponentName);
            }
            // Selecting index 0 raises ComboBox_Component_SelectedIndexChanged, which shows the
            // first component; a style with no components leaves the grid empty.
            if (comboBox_Component.Items.Count > 0)
            {
                comboBox_Component.SelectedIndex = 0;
            }
        }

        public LabelStyle Style { get; private set; }

        /// <summary>
        /// A component name must be given and unused in the style.
        /// </summary>
        public bool ValidateName(string name)
        {
            // The comparison is the case-sensitive string ==, and the component being renamed is
            // in the list as well, so its own current name also gives false.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            foreach (LabelStyleComponent component in Style.ComponentsList)
            {
                if (component.ComponentName == name)
                {
                    return false;
                }
            }
            return true;
        }

        public void UpdateComponentName(string oldName, string newName)
        {
            // IndexOf finds the first equal entry; an old name that is not listed leaves the list
            // as it is.
            int index = comboBox_Component.Items.IndexOf(oldName);
            if (index >= 0)
            {
                comboBox_Component.Items[index] = newName;
            }
        }

        /// <summary>
        /// Counts one anchoring more (or less) on the named component; a name that is no component
        /// of the style is ignored.
        /// </summary>
        public void NotifyToChangeAttribute(string compName, bool increment)
        {
            foreach (LabelStyleComponent component in Style.ComponentsList)
            {
                if (component.ComponentName == compName)
                {
                    component.UpdateAttachedCount(increment);
                    return;
                }
            }
        }

        private LabelStyleComponent FindComponent(string name)
        {
            // Returns the first component with that exact name, or null; callers pass the list's
            // SelectedItem, which is null when nothing is selected.
            foreach (LabelStyleComponent component in Style.ComponentsList)
            {
                if (component.ComponentName == name)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// The kind of anchor point list that fits the component anchored to.
        /// </summary>
        private LabelingCommon.AnchorPointType GetAnchorPointType(string anchorComponent)
        {
            // Entity anchors are checked first, so they win over a component of the same name. Any
            // other name must be a component of the style, since TheType is read from
            // FindComponent's result.
            if (Style.GetEntityAnchorComponent().Contains(anchorComponent))
            {
                return LabelingCommon.AnchorPointType.Entity;
            }
            LabelStyleComponent anchor = FindComponent(anchorComponent);
            // Example: anchoring to a block component gives Block, to a line or dimension
            // component gives Line, and to a static or reference text component gives Component.
            switch (anchor.TheType)
            {
                case LabelingCommon.ComponentType.Block:
                    return LabelingCommon.AnchorPointType.Block;
                case LabelingCommon.ComponentType.Line:
                case LabelingCommon.ComponentType.Dimension:
                    return LabelingCommon.AnchorPointType.Line;
                default:
                    return LabelingCommon.AnchorPointType.Component;
            }
        }

        /// <summary>
        /// Shows the component in the property grid, with the anchor lists it may choose from:
        /// the labeled object's anchors and the other components.
        /// </summary>
        private void ShowComponent(LabelStyleComponent component)
        {
            // currentComponent is set before the grid changes, so Delete acts on this component
            // from now on.
            currentComponent = component;
            ArrayList anchors = new ArrayList();
            // The anchor choices are rebuilt for each shown component: the labeled object's
            // anchors, then every other component by name, leaving this one out so it is not
            // offered to itself. Example: with components A, B and C, showing B lists the entity
            // anchors, then A and C.
            foreach (string anchor in Style.GetEntityAnchorComponent())
            {
                anchors.Add(anchor);
            }
            foreach (LabelStyleComponent other in Style.ComponentsList)
            {
                if (other != component)
                {
                    anchors.Add(other.ComponentName);
                }
            }
            LP_GlobalVars.UpdateItems(anchors, LabelingCommon.VarType.AnchorComponent);

            LabelingCommon.AnchorPointType anchorPointType = GetAnchorPointType(component.AnchorComponent);
            // Each wrapper is pointed at the component and given its anchor point items before it
            // becomes SelectedObject, since the grid reads the wrapper's properties when it is
            // assigned.
            switch (component.TheType)
            {
                case LabelingCommon.ComponentType.StaticText:
                    staticTextProp.SetObject((LabelStyleComponentStaticText)component);
                    staticTextProp.SetItemsForAnchorPoint(anchorPointType);
                    propertyGrid_Component.SelectedObject = staticTextProp;
                    break;
                case LabelingCommon.ComponentType.ReferenceText:
                    referenceTextProp.SetObject((LabelStyleComponentReferenceText)component);
                    referenceTextProp.SetItemsForAnchorPoint(anchorPointType);
                    propertyGrid_Component.SelectedObject = referenceTextProp;
                    break;
                case LabelingCommon.ComponentType.Block:
                    blockProp.SetObject((LabelStyleComponentBlock)component);
                    blockProp.SetItemsForAnchorPoint(anchorPointType);
                    propertyGrid_Component.SelectedObject = blockProp;
                    break;
            }
        }

        /// <summary>
        /// The type's name with the smallest number not used yet, e.g. "Static Text:2".
        /// </summary>
        private string GetDefaultName(string typeName)
        {
            // Counts up from 1 to the first unused number, so gaps are filled: with ":1" and ":3"
            // of a type present, the result ends in ":2".
            int number = 1;
            while (FindComponent(typeName + ":" + number) != null)
            {
                number++;
            }
            return typeName + ":" + number;
        }

        private void AddComponent(LabelStyleComponent component)
        {
            // The component goes into the style before its name goes into the list, because
            // setting SelectedIndex raises ComboBox_Component_SelectedIndexChanged, whose
            // FindComponent must already find it; Items.Add returns the new item's index.
            Style.ComponentsList.Add(component);
            comboBox_Component.SelectedIndex = comboBox_Component.Items.Add(component.ComponentName);
        }

        private void MenuItem_StaticText_Click(object sender, EventArgs e)
        {
            AddComponent(new LabelStyleComponentStaticText(GetDefaultName(Resources.NameLabelStaticText), Style));
        }

        private void MenuItem_ReferenceText_Click(object sender, EventArgs e)
        {
            AddComponent(new LabelStyleComponentReferenceText(GetDefaultName(Resources.NameLabelReferenceText), Style));
        }

        private void MenuItem_Block_Click(object sender, EventArgs e)
        {
            AddComponent(new LabelStyleComponentBlock(GetDefaultName(Resources.NameLabelBlock), Style));
        }

        private void Button_AddComponent_Click(object sender, EventArgs e)
        {
            // The menu opens under the button's left edge; the same menu is also the button's
            // ContextMenuStrip, so a right click opens it too.
            contextMenu_AddComponent.Show(button_AddComponent, new Point(0, button_AddComponent.Height));
        }

        /// <summary>
        /// Deletes the current component; components anchored to it go back to the labeled
        /// object's anchor once the user agrees.
        /// </summary>
        private void Button_DeleteComponent_Click(object sender, EventArgs e)
        {
            LabelStyleComponent component = currentComponent;
            if (component == null)
            {
                return;
            }
            // Only a component that others are anchored to needs the question; any answer but Yes
            // leaves the style unchanged.
            if (Style.IsAnchored(component))
            {
                if (C13NApplication.MessageBox(Resources.PromptDelComponent, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) != DialogResult.Yes)
                {
                    return;
                }
                Style.CleanUpAnchorRelationship(component.ComponentName);
            }
            // The count on the component this one was anchored to goes down by one; an entity
            // anchor name matches no component, and then nothing changes.
            NotifyToChangeAttribute(component.AnchorComponent, false);
            Style.ComponentsList.Remove(component);
            comboBox_Component.Items.Remove(component.ComponentName);
            // With components left the first one is shown; with none, currentComponent and the
            // grid are cleared, so a further Delete does nothing.
            if (comboBox_Component.Items.Count > 0)
            {
                comboBox_Component.SelectedIndex = 0;
            }
            else
            {
                currentComponent = null;
                propertyGrid_Component.SelectedObject = null;
            }
        }

        private void ComboBox_Component_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected; then no component is found and the
            // grid keeps what it showed.
            LabelStyleComponent component = FindComponent(comboBox_Component.SelectedItem as string);
            if (component != null)
            {
                ShowComponent(component);
            }
        }

        private void ComboBox_Layer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down list allows only the listed names, each a layer of the drawing or the
            // one the constructor added.
            Style.LayerName = comboBox_Layer.SelectedItem as string;
        }

        private void ComboBox_OrientationReference_SelectedIndexChanged(object sender, EventArgs e)
        {
            Style.OrientationReference = comboBox_OrientationReference.SelectedItem as string;
        }

        /// <summary>
        /// The dialog stays open while a component's properties are not valid.
        /// </summary>
        private void Button_OK_Click(object sender, EventArgs e)
        {
            foreach (LabelStyleComponent component in Style.ComponentsList)
            {
                if (!component.ValidateProperties())
                {
                    // This Click handler runs after button_OK has set the form's DialogResult to
                    // OK, so resetting it to None cancels the close; the first invalid component
                    // ends the check.
                    DialogResult = DialogResult.None;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the controls in code; AcceptButton and CancelButton make Enter go through
        /// Button_OK_Click's check and Esc close the dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            label_Layer = new Label { Text = "Layer:", Location = new Point(12, 15), AutoSize = true };
            comboBox_Layer = new ComboBox { Name = "comboBox_Layer", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 12), Size = new Size(220, 21) };
            comboBox_Layer.SelectedIndexChanged += ComboBox_Layer_SelectedIndexChanged;
            label_OrientationReference = new Label { Text = "Orientation reference:", Location = new Point(12, 42), AutoSize = true };
            comboBox_OrientationReference = new ComboBox { Name = "comboBox_OrientationReference", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 39), Size = new Size(220, 21) };
            comboBox_OrientationReference.SelectedIndexChanged += ComboBox_OrientationReference_SelectedIndexChanged;
            label_Component = new Label { Text = "Component:", Location = new Point(12, 78), AutoSize = true };
            comboBox_Component = new ComboBox { Name = "comboBox_Component", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 75), Size = new Size(200, 21) };
            comboBox_Component.SelectedIndexChanged += ComboBox_Component_SelectedIndexChanged;

            contextMenu_AddComponent = new ContextMenuStrip();
            contextMenu_AddComponent.Items.Add(Resources.NameLabelStaticText, null, MenuItem_StaticText_Click);
            contextMenu_AddComponent.Items.Add(Resources.NameLabelReferenceText, null, MenuItem_ReferenceText_Click);
            contextMenu_AddComponent.Items.Add(Resources.NameLabelBlock, null, MenuItem_Block_Click);
            button_AddComponent = new Button { Name = "button_AddComponent", Image = Resources.IMG_Generic_Add.ToBitmap(), Location = new Point(298, 73), Size = new Size(28, 25), ContextMenuStrip = contextMenu_AddComponent };
            button_AddComponent.Click += Button_AddComponent_Click;
            button_DeleteComponent = new Button { Name = "button_DeleteComponent", Image = Resources.IMG_Generic_Delete.ToBitmap(), Location = new Point(332, 73), Size = new Size(28, 25) };
            button_DeleteComponent.Click += Button_DeleteComponent_Click;

            propertyGrid_Component = new PropertyGrid { Name = "propertyGrid_Component", Location = new Point(12, 106), Size = new Size(348, 300), ToolbarVisible = false };

            button_OK = new Button { Name = "button_OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(204, 416), Size = new Size(75, 23) };
            button_OK.Click += Button_OK_Click;
            button_Cancel = new Button { Name = "button_Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(285, 416), Size = new Size(75, 23) };

            AcceptButton = button_OK;
            CancelButton = button_Cancel;
            ClientSize = new Size(372, 451);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "LabelStyleUI";
            Controls.AddRange(new Control[] {
                label_Layer, comboBox_Layer, label_OrientationReference, comboBox_OrientationReference,
                label_Component, comboBox_Component, button_AddComponent, button_DeleteComponent,
                propertyGrid_Component, button_OK, button_Cancel });
        }
    }
}
