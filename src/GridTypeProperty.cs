/*
 * A user control where the user chooses a grid direction mode with three radio buttons, enters X
 * and Y intervals, and types or picks X and Y direction angles. The text boxes are wrapped by
 * NumericTextBox and AngularTextBox helpers. The angle boxes hold degrees, while the public
 * getters and the private setters work in radians. Each radio-button change raises
 * GridTypeChanged, and an interval box keeps focus while its value is not positive. Load fills in
 * defaults and disables the direction inputs until the customized mode is checked.
 */
using Autodesk.AutoCAD.EditorInput;
using BelriRio.Lib;
using BelriRio.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRio
{
    public partial class GridTypeProperty : UserControl
    {
        private NumericTextBox gridXInterval;
        private NumericTextBox gridYInterval;
        private AngularTextBox gridXDirection;
        private AngularTextBox gridYDirection;
        /// <summary>
        /// Separate from the designer's errorProvider1 and errorProvider2; only the two angle
        /// wrappers and the icon padding below use it.
        /// </summary>
        private readonly ErrorProvider errorProvider = new ErrorProvider();

        public GridTypeProperty()
        {
            InitializeComponent();

            // The padding is the button width plus 8 so the icon clears the pick button beside
            // each direction box; both boxes use the X button's width.
            errorProvider.SetIconPadding(
                this.textBox_XDirection,
                this.button_XDirection.Size.Width + 8);
            errorProvider.SetIconPadding(
                this.textBox_YDirection,
                this.button_XDirection.Size.Width + 8);

            // The wrapped text boxes only exist after InitializeComponent, so these wrappers must
            // be built after it.
            this.gridXInterval =  new NumericTextBox(this.textBox_XInterval);
            this.gridYInterval = new NumericTextBox(this.textBox_YInterval);

            this.gridXDirection = new AngularTextBox(this.textBox_XDirection, this.errorProvider);
            this.gridYDirection = new AngularTextBox(this.textBox_YDirection, this.errorProvider);
        }

        /// <summary>
        /// Raised from every CheckedChanged, so one switch of selection fires it twice, for the
        /// button being unchecked and for the one being checked, each carrying that button's own
        /// type rather than the new selection.
        /// </summary>
        public event EventHandler<GridTypeChangedEventArgs> GridTypeChanged;

        /// <summary>
        /// Checked in a fixed order; throws if no radio button is checked.
        /// </summary>
        public GridDirectionType Direction
        {
            get
            {
                if (this.radioButton_Orthogonal.Checked)
                {
                    return GridDirectionType.Orthogonal;
                }
                if (this.radioButton_Parallel.Checked)
                {
                    return GridDirectionType.Parallel;
                }
                if (this.radioButton_Customized.Checked)
                {
                    return GridDirectionType.Customized;
                }
                throw new InvalidOperationException("No direction checked.");
            }
        }

        public double XInterval { get => this.gridXInterval.DoubleValue; }

        public double YInterval { get => this.gridYInterval.DoubleValue; }

        /// <summary>
        /// Converts the box's degrees to radians, e.g. 90 gives π/2.
        /// </summary>
        public double GetXDirection()
        {
            return this.gridXDirection.GetAngle() * Math.PI / 180;
        }

        public double GetYDirection()
        {
            return this.gridYDirection.GetAngle() * Math.PI / 180;
        }

        private void GridType1Property_Load(object sender, EventArgs e)
        {
            // Defaults are X at 0°, Y at 90° and both intervals 5.000; both pick buttons share one
            // bitmap.
            this.gridXDirection.SetAngle(0);
            this.gridYDirection.SetAngle(90);
            this.textBox_XInterval.Text = "5.000";
            this.textBox_YInterval.Text = "5.000";

            Bitmap pickObject = Resources.IMG_Generic_Pick_Object.ToBitmap();
            this.button_XDirection.Image = pickObject;
            this.button_YDirection.Image = pickObject;

            this.EnableCustomizedDirection(false);
        }

        private void RadioButton_Customized_CheckedChanged(object sender, EventArgs e)
        {
            // Passing the Checked state rather than true makes unchecking this button disable the
            // direction inputs again.
            this.EnableCustomizedDirection(this.radioButton_Customized.Checked);
            this.OnGridTypeChanged(
                new GridTypeChangedEventArgs(GridDirectionType.Customized));
        }

        private void RadioButton_Parallel_CheckedChanged(object sender, EventArgs e)
        {
            this.OnGridTypeChanged(
                new GridTypeChangedEventArgs(GridDirectionType.Parallel));
        }

        private void RadioButton_Orthogonal_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnGridTypeChanged(
                new GridTypeChangedEventArgs(GridDirectionType.Orthogonal));
        }

        private void EnableCustomizedDirection(bool enable)
        {
            this.label_XDirection.Enabled = enable;
            this.label_YDirection.Enabled = enable;
            this.textBox_XDirection.Enabled = enable;
            this.textBox_YDirection.Enabled = enable;
            this.button_XDirection.Enabled = enable;
            this.button_YDirection.Enabled = enable;
        }

        private void Button_XDirection_Click(object sender, System.EventArgs e)
        {
            // A FormatException from reading the box falls back to 0 radians here and to π/2 for
            // Y, matching the Load defaults.
            double lastDirection;
            try
            {
                lastDirection = this.GetXDirection();
            }
            catch (FormatException)
            {
                lastDirection = 0;
            }
            try
            {
                double direction;
                // The prompt starts from the last direction in radians and returns radians; only
                // an OK status writes back, so a cancelled prompt leaves the box unchanged.
                PromptStatus status = PromptInput.GetAngle(
                    Resources.Str_GridType_PromptXDirection,
                    lastDirection,
                    out direction);
                if (status == PromptStatus.OK)
                {
                    this.SetXDirection(direction);
                }
            }
            catch (Exception) //进过弯道命令，移动图纸，修改坐标系等会导致异常，应该捕获并舍弃之
            {
            }
        }

        private void Button_YDirection_Click(object sender, System.EventArgs e)
        {
            double lastDirection;
            try
            {
                lastDirection = this.GetYDirection();
            }
            catch (FormatException)
            {
                lastDirection = Math.PI * 0.5;
            }
            try
            {
                double direction;
                PromptStatus status = PromptInput.GetAngle(
                    Resources.Str_GridType_PromptYDirection,
                    lastDirection,
                    out direction);
                if (status == PromptStatus.OK)
                {
                    this.SetYDirection(direction);
                }
            }
            catch (Exception) //进过弯道命令，移动图纸，修改坐标系等会导致异常，应该捕获并舍弃之
            {
            }
        }

        /// <summary>
        /// Radians to degrees for the box, e.g. π/4 becomes 45.
        /// </summary>
        private void SetXDirection(double radian)
        {
            this.gridXDirection.SetAngle(radian * 180 / Math.PI);
        }

        private void SetYDirection(double radian)
        {
            this.gridYDirection.SetAngle(radian * 180 / Math.PI);
        }

        private void OnGridTypeChanged(GridTypeChangedEventArgs e)
        {
            this.GridTypeChanged?.Invoke(this, e);
        }

        private void TextBox_XInterval_Validating(object sender, CancelEventArgs e)
        {
            // Zero is rejected as well as negatives; cancelling keeps focus in the box, and the
            // whole text is selected so it can be retyped.
            if (this.gridXInterval.DoubleValue <= 0)
            {
                e.Cancel = true;
                this.gridXInterval.TextBox.Select(0, this.gridXInterval.TextBox.Text.Length);
                string str = Resources.ErrorNegativeValue;
                // The X box reports through errorProvider1 and the Y box through errorProvider2;
                // each Validated handler clears its own provider.
                this.errorProvider1.SetError(this.gridXInterval.TextBox, str);
            }
        }

        private void TextBox_XInterval_Validated(object sender, EventArgs e)
        {
            // Setting an empty string removes the error icon once the value passes.
            this.errorProvider1.SetError(this.gridXInterval.TextBox, string.Empty);
        }

        private void TextBox_YInterval_Validating(object sender, CancelEventArgs e)
        {
            if (this.gridYInterval.DoubleValue <= 0)
            {
                e.Cancel = true;
                this.gridYInterval.TextBox.Select(0, this.gridYInterval.TextBox.Text.Length);
                string str = Resources.ErrorNegativeValue;
                this.errorProvider2.SetError(this.gridYInterval.TextBox, str);
            }
        }

        private void TextBox_YInterval_Validated(object sender, EventArgs e)
        {
            this.errorProvider2.SetError(this.gridYInterval.TextBox, string.Empty);
        }
    }
}
