/*
 * The main window lets the user pick a device class, which is pushed into the ASCOM chooser
 * control, then pick a driver there and press Open. Opening dispatches on the chooser's class and
 * ID: domes and telescopes get their own forms, and any other class gets a driver-info form built
 * through DriverFactory. On load the combo is filled from the DriverClass names and the change
 * handler is called directly, so the chooser and combo agree from the start. The Tests menu
 * exercises the legacy dome chooser and a call by name on a telescope's LBD member.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using ASCOM.Controls;
using ASCOM.Standards;
using ASCOM.Devices;

namespace GaldeVel.ASCOMDemoApp
{
	/// <summary>
	/// Demo ASCOM application.
	/// </summary>
	/// <remarks>This program is intended to demonstrate any .NET language's ability
	/// to get ASCOM dispatch behaving.</remarks>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuTests;
		private System.Windows.Forms.MenuItem menuTestsChooseDome;
		private System.Windows.Forms.MenuItem menuTestsChooseDomePreselect;
		private System.Windows.Forms.ToolTip tooltip1;
		private System.Windows.Forms.GroupBox groupChooser;
		private System.Windows.Forms.ComboBox comboDeviceClass;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.LinkLabel linkGaldeVel;
		private ASCOM.Controls.Chooser ctlChooser;
		private System.Windows.Forms.MenuItem menuTestNotImplemented;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuTests = new System.Windows.Forms.MenuItem();
			this.menuTestsChooseDome = new System.Windows.Forms.MenuItem();
			this.menuTestsChooseDomePreselect = new System.Windows.Forms.MenuItem();
			this.tooltip1 = new System.Windows.Forms.ToolTip(this.components);
			this.ctlChooser = new ASCOM.Controls.Chooser();
			this.groupChooser = new System.Windows.Forms.GroupBox();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.comboDeviceClass = new System.Windows.Forms.ComboBox();
			this.linkGaldeVel = new System.Windows.Forms.LinkLabel();
			this.menuTestNotImplemented = new System.Windows.Forms.MenuItem();
			this.groupChooser.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuTests});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.Text = "File";
			// 
			// menuTests
			// 
			this.menuTests.Index = 1;
			this.menuTests.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuTestsChooseDome,
            this.menuTestsChooseDomePreselect,
            this.menuTestNotImplemented});
			this.menuTests.Text = "Tests";
			// 
			// menuTestsChooseDome
			// 
			this.menuTestsChooseDome.Index = 0;
			this.menuTestsChooseDome.Text = "Legacy Chooser (Dome)";
			this.menuTestsChooseDome.Click += new System.EventHandler(this.menuTestsChooseDome_Click);
			// 
			// menuTestsChooseDomePreselect
			// 
			this.menuTestsChooseDomePreselect.Index = 1;
			this.menuTestsChooseDomePreselect.Text = "Legacy Chooser (Dome, preselect)";
			this.menuTestsChooseDomePreselect.Click += new System.EventHandler(this.menuTestsChooseDomePreselect_Click);
			// 
			// ctlChooser
			// 
			this.ctlChooser.DeviceClass = ASCOM.Standards.DriverClass.Telescope;
			this.ctlChooser.DeviceID = "";
			this.ctlChooser.Location = new System.Drawing.Point(8, 64);
			this.ctlChooser.Name = "ctlChooser";
			this.ctlChooser.Size = new System.Drawing.Size(344, 104);
			this.ctlChooser.TabIndex = 4;
			this.tooltip1.SetToolTip(this.ctlChooser, "Select your desired device from the drop-down list and (if necessary) click the " +
                    "Properties... button to configure it.");
			// 
			// groupChooser
			// 
			this.groupChooser.Controls.Add(this.ctlChooser);
			this.groupChooser.Controls.Add(this.buttonOpen);
			this.groupChooser.Controls.Add(this.comboDeviceClass);
			this.groupChooser.Location = new System.Drawing.Point(8, 8);
			this.groupChooser.Name = "groupChooser";
			this.groupChooser.Size = new System.Drawing.Size(360, 176);
			this.groupChooser.TabIndex = 0;
			this.groupChooser.TabStop = false;
			this.groupChooser.Text = "Choose Driver";
			// 
			// buttonOpen
			// 
			this.buttonOpen.Location = new System.Drawing.Point(272, 24);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.TabIndex = 3;
			this.buttonOpen.Text = "Open...";
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// comboDeviceClass
			// 
			this.comboDeviceClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDeviceClass.ItemHeight = 13;
			this.comboDeviceClass.Location = new System.Drawing.Point(16, 24);
			this.comboDeviceClass.Name = "comboDeviceClass";
			this.comboDeviceClass.Size = new System.Drawing.Size(121, 21);
			this.comboDeviceClass.TabIndex = 0;
			this.comboDeviceClass.SelectionChangeCommitted += new System.EventHandler(this.comboDeviceClass_SelectionChangeCommitted);
			// 
			// linkGaldeVel
			// 
			this.linkGaldeVel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkGaldeVel.CausesValidation = false;
			this.linkGaldeVel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.linkGaldeVel.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkGaldeVel.ForeColor = System.Drawing.Color.DarkRed;
			this.linkGaldeVel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkGaldeVel.LinkColor = System.Drawing.Color.DarkRed;
			this.linkGaldeVel.Location = new System.Drawing.Point(192, 184);
			this.linkGaldeVel.Name = "linkGaldeVel";
			this.linkGaldeVel.Size = new System.Drawing.Size(184, 24);
			this.linkGaldeVel.TabIndex = 10;
			this.linkGaldeVel.TabStop = true;
			this.linkGaldeVel.Text = "Redwing Studio";
			this.linkGaldeVel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.linkGaldeVel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGaldeVel_LinkClicked);
			// 
			// menuTestNotImplemented
			// 
			this.menuTestNotImplemented.Index = 2;
			this.menuTestNotImplemented.Text = "NotImplemented Exception";
			this.menuTestNotImplemented.Click += new System.EventHandler(this.menuTestNotImplemented_Click);
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 209);
			this.Controls.Add(this.linkGaldeVel);
			this.Controls.Add(this.groupChooser);
			this.Menu = this.mainMenu1;
			this.Name = "FormMain";
			this.Text = "ASCOM .NET Demo Application";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.groupChooser.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Application.Run starts the message loop on this STA thread and returns only when the
			// main form closes.
			Application.Run(new FormMain());
		}

        private void menuTestsChooseDome_Click(object sender, EventArgs e)
        {
            Dome theDome = new ASCOM.Devices.Dome();
            theDome.Choose();
        }

        private void menuTestsChooseDomePreselect_Click(object sender, EventArgs e)
        {
            Dome theDome = new ASCOM.Devices.Dome();
            // Passing a driver ID makes the legacy chooser open with that dome preselected, unlike
            // the plain Choose() call above.
            theDome.Choose("DomeSim.Dome");
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
			// Initialize combos and the controls: we need something 
			// sensible in them at all times.
			comboDeviceClass.Items.Clear();
			comboDeviceClass.Items.AddRange(Enum.GetNames(typeof(DriverClass)));
			comboDeviceClass.SelectedIndex = 0;

			// Setting SelectedIndex in code does not raise SelectionChangeCommitted, which fires
			// only on user changes, so the handler is called by hand; it ignores sender and e, so
			// nulls are fine.
			comboDeviceClass_SelectionChangeCommitted(null, null);
        }

		private void comboDeviceClass_SelectionChangeCommitted(object sender, EventArgs e)
		{
			string strSelectedItem = comboDeviceClass.SelectedItem.ToString();
			DriverClass eSelectedDeviceClass;

			// The combo holds the exact enum names, so this parse round-trips to the same
			// DriverClass value.
			eSelectedDeviceClass = (DriverClass) Enum.Parse(typeof(DriverClass), strSelectedItem, true);

			ctlChooser.DeviceClass = eSelectedDeviceClass;
		}

        private void buttonOpen_Click(object sender, EventArgs e)
        {
			string		strDriverID;
			Form		formOpenedDevice;

			strDriverID = ctlChooser.DeviceID;

			// Dome and Telescope forms each build their own device object from the ID; the default
			// path creates a driver through DriverFactory and shows only its driver information.
			switch (ctlChooser.DeviceClass)
			{
				case DriverClass.Dome:
					formOpenedDevice = new FormDomeV1(strDriverID);
					formOpenedDevice.Show();
					break;

				case DriverClass.Telescope:
					FormTelescopeV1 formTelescopeV1;
					formTelescopeV1 = new FormTelescopeV1(strDriverID);
					formTelescopeV1.Show();
					break;

				default:
					{
						IASCOMDriver theDriver;
						theDriver = DriverFactory.CreateDriver(strDriverID);

						formOpenedDevice = new FormDriverInfo(theDriver);
						formOpenedDevice.Show();
					}
					break;
			}
        }

        private void linkGaldeVel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://redwing-studio.example");
        }

        private void menuTestNotImplemented_Click(object sender, EventArgs e)
        {
            LegacyDriver LBD_Test = new Telescope("ScopeSim.Telescope");
            LBD_Test.LBD.InvokeMethod("NonExistentMethod");
        }
	}
}
