/*
 * Builds the WinForms editors for one corridor label row (two check boxes, two feature-line combo
 * boxes and four text boxes) and writes each accepted edit straight back to the CorridorLabel
 * passed in. The controls are public so the caller can place them, and the name handlers expect
 * the name box to sit directly inside a ListView. A text box is checked only when its text was
 * modified. The parsed value is stored if it passes its range check, and the box is then rewritten
 * from the label so refused input reverts. While a check box is ticked, it pins the start or end
 * station to the alignment's limit and disables the matching text box.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Drawing;
using Autodesk.AutoCAD.Interop;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using BelriRio.Properties;

namespace BelriRio.Tools.Corridor.CorridorLabel
{
    /// -----------------------------------------------------------------
    /// Namespace:      BelriRio.Tools.Corridor.CorridorLabel
    /// Class:          LabelControl
    /// Description:    create and handle labels components: list view row with start station, end station, featureline1 ...
    /// -----------------------------------------------------------------
    public class LabelControl
    {
        /// <summary>
        /// Read and written by every handler; assigned only in the constructor.
        /// </summary>
        private CorridorLabel m_clInst;

        public System.Windows.Forms.CheckBox m_chbSSCheck;
        public System.Windows.Forms.CheckBox m_chbESCheck;
        public System.Windows.Forms.ComboBox m_cobFL1;
        public System.Windows.Forms.ComboBox m_cobFL2;
        public System.Windows.Forms.TextBox m_tbLName;
        public System.Windows.Forms.TextBox m_tbIncrement;
        public System.Windows.Forms.TextBox m_tbSStation;
        public System.Windows.Forms.TextBox m_tbEStation;
        #region functions
        public LabelControl(CorridorLabel inst)
        {
            m_clInst = inst;
            //
            // m_chbSSCheck
            //
            m_chbSSCheck = new System.Windows.Forms.CheckBox();
            // Checked is set before CheckedChanged is subscribed, so building the row does not
            // fire the handler and overwrite the label's start station.
            m_chbSSCheck.Checked = inst.SSCheck;
            m_chbSSCheck.CheckedChanged += new System.EventHandler(this.SSCheck_CheckedChanged);
            //
            // m_chbESCheck
            //
            m_chbESCheck = new System.Windows.Forms.CheckBox();
            m_chbESCheck.Checked = inst.ESCheck;
            m_chbESCheck.CheckedChanged += new System.EventHandler(this.ESCheck_CheckedChanged);
            //
            // m_cobFL1
            //
            m_cobFL1 = new System.Windows.Forms.ComboBox();
            // DropDownList blocks free typing, so Text in the selection handlers is the selected
            // item's text, or empty when nothing is selected.
            m_cobFL1.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cobFL1.SelectedIndexChanged += new System.EventHandler(this.FL1_SelectedIndexChanged);
            //
            // m_cobFL2
            //
            m_cobFL2 = new System.Windows.Forms.ComboBox();
            m_cobFL2.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cobFL2.SelectedIndexChanged += new System.EventHandler(this.FL2_SelectedIndexChanged);
            //
            // m_tbLName
            //
            m_tbLName = new System.Windows.Forms.TextBox();
            // Validating commits the name to the label; Validated then copies it into the ListView
            // row's second column.
            m_tbLName.Validating += new System.ComponentModel.CancelEventHandler(this.m_tbLName_Validating);
            m_tbLName.Validated += new EventHandler(m_tbLName_Validated);
            //
            // m_tbIncrement
            //
            m_tbIncrement = new System.Windows.Forms.TextBox();
            m_tbIncrement.Validating += new System.ComponentModel.CancelEventHandler(this.m_tbIncrement_Validating);
            //
            // m_tbSStation
            //
            m_tbSStation = new System.Windows.Forms.TextBox();
            // Starts disabled when its check box is ticked, matching what the CheckedChanged
            // handler does later.
            m_tbSStation.Enabled = !m_chbSSCheck.Checked;
            m_tbSStation.Validating += new System.ComponentModel.CancelEventHandler(this.m_tbSStation_Validating);
            //
            // m_tbEStation
            //
            m_tbEStation = new System.Windows.Forms.TextBox();
            m_tbEStation.Enabled = !m_chbESCheck.Checked;
            m_tbEStation.Validating += new System.ComponentModel.CancelEventHandler(this.m_tbEStation_Validating);
        }

        /// <summary>
        /// Finds the row under the edit box by testing the box's centre point against each item's
        /// SubItems[1] bounds, then shows the label's current name there. The first matching row
        /// wins.
        /// </summary>
        void m_tbLName_Validated(object sender, EventArgs e)
        {
            System.Windows.Forms.TextBox edit = (System.Windows.Forms.TextBox)sender;
            // A box with no parent casts to null and is skipped; a parent of any other type makes
            // this cast throw.
            System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)edit.Parent;
            if (lv != null)
            {
                // Integer midpoint: for Top 20 and Bottom 37, y = 17 / 2 + 20 = 28.
                int y = (edit.Bottom - edit.Top) / 2 + edit.Top;
                int x = (edit.Right - edit.Left) / 2 + edit.Left;
                Point p = new Point(x, y);
                foreach (System.Windows.Forms.ListViewItem lvi in lv.Items)
                {
                    if (lvi.SubItems[1].Bounds.Contains(p))
                    {
                        lvi.SubItems[1].Text = this.m_clInst.LabelName;
                        break;
                    }
                }
            }
        }

        private void m_tbLName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.TextBox edit = (System.Windows.Forms.TextBox)sender;
            System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)edit.Parent;
            // Unchanged text skips the check, so tabbing through the field does not re-validate
            // it.
            if (!edit.Modified)
            {
                return;
            }
            string tmpLabelName = edit.Text;
            bool isDuplicate = false;
            // Other labels are excluded by reference, so the label's own current name never counts
            // as a duplicate. The == comparison is case-sensitive, so "Road" and "road" can
            // coexist.
            foreach (CorridorLabel corLabel in m_clInst.MainInst.LabelList)
            {
                if (corLabel != m_clInst && tmpLabelName == corLabel.LabelName)
                {
                    isDuplicate = true;
                    break;
                }
            }
            // A duplicate is refused without setting e.Cancel, so focus can still leave the box.
            // Both branches then rewrite the box from LabelName, which reverts a refused name.
            if (isDuplicate)
            {
                C13NApplication.MessageBox(Resources.ErrorDupLabName);
            }
            else
            {
                m_clInst.LabelName = tmpLabelName;
            }
            ((TextBox)sender).Text = m_clInst.LabelName;
            ((TextBox)sender).Refresh();
            
        }

        private void m_tbIncrement_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!((TextBox)sender).Modified)
            {
                return;
            }
            try
            {
                double tIncrement;
                string texttmp = ((TextBox)sender).Text;
                tIncrement = Convert.ToDouble(texttmp);
                // validation
                if (tIncrement <= 0)
                {
                    // Zero and negative increments are refused with a message, keep the previous
                    // increment, and do not hold focus.
                    C13NApplication.MessageBox(Resources.ErrorInvalidValue);
                    
                }
                else
                {
                    ((CorridorLabel)this.m_clInst).Increment = tIncrement;
                }
            }
            catch (System.Exception ex)
            {
                // Unreadable text sets e.Cancel, keeping focus in the box. Its text is still reset
                // to the stored increment formatted with "F", so 2.5 shows as 2.50 under a culture
                // with two default decimals.
                C13NApplication.MessageBox(ex.Message);
                e.Cancel = true;
            }
            ((TextBox)sender).Text = ((CorridorLabel)this.m_clInst).Increment.ToString("F");
            ((TextBox)sender).Refresh();
        }

        private void m_tbEStation_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!((TextBox)sender).Modified)
            {
                return;
            }
            try
            {
                double tEndStation;
                string strTmp = ((TextBox)sender).Text;
                // Text containing "+" is read as a station string by
                // Utilities.StationString2Double; anything else is read as a plain number.
                if (strTmp.Contains("+"))
                {
                    tEndStation = Utilities.StationString2Double(strTmp);
                }
                else
                {
                    tEndStation = Convert.ToDouble(strTmp);
                }
                // Values past the alignment end are clamped rather than refused: with
                // EndingStation 1500, typing 1800 stores 1500.
                if (tEndStation > ((CorridorLabel)this.m_clInst).AlignmentInst.EndingStation)
                {
                    tEndStation = ((CorridorLabel)this.m_clInst).AlignmentInst.EndingStation;
                }
                // The check runs after clamping, so it tests the clamped value. A result below the
                // current start station is refused and EndStation stays unchanged: with
                // StartStation 200, typing 100 only shows a message.
                if (tEndStation < ((CorridorLabel)this.m_clInst).StartStation)
                {
                    C13NApplication.MessageBox(Resources.ErrorInvalidValue);
                }
                else
                {
                    ((CorridorLabel)this.m_clInst).EndStation = tEndStation;
                }
            }
            catch (System.Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
                e.Cancel = true;
            }
            // Redisplays the stored EndStation in the drawing's station format, whether the input
            // was accepted, clamped, refused or unreadable.
            string text = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings, ((CorridorLabel)this.m_clInst).EndStation);
            ((TextBox)sender).Text = text;
            ((TextBox)sender).Refresh();
        }

        private void m_tbSStation_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!((TextBox)sender).Modified)
            {
                return;
            }
            try
            {
                double tStartStation;
                string strTmp = ((TextBox)sender).Text;
                if (strTmp.Contains("+"))
                {
                    tStartStation = Utilities.StationString2Double(strTmp);
                }
                else
                {
                    tStartStation = Convert.ToDouble(strTmp);
                }
                // Mirrors the end-station check: values before StartingStation are raised to it,
                // and a value past the current EndStation is refused.
                if (tStartStation < ((CorridorLabel)this.m_clInst).AlignmentInst.StartingStation)
                {
                    tStartStation = ((CorridorLabel)this.m_clInst).AlignmentInst.StartingStation;
                }
                if (tStartStation > ((CorridorLabel)this.m_clInst).EndStation)
                {
                    C13NApplication.MessageBox(Resources.ErrorInvalidValue);
                }
                else
                {
                    ((CorridorLabel)this.m_clInst).StartStation = tStartStation;
                }
            }
            catch (System.Exception ex)
            {
                C13NApplication.MessageBox(ex.Message);
                e.Cancel = true;
            }
            string text = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings, ((CorridorLabel)this.m_clInst).StartStation);
            ((TextBox)sender).Text = text;
            ((TextBox)sender).Refresh();
        }

        private void FL2_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            System.Windows.Forms.ComboBox cmbtmp = (System.Windows.Forms.ComboBox)sender;
            // Only the text is stored as the feature line id; with DropDownList style this is the
            // selected item's text.
            m_clInst.Featureline2Id = cmbtmp.Text;
        }

        private void FL1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            System.Windows.Forms.ComboBox cmbtmp = (System.Windows.Forms.ComboBox)sender;
            m_clInst.Featureline1Id = cmbtmp.Text;
        }

        private void ESCheck_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox tmpcheck = (System.Windows.Forms.CheckBox)sender;
            m_clInst.ESCheck = tmpcheck.Checked;
            // Ticking pins EndStation to the alignment's EndingStation and shows it in station
            // format. Unticking only re-enables the box, keeping the pinned value until the user
            // edits it.
            if (m_clInst.ESCheck)
            {
                m_tbEStation.Enabled = false;
                m_clInst.EndStation = m_clInst.AlignmentInst.EndingStation;
                m_tbEStation.Text = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings, m_clInst.EndStation);
            }
            else
            {
                m_tbEStation.Enabled = true;
            }
        }

        private void SSCheck_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox tmpcheck = (System.Windows.Forms.CheckBox)sender;
            m_clInst.SSCheck = tmpcheck.Checked;
            // Same as the end-station handler, using the alignment's StartingStation for the start
            // station.
            if (m_clInst.SSCheck)
            {
                m_tbSStation.Enabled = false;
                m_clInst.StartStation = m_clInst.AlignmentInst.StartingStation;
                m_tbSStation.Text = Utilities.DoubleToStationString(C13NApplication.AeccXDocument.Settings.AlignmentSettings.AmbientSettings.StationSettings, m_clInst.StartStation);
            }
            else
            {
                m_tbSStation.Enabled = true;
            }
        }

        #endregion
    }
}
