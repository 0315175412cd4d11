using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using ASCOM.Standards;

namespace ASCOM.Controls
{
	/// <summary>
	/// Drop-down list of the drivers registered for a device class (the keys
	/// HKEY_LOCAL_MACHINE\SOFTWARE\ASCOM\&lt;class&gt; Drivers\&lt;ProgID&gt;, default value = description),
	/// with a Properties... button that opens the chosen driver's setup dialog.
	/// </summary>
	public class Chooser : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox comboDrivers;
		private System.Windows.Forms.Button buttonProperties;
		private DriverClass m_eDeviceClass = DriverClass.Telescope;

		/// <summary>
		/// One registered driver: shown by its description, chosen by its ProgID.
		/// </summary>
		private class DriverEntry
		{
			public string ProgID;
			public string Description;
			public override string ToString() { return Description; }
		}

		public Chooser()
		{
			this.comboDrivers = new System.Windows.Forms.ComboBox();
			this.buttonProperties = new System.Windows.Forms.Button();
			this.comboDrivers.DropDownStyle = ComboBoxStyle.DropDownList;
			this.buttonProperties.Size = new Size(80, 23);
			this.buttonProperties.Text = "Properties...";
			this.buttonProperties.Click += new EventHandler(this.buttonProperties_Click);
			this.Controls.Add(this.comboDrivers);
			this.Controls.Add(this.buttonProperties);
			this.Size = new Size(234, 24);
			FillDriverList();
		}

		/// <summary>
		/// The list takes the width that the button leaves.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			comboDrivers.SetBounds(0, 0, Math.Max(20, Width - buttonProperties.Width - 4), comboDrivers.Height);
			buttonProperties.Location = new Point(Width - buttonProperties.Width, 0);
		}

		public DriverClass DeviceClass
		{
			get { return m_eDeviceClass; }
			set { m_eDeviceClass = value; FillDriverList(); }
		}

		/// <summary>
		/// The chosen driver's ProgID, "" when none is chosen.
		/// </summary>
		public string DeviceID
		{
			get
			{
				DriverEntry entry = comboDrivers.SelectedItem as DriverEntry;
				return entry == null ? "" : entry.ProgID;
			}
			set
			{
				comboDrivers.SelectedIndex = -1;
				foreach (DriverEntry entry in comboDrivers.Items)
					if (string.Equals(entry.ProgID, value, StringComparison.OrdinalIgnoreCase))
						comboDrivers.SelectedItem = entry;
			}
		}

		private void FillDriverList()
		{
			comboDrivers.Items.Clear();
			using (RegistryKey keyDrivers = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ASCOM\" + m_eDeviceClass + " Drivers"))
			{
				if (keyDrivers != null)
				{
					foreach (string strProgID in keyDrivers.GetSubKeyNames())
					{
						DriverEntry entry = new DriverEntry();
						entry.ProgID = strProgID;
						using (RegistryKey keyDriver = keyDrivers.OpenSubKey(strProgID))
							entry.Description = keyDriver.GetValue("", strProgID).ToString();
						comboDrivers.Items.Add(entry);
					}
				}
			}
			if (comboDrivers.Items.Count > 0)
				comboDrivers.SelectedIndex = 0;
		}

		private void buttonProperties_Click(object sender, EventArgs e)
		{
			if (DeviceID.Length == 0)
				return;
			LateBoundDriver driver = new LateBoundDriver(DeviceID);
			driver.InvokeMethod("SetupDialog");
		}
	}
}
