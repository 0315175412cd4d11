/*
 * Shows a preferences dialog for the dome controller: the serial port, the COM port naming style,
 * and whether a shutter motor is fitted. On Load, the controls are filled from the creator's
 * settings. Filling the port list builds a PortEnumerator that tries to open each port. Choosing a
 * radio button writes the naming style into the working settings at once and builds the port list
 * again. Clicking OK sets a flag, and only then does the EditedSettings getter copy the control
 * values back into the settings and return them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace EVTARIX.DDW
{
	/// <summary>
	/// Summary description for SetupDialog.
	/// </summary>
	public class FormSetupDialog : System.Windows.Forms.Form
	{
		#region Development time debug support
		private const string csDbg = "DDW Setup Dialog";
		/// <summary>
		/// Load fills this with the firmware version, so a version of 2 reads "DDW Firmware
		/// version: 2".
		/// </summary>
		private const string csFirmwareTemplate = "DDW Firmware version: {0}";
		/// <summary>
		/// Both placeholders can appear in the combo, and PopulateSettingsFromControls checks the
		/// text against them so neither is saved as a port name.
		/// </summary>
		private const string csNoPorts = "(no ports)";
		private const string csPortError = "(error)";
		#endregion Development time debug support

		private System.Windows.Forms.ComboBox comboPort;
		private System.Windows.Forms.Label labelFirmwareVersion;
		private System.Windows.Forms.GroupBox groupNamingConvention;
		private System.Windows.Forms.RadioButton radioCommLegacy;
		private System.Windows.Forms.RadioButton radioCommUNC;
		private System.Windows.Forms.ToolTip toolTipSetupDialog;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Gives the initial settings, the connection state and the firmware version; Dispose sets
		/// it to null.
		/// </summary>
		private DigitalDomeWorks m_Parent = null;
		/// <summary>
		/// Working settings; the radio handlers write to them before OK is clicked, and
		/// PopulatePortList reads the naming style from them.
		/// </summary>
		private DigitalDomeWorks.Settings m_EditedSettings;
		/// <summary>
		/// Checked by the EditedSettings getter; only buttonOK_Click sets it to true.
		/// </summary>
		private bool bDataValid = false;
		private System.Windows.Forms.Button buttonAbout;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.CheckBox checkShutterMotor;

		/// <summary>
		/// bDataValid stays false until OK is clicked, and EditedSettings cannot be read before
		/// that.
		/// </summary>
		public FormSetupDialog(DigitalDomeWorks Creator)
		{
			InitializeComponent();
			m_Parent = Creator;
			m_EditedSettings = m_Parent.m_Settings;
			bDataValid = false;
		}

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				m_Parent = null;	// release our only reference to the parent
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.comboPort = new System.Windows.Forms.ComboBox();
			this.labelFirmwareVersion = new System.Windows.Forms.Label();
			this.groupNamingConvention = new System.Windows.Forms.GroupBox();
			this.radioCommUNC = new System.Windows.Forms.RadioButton();
			this.radioCommLegacy = new System.Windows.Forms.RadioButton();
			this.toolTipSetupDialog = new System.Windows.Forms.ToolTip(this.components);
			this.buttonAbout = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkShutterMotor = new System.Windows.Forms.CheckBox();
			this.groupNamingConvention.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboPort
			// 
			this.comboPort.Location = new System.Drawing.Point(8, 72);
			this.comboPort.Name = "comboPort";
			this.comboPort.Size = new System.Drawing.Size(121, 21);
			this.comboPort.TabIndex = 0;
			this.comboPort.Text = "Select Port...";
			this.toolTipSetupDialog.SetToolTip(this.comboPort, "Select the serial port where Digital DomeWorks is attached, from the list of ava" +
				"ilable ports.");
			// 
			// labelFirmwareVersion
			// 
			this.labelFirmwareVersion.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.labelFirmwareVersion.Location = new System.Drawing.Point(-8, 160);
			this.labelFirmwareVersion.Name = "labelFirmwareVersion";
			this.labelFirmwareVersion.Size = new System.Drawing.Size(256, 16);
			this.labelFirmwareVersion.TabIndex = 1;
			this.labelFirmwareVersion.Text = "DDW Firmware Version: (unknown, disconnected)";
			this.labelFirmwareVersion.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// groupNamingConvention
			// 
			this.groupNamingConvention.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.radioCommUNC,
																								this.radioCommLegacy,
																								this.comboPort});
			this.groupNamingConvention.Location = new System.Drawing.Point(8, 8);
			this.groupNamingConvention.Name = "groupNamingConvention";
			this.groupNamingConvention.Size = new System.Drawing.Size(136, 104);
			this.groupNamingConvention.TabIndex = 2;
			this.groupNamingConvention.TabStop = false;
			this.groupNamingConvention.Text = "Serial Device";
			this.toolTipSetupDialog.SetToolTip(this.groupNamingConvention, "Specify the device naming convention for serial (COM) ports on your system");
			// 
			// radioCommUNC
			// 
			this.radioCommUNC.Location = new System.Drawing.Point(8, 40);
			this.radioCommUNC.Name = "radioCommUNC";
			this.radioCommUNC.TabIndex = 1;
			this.radioCommUNC.Text = "\\\\.\\COMx (UNC)";
			this.toolTipSetupDialog.SetToolTip(this.radioCommUNC, "Windows 2000 and later systems can use Universal Naming Convention to access the " +
				"COM ports. This is required by some USB-to-Serial adapters and networked serial " +
				"devices.");
			this.radioCommUNC.CheckedChanged += new System.EventHandler(this.radioCommUNC_CheckedChanged);
			// 
			// radioCommLegacy
			// 
			this.radioCommLegacy.Location = new System.Drawing.Point(8, 16);
			this.radioCommLegacy.Name = "radioCommLegacy";
			this.radioCommLegacy.TabIndex = 0;
			this.radioCommLegacy.Text = "COMx: (legacy)";
			this.toolTipSetupDialog.SetToolTip(this.radioCommLegacy, "Select \'Legacy\' to use the standard device naming convention. If in doubt, use thi" +
				"s option.");
			this.radioCommLegacy.CheckedChanged += new System.EventHandler(this.radioCommLegacy_CheckedChanged);
			// 
			// toolTipSetupDialog
			// 
			this.toolTipSetupDialog.AutoPopDelay = 8500;
			this.toolTipSetupDialog.InitialDelay = 500;
			this.toolTipSetupDialog.ReshowDelay = 100;
			// 
			// buttonAbout
			// 
			this.buttonAbout.Location = new System.Drawing.Point(160, 80);
			this.buttonAbout.Name = "buttonAbout";
			this.buttonAbout.TabIndex = 3;
			this.buttonAbout.Text = "About...";
			this.toolTipSetupDialog.SetToolTip(this.buttonAbout, "View product information.");
			this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(160, 16);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.toolTipSetupDialog.SetToolTip(this.buttonOK, "Click the OK button to save these settings and begin using them.");
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(160, 48);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.toolTipSetupDialog.SetToolTip(this.buttonCancel, "Click Cancel to reject these settings and use the original unmodified settings.");
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// checkShutterMotor
			// 
			this.checkShutterMotor.Location = new System.Drawing.Point(8, 128);
			this.checkShutterMotor.Name = "checkShutterMotor";
			this.checkShutterMotor.Size = new System.Drawing.Size(152, 24);
			this.checkShutterMotor.TabIndex = 6;
			this.checkShutterMotor.Text = "Shutter Motor Installed?";
			// 
			// FormSetupDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(250, 184);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.checkShutterMotor,
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.buttonAbout,
																		  this.groupNamingConvention,
																		  this.labelFirmwareVersion});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormSetupDialog";
			this.Text = "Digital DomeWorks Preferences";
			this.Load += new System.EventHandler(this.SetupDialog_Load);
			this.groupNamingConvention.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		/// <summary>
		/// m_Parent is read here without a null check, so the dialog needs a creator.
		/// </summary>
		private void SetupDialog_Load(object sender, System.EventArgs e)
		{
			// This fills the port list and then sets the radio buttons, and setting them fills the
			// list again through the handler.
			PopulateControlsFromSettings();
			// Display the version info.
			if (m_Parent.Connected)
			{
				this.labelFirmwareVersion.Text = string.Format(csFirmwareTemplate,  m_Parent.FirmwareVersion);
			}
			else
			{
				this.labelFirmwareVersion.Text = string.Format(csFirmwareTemplate,  "(unknown, disconnected)");
			}
		}

		#region User Interface Event Handlers
		private void radioCommLegacy_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioCommLegacy.Checked)
			{
				// The naming style has to be stored before PopulatePortList, which reads it to
				// choose the port name format. The Checked test ignores the event raised for the
				// button that is being cleared.
				m_EditedSettings.eDeviceNamingConvention = GaldeVel.PortEnumerator.DeviceNamingConvention.Legacy;
				PopulatePortList();
			}
		}

		private void radioCommUNC_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioCommUNC.Checked)
			{
				m_EditedSettings.eDeviceNamingConvention = GaldeVel.PortEnumerator.DeviceNamingConvention.UNC;
				PopulatePortList();
			}
		}

		#endregion User Interface Event Handlers

		/// <summary>
		/// Each call builds a new PortEnumerator whose PortList tries every port, which can be
		/// slow, so the wait cursor is shown while it runs.
		/// </summary>
		private void PopulatePortList()
		{
			// Disable update of the combobox
			comboPort.BeginUpdate();
			this.Cursor = Cursors.WaitCursor;

			// Delete anything that might already be there
			comboPort.Items.Clear();

			// Enumerate the available ports
			try
			{
				GaldeVel.PortEnumerator PortEnumerate = new GaldeVel.PortEnumerator();
				PortEnumerate.NamingConvention = m_EditedSettings.eDeviceNamingConvention;
				ArrayList PortList = PortEnumerate.PortList;

				// Also, always add the existing port before you enumerate them. This deals with inacessible ports
				if (m_Parent != null && m_Parent.Connected)
				{
					// If the connected port also opens during the check, it is listed twice;
					// IndexOf below finds the first entry.
					comboPort.Items.Add(this.m_EditedSettings.port);
				}

				// Copy the list of ports into our combobox for the user.
				foreach (string PortName in PortList)
				{
					comboPort.Items.Add(PortName);
				}

				// Handle the case where no ports were enumerated
				if (comboPort.Items.Count == 0)
				{
					// The placeholder keeps the count above zero, so index 0 below is always
					// valid.
					comboPort.Items.Add(csNoPorts);
				}

				// Highlight the earlier setting
				int iSelectedIndex = comboPort.Items.IndexOf(this.m_EditedSettings.port); 
				// With a stored port of "COM9:" that is not in the list, IndexOf returns -1, so
				// item 0 is selected instead.
				if (iSelectedIndex >=0)
				{
					comboPort.SelectedIndex = iSelectedIndex;
				}
				else
				{
					comboPort.SelectedIndex = 0;
				}
			}
			catch (Exception)
			{
				// The catch swallows the failure, so EndUpdate and the cursor reset below still
				// run.
				comboPort.Items.Add(csPortError);
			}

			// Enable the list update
			comboPort.EndUpdate();
			// The cursor is reset here, after the try, so it happens both on success and after the
			// catch.
			this.Cursor = Cursors.Default;
		}
	
		private void buttonAbout_Click(object sender, System.EventArgs e)
		{
			 AboutBox	dlgAbout = new AboutBox();
			// Show opens the About box without blocking, so the setup dialog stays open and
			// usable.
			dlgAbout.Show();
		}

		#region Windows Message Pump Handlers
		/// <summary>
		/// The button's DialogResult closes a modal dialog on its own; the flag is what allows
		/// EditedSettings to be read.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			bDataValid = true;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Clearing the flag makes any later read of EditedSettings throw.
			bDataValid = false;
			this.Close();
		}
		#endregion Windows Message Pump Handlers


		#region Getters and Setters
		/// <summary>
		/// Each read copies the controls into the settings again. Setting the value clears the flag
		/// and probes the ports again.
		/// </summary>
		public DigitalDomeWorks.Settings EditedSettings
		{
			get
			{
				if (bDataValid)
				{
					// The copy happens on every read, so the returned settings match what the
					// controls show when it is read.
					PopulateSettingsFromControls();
					return m_EditedSettings;
				}
				else
				{
					throw new InvalidOperationException("The settings may not be read until the user clicks OK");
				}
			}
			set
			{
				// The controls are filled again from the new value, which checks the ports again.
				m_EditedSettings = value;
				bDataValid = false;
				PopulateControlsFromSettings();
			}
		}
		#endregion Getters and Setters

		#region Initialization and Reading of Member Variables from User Interface
		private void PopulateControlsFromSettings()
		{
			PopulatePortList();
			// Checking a radio button here raises its CheckedChanged handler, which fills the port
			// list a second time.
			switch (m_EditedSettings.eDeviceNamingConvention)
			{
				case GaldeVel.PortEnumerator.DeviceNamingConvention.Legacy:
					radioCommLegacy.Checked = true;
					radioCommUNC.Checked = false;
					break;
				case GaldeVel.PortEnumerator.DeviceNamingConvention.UNC:
					radioCommLegacy.Checked = false;
					radioCommUNC.Checked = true;
					break;
			}
			// The check box only shows the stored value; the value is changed only in
			// PopulateSettingsFromControls.
			checkShutterMotor.Checked = m_EditedSettings.bShutterMotorInstalled;
		}

		private void PopulateSettingsFromControls()
		{
			// The combo text is taken as it is, so a typed name is stored too; a placeholder entry
			// such as "(no ports)" keeps the earlier port.
			if (comboPort.Text != csNoPorts && comboPort.Text != csPortError)
				m_EditedSettings.port = comboPort.Text;
			// The two buttons share a group box, so only one can be checked; if neither is, the
			// stored style is kept.
			if (radioCommLegacy.Checked)
			{
				m_EditedSettings.eDeviceNamingConvention = GaldeVel.PortEnumerator.DeviceNamingConvention.Legacy;
			}
			if (radioCommUNC.Checked)
			{
				m_EditedSettings.eDeviceNamingConvention = GaldeVel.PortEnumerator.DeviceNamingConvention.UNC;
			}
			m_EditedSettings.bShutterMotorInstalled = checkShutterMotor.Checked;
		}
		#endregion Initialization and Reading of Member Variables from User Interface
	}
}
