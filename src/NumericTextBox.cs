/*
 * Restricts an existing TextBox to number-like keystrokes and reads its text back as an int or a
 * double under the current culture.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace BelriRio
{
    public class NumericTextBox
    {
        private TextBox textBox;
        public NumericTextBox(TextBox textBox)
        {
            this.textBox = textBox;
            textBox.KeyPress += TextBox_KeyPress;
        }

        public TextBox TextBox
        {
            get { return textBox; }
        }

        public int IntValue
        {
            get
            {
                // int.Parse throws on empty text and on text containing a decimal or group
                // separator, both of which the key filter still lets through.
                return int.Parse(textBox.Text);
            }
        }

        public double DoubleValue
        {
            get
            {
                return double.Parse(textBox.Text);
            }
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberFormatInfo fi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string str_DecimalSeparator = fi.NumberDecimalSeparator;        //获取小数点符号
            string str_GroupSeparator = fi.NumberGroupSeparator;            //分组符
            string str_NegativeSign = fi.NegativeSign;                      //负符

            string keyInput = e.KeyChar.ToString();   //获取输入的字符
            // Only single characters are checked, not their position or count, so text such as
            // "1-2" can still be typed; backspace is let through so deleting works.
            if (!Char.IsDigit(e.KeyChar) &&
                (!keyInput.Equals(str_DecimalSeparator))
                && (!keyInput.Equals(str_GroupSeparator))
                && (!keyInput.Equals(str_NegativeSign))
                && e.KeyChar != '\b')
            {
                e.Handled = true;
            }
        }
    }
}
