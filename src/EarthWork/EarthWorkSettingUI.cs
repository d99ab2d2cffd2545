/*
 * Builds a small dialog around a property grid bound to the given EO_Setting, with an OK button
 * that closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRio.EarthWork
{
	/// <summary>
	/// 土方计算参数设置: the earthwork settings in a property grid; the values are edited in place.
	/// </summary>
	public class EarthWorkSettingUI : Form
	{
		public PropertyGrid SettingGrid = new PropertyGrid();
		public Button cmdOK = new Button();

		public EarthWorkSettingUI(EO_Setting oSetting)
		{
			this.Text = BelriRio.Properties.Resources.str_EarthWorkSettingUI_Title;
			this.ClientSize = new Size(360, 480);
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;

			SettingGrid.Dock = DockStyle.Fill;
			SettingGrid.PropertySort = PropertySort.NoSort;
			SettingGrid.SelectedObject = oSetting;

			cmdOK.Text = "OK";
			cmdOK.Dock = DockStyle.Bottom;
			cmdOK.DialogResult = DialogResult.OK;

			// Added first, the grid gets index 0 and is docked last, so Fill takes only the room
			// left above the bottom-docked button.
			this.Controls.Add(SettingGrid);
			this.Controls.Add(cmdOK);
			this.AcceptButton = cmdOK;
		}
	}
}
