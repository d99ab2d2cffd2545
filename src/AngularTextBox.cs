/*
 * Wraps an existing WinForms TextBox so that it edits an angle held as text in degree, minute and
 * second form. The constructor hooks the box's KeyPress event, which drops keys that cannot belong
 * to a number or an angle delimiter. It also hooks Validating, which parses the text through
 * GetAngle. GetAngle and SetAngle convert between the text and a double through StringAngular, and
 * a parse failure is reported on the ErrorProvider.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using BelriRio.Lib;
using BelriRio.Properties;

namespace BelriRio
{
    public class AngularTextBox
    {
        private TextBox textBox;
        private ErrorProvider errorProvider;

        public AngularTextBox(TextBox textBox, ErrorProvider errorProvider)
        {
            this.textBox = textBox;
            this.errorProvider = errorProvider;
            textBox.KeyPress += TextBox_KeyPress;
            textBox.Validating += TextBox_Validating;
        }

        public TextBox TextBox
        {
            get { return textBox; }
        }

        public double GetAngle()
        {
            return StringAngular.DMSValue(textBox.Text);
        }

        public void SetAngle(double angle)
        {
            textBox.Text = StringAngular.FormatDMS(angle);
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Separators are read from the current culture on every key press, so a culture whose
            // decimal separator is a comma accepts ',' rather than '.'.
            NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            string groupSeparator = numberFormatInfo.NumberGroupSeparator;
            string negativeSign = numberFormatInfo.NegativeSign;
            string keyInput = e.KeyChar.ToString();
            if (Char.IsDigit(e.KeyChar)) // Digits are OK
            {
            }
            else if (keyInput.Equals(decimalSeparator) || keyInput.Equals(groupSeparator) || keyInput.Equals(negativeSign))
            {
                // Decimal, group and negative separators are OK.
            }
            else if (e.KeyChar == (char) 8) // Backspace key is OK
            {
            }
            else if (keyInput.Equals(Resources.str_DelimiterDegree) || keyInput.Equals(Resources.str_DelimiterMinutes) || keyInput.Equals(Resources.str_DelimiterSeconds))
            {
            }
            else
            {
                // Swallow this invalid key
                e.Handled = true;
            }
        }

        private void TextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The parsed value is discarded; the call only serves to throw FormatException
                // when the text cannot be parsed.
                GetAngle();
                // Setting an empty message clears any error shown earlier for this box.
                errorProvider.SetError(textBox, string.Empty);
            }
            catch (FormatException)
            {
                // Cancelling keeps focus in the box, and the whole text is selected so the next
                // typing replaces it.
                e.Cancel = true;
                textBox.Select(0, textBox.Text.Length);
                errorProvider.SetError(textBox, "Invalid angle format.");
            }
        }
    }
}
