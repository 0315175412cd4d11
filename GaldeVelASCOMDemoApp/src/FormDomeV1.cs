/*
 * Shows a dome driver in a Windows Forms window and lets the user drive it. The constructor builds
 * the driver from a driver ID through DriverFactory, then enters the Start state, which settles on
 * Connected or Disconnected by reading the driver. A one-second timer polls the driver and updates
 * the LEDs, the labels and the dome picture. If the connection changes by another route, the timer
 * also moves the GUI state to match. The buttons toggle the connection, open a driver information
 * window, and slew to the azimuth in the numeric box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ASCOM.Controls;

namespace GaldeVel.ASCOMDemoApp
{
	public class FormDomeV1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Timer timerRefreshIndicators;
		private System.Windows.Forms.Button buttonInfo;
		private System.Windows.Forms.Button buttonRotate;
		private System.Windows.Forms.NumericUpDown numericAzimuth;
		private System.Windows.Forms.Panel panelStatus;
		private System.Windows.Forms.Label labelAltitude;
		private System.Windows.Forms.Label labelAzimuth;
		private System.Windows.Forms.LinkLabel linkGaldeVel;
		private ASCOM.Controls.LEDRedGreen ledConnected;
		private ASCOM.Controls.LEDRedGreen ledMoving;
		private ASCOM.Controls.LEDRedGreen ledShutter;
		private ASCOM.Controls.LEDRedGreen ledAtHome;
		private ASCOM.Controls.LEDRedGreen ledAtPark;
		private System.Windows.Forms.Panel panel1;
		private Prodige.Drawing.Canvas canvas1;
		private PictureHomeDome pictureHomeDome;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The same object is also cast to IDisposable in Dispose and to IASCOMDriver in
		/// buttonInfo_Click, so the driver must implement those interfaces as well as IDomeV1.
		/// </summary>
		private ASCOM.Standards.IDomeV1 theDome;
		private enum GUIState { Start, Disconnected, Connected, Busy };
		/// <summary>
		/// Start never lasts: GUIStateChange replaces it at once. Busy only disables the Connect
		/// button.
		/// </summary>
		private FormDomeV1.GUIState eGUIState = FormDomeV1.GUIState.Start;

		public FormDomeV1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This constructor always throws after building the controls, so the form must be
			// created with a driver ID.
			throw new ApplicationException("It's not supposed to get here!");
		}
		
		public FormDomeV1(string strDriverID)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			//
			// Setup the dome
			//
			theDome = (ASCOM.Standards.IDomeV1)ASCOM.Standards.DriverFactory.CreateDriver(strDriverID);

			//
			// Setup the initial GUI state
			//
			GUIStateChange(FormDomeV1.GUIState.Start);
		}
		
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();

					if (theDome != null)
						((IDisposable)theDome).Dispose();
				}

			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.timerRefreshIndicators = new System.Windows.Forms.Timer(this.components);
			this.buttonInfo = new System.Windows.Forms.Button();
			this.buttonRotate = new System.Windows.Forms.Button();
			this.numericAzimuth = new System.Windows.Forms.NumericUpDown();
			this.panelStatus = new System.Windows.Forms.Panel();
			this.ledAtPark = new LEDRedGreen();
			this.ledAtHome = new LEDRedGreen();
			this.ledShutter = new LEDRedGreen();
			this.ledMoving = new LEDRedGreen();
			this.ledConnected = new LEDRedGreen();
			this.labelAltitude = new System.Windows.Forms.Label();
			this.labelAzimuth = new System.Windows.Forms.Label();
			this.linkGaldeVel = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.canvas1 = new Prodige.Drawing.Canvas();
			this.pictureHomeDome = new PictureHomeDome();
			((System.ComponentModel.ISupportInitialize)(this.numericAzimuth)).BeginInit();
			this.panelStatus.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureHomeDome)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonConnect
			// 
			this.buttonConnect.Location = new System.Drawing.Point(152, 200);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.TabIndex = 0;
			this.buttonConnect.Text = "Connect";
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// timerRefreshIndicators
			// 
			this.timerRefreshIndicators.Enabled = true;
			this.timerRefreshIndicators.Interval = 1000;
			this.timerRefreshIndicators.Tick += new System.EventHandler(this.timerRefreshIndicators_Tick);
			// 
			// buttonInfo
			// 
			this.buttonInfo.Location = new System.Drawing.Point(152, 240);
			this.buttonInfo.Name = "buttonInfo";
			this.buttonInfo.TabIndex = 0;
			this.buttonInfo.Text = "Driver Info...";
			this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
			// 
			// buttonRotate
			// 
			this.buttonRotate.Location = new System.Drawing.Point(72, 200);
			this.buttonRotate.Name = "buttonRotate";
			this.buttonRotate.TabIndex = 6;
			this.buttonRotate.Text = "Rotate";
			this.buttonRotate.Click += new System.EventHandler(this.buttonRotate_Click);
			// 
			// numericAzimuth
			// 
			this.numericAzimuth.Increment = new System.Decimal(new int[] {
																			  5,
																			  0,
																			  0,
																			  0});
			this.numericAzimuth.Location = new System.Drawing.Point(8, 200);
			this.numericAzimuth.Maximum = new System.Decimal(new int[] {
																		   359,
																		   0,
																		   0,
																		   0});
			this.numericAzimuth.Name = "numericAzimuth";
			this.numericAzimuth.Size = new System.Drawing.Size(56, 20);
			this.numericAzimuth.TabIndex = 7;
			this.numericAzimuth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numericAzimuth.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.numericAzimuth.Value = new System.Decimal(new int[] {
																		 180,
																		 0,
																		 0,
																		 0});
			// 
			// panelStatus
			// 
			this.panelStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelStatus.Controls.Add(this.ledAtPark);
			this.panelStatus.Controls.Add(this.ledAtHome);
			this.panelStatus.Controls.Add(this.ledShutter);
			this.panelStatus.Controls.Add(this.ledMoving);
			this.panelStatus.Controls.Add(this.ledConnected);
			this.panelStatus.Controls.Add(this.labelAltitude);
			this.panelStatus.Controls.Add(this.labelAzimuth);
			this.panelStatus.Location = new System.Drawing.Point(8, 8);
			this.panelStatus.Name = "panelStatus";
			this.panelStatus.Size = new System.Drawing.Size(224, 176);
			this.panelStatus.TabIndex = 8;
			// 
			// ledAtPark
			// 
			this.ledAtPark.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledAtPark.Green = true;
			this.ledAtPark.LabelText = "Parked";
			this.ledAtPark.Location = new System.Drawing.Point(144, 24);
			this.ledAtPark.Name = "ledAtPark";
			this.ledAtPark.Red = false;
			this.ledAtPark.Size = new System.Drawing.Size(80, 16);
			this.ledAtPark.TabIndex = 13;
			// 
			// ledAtHome
			// 
			this.ledAtHome.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledAtHome.Green = true;
			this.ledAtHome.LabelText = "At Home";
			this.ledAtHome.Location = new System.Drawing.Point(144, 8);
			this.ledAtHome.Name = "ledAtHome";
			this.ledAtHome.Red = false;
			this.ledAtHome.Size = new System.Drawing.Size(80, 16);
			this.ledAtHome.TabIndex = 12;
			// 
			// ledShutter
			// 
			this.ledShutter.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledShutter.Green = false;
			this.ledShutter.LabelText = "Shutter Status";
			this.ledShutter.Location = new System.Drawing.Point(8, 40);
			this.ledShutter.Name = "ledShutter";
			this.ledShutter.Red = false;
			this.ledShutter.Size = new System.Drawing.Size(96, 16);
			this.ledShutter.TabIndex = 11;
			// 
			// ledMoving
			// 
			this.ledMoving.Cadence = unchecked((ASCOM.Controls.CadencePattern)0xF0F0F0F0F0F0F0F0);
			this.ledMoving.Green = false;
			this.ledMoving.LabelText = "Moving";
			this.ledMoving.Location = new System.Drawing.Point(8, 24);
			this.ledMoving.Name = "ledMoving";
			this.ledMoving.Red = true;
			this.ledMoving.Size = new System.Drawing.Size(80, 16);
			this.ledMoving.TabIndex = 10;
			// 
			// ledConnected
			// 
			this.ledConnected.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledConnected.Green = true;
			this.ledConnected.LabelText = "Connected";
			this.ledConnected.Location = new System.Drawing.Point(8, 8);
			this.ledConnected.Name = "ledConnected";
			this.ledConnected.Red = false;
			this.ledConnected.Size = new System.Drawing.Size(80, 16);
			this.ledConnected.TabIndex = 9;
			// 
			// labelAltitude
			// 
			this.labelAltitude.Location = new System.Drawing.Point(8, 96);
			this.labelAltitude.Name = "labelAltitude";
			this.labelAltitude.Size = new System.Drawing.Size(200, 16);
			this.labelAltitude.TabIndex = 8;
			this.labelAltitude.Text = "labelAltitude";
			this.labelAltitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelAzimuth
			// 
			this.labelAzimuth.Location = new System.Drawing.Point(8, 120);
			this.labelAzimuth.Name = "labelAzimuth";
			this.labelAzimuth.Size = new System.Drawing.Size(200, 16);
			this.labelAzimuth.TabIndex = 8;
			this.labelAzimuth.Text = "labelAzimuth";
			this.labelAzimuth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// linkGaldeVel
			// 
			this.linkGaldeVel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkGaldeVel.CausesValidation = false;
			this.linkGaldeVel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkGaldeVel.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkGaldeVel.ForeColor = System.Drawing.Color.DarkRed;
			this.linkGaldeVel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkGaldeVel.LinkColor = System.Drawing.Color.DarkRed;
			this.linkGaldeVel.Location = new System.Drawing.Point(352, 296);
			this.linkGaldeVel.Name = "linkGaldeVel";
			this.linkGaldeVel.Size = new System.Drawing.Size(184, 24);
			this.linkGaldeVel.TabIndex = 9;
			this.linkGaldeVel.TabStop = true;
			this.linkGaldeVel.Text = "Blue Heron Labs";
			this.linkGaldeVel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.linkGaldeVel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGaldeVel_LinkClicked);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.canvas1);
			this.panel1.Location = new System.Drawing.Point(240, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(288, 272);
			this.panel1.TabIndex = 10;
			// 
			// canvas1
			// 
			this.canvas1.AllowDrop = true;
			this.canvas1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.canvas1.AutoScrollMargin = new System.Drawing.Size(20, 20);
			this.canvas1.AutoSizePadding = new System.Drawing.Size(20, 20);
			this.canvas1.AutoSizePicture = true;
			this.canvas1.BackColor = System.Drawing.SystemColors.Control;
			this.canvas1.Location = new System.Drawing.Point(8, 8);
			this.canvas1.Name = "canvas1";
			this.canvas1.Picture = this.pictureHomeDome;
			this.canvas1.PictureVerticalAlignment = Prodige.Drawing.VerticalAlignment.Bottom;
			this.canvas1.Size = new System.Drawing.Size(272, 256);
			this.canvas1.TabIndex = 0;
			// 
			// pictureHomeDome
			// 
			this.pictureHomeDome.DomeAzimuth = ((float)(0));
			this.pictureHomeDome.ShutterPercentOpen = 0;
			// 
			// FormDomeV1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 318);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.linkGaldeVel);
			this.Controls.Add(this.panelStatus);
			this.Controls.Add(this.numericAzimuth);
			this.Controls.Add(this.buttonRotate);
			this.Controls.Add(this.buttonConnect);
			this.Controls.Add(this.buttonInfo);
			this.Name = "FormDomeV1";
			this.Text = "ASCOM Dome V1";
			((System.ComponentModel.ISupportInitialize)(this.numericAzimuth)).EndInit();
			this.panelStatus.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureHomeDome)).EndInit();
			this.ResumeLayout(false);

		}

		private void buttonConnect_Click(object sender, System.EventArgs e)
		{
			try
			{

				//
				// Toggle connected state
				//
				theDome.Connected = !theDome.Connected; 
			
			}
			catch (Exception) 
			{
				// The finally block below re-reads Connected, so the button label follows the
				// driver's real state even when the toggle failed. That read is not guarded, so an
				// exception from it still escapes the handler.
				System.Diagnostics.Trace.WriteLine("Exception connecting or disconnecting", "FormDomeV1");
			}
			finally
			{
				//
				// Set the appropriate GUI state
				//
				if (theDome.Connected)
					GUIStateChange(FormDomeV1.GUIState.Connected);
				else
					GUIStateChange(FormDomeV1.GUIState.Disconnected);
			}
		}

		private void timerRefreshIndicators_Tick(object sender, System.EventArgs e)
		{
			bool bConnected;

			//
			// Check connected state
			//
			try 
			{
				bConnected = theDome.Connected;
			}
			catch
			{
				// A driver that cannot report its connection is treated as disconnected for the
				// LED and for the state check below.
				bConnected = false;
			}
			ledConnected.Enabled = bConnected;

			//
			// Maintain GUI state
			//
			switch (eGUIState)
			{
				case FormDomeV1.GUIState.Connected:
					if (!bConnected)
						GUIStateChange(FormDomeV1.GUIState.Disconnected);
					break;

				case FormDomeV1.GUIState.Disconnected:
					if (bConnected)
						GUIStateChange(FormDomeV1.GUIState.Connected);
					break;

			}

			//
			// Refresh moving (slewing) property
			//
			try
			{
				ledMoving.Enabled = theDome.Slewing;
			}
			catch 
			{
				ledMoving.Enabled = false;
			}

			//
			// Refresh shutter status
			//
			try
			{
				// A ShutterStatus value not listed below leaves the LED as the previous tick set
				// it.
				switch (theDome.ShutterStatus)
				{
					case ASCOM.Standards.ShutterState.shutterClosed:
						ledShutter.Red = true;
						ledShutter.Green = false;
						ledShutter.Cadence = ASCOM.Controls.CadencePattern.OnSteady; // Solid red

						ledShutter.Enabled = true;

						break;
					case ASCOM.Standards.ShutterState.shutterClosing:
						ledShutter.Red = true;
						ledShutter.Green = true;
						ledShutter.Cadence = unchecked((ASCOM.Controls.CadencePattern)0xF0F0F0F0F0F0F0F0); //Blink yellow

						ledShutter.Enabled = true;
						break;
					case ASCOM.Standards.ShutterState.shutterError:
						ledShutter.Red = true;
						ledShutter.Green = false;
						ledShutter.Cadence = unchecked((ASCOM.Controls.CadencePattern)0xFFFF0000FFFF0000); //Blink red

						ledShutter.Enabled = true;
						break;
					case ASCOM.Standards.ShutterState.shutterOpen:
						ledShutter.Red = false;
						ledShutter.Green = true;
						ledShutter.Cadence = ASCOM.Controls.CadencePattern.OnSteady; // Solid green

						ledShutter.Enabled = true;
						break;
					case ASCOM.Standards.ShutterState.shutterOpening:
						ledShutter.Red = false;
						ledShutter.Green = true;
						ledShutter.Cadence = unchecked((ASCOM.Controls.CadencePattern)0xF0F0F0F0F0F0F0F0); //Blink green

						ledShutter.Enabled = true;
						break;

				}

			}
			catch 
			{
				// Ignore shutter status errors
				ledShutter.Enabled = false;
			}

			//
			// Refresh at home property
			//
			try
			{
				ledAtHome.Enabled = theDome.AtHome;
			}
			catch 
			{
				ledAtHome.Enabled = false;
			}

			//
			// Refresh parked property
			//
			try
			{
				ledAtPark.Enabled = theDome.AtPark;
			}
			catch 
			{
				ledAtPark.Enabled = false;
			}
			
			//
			// Refresh altitude property
			//
			try
			{
				labelAltitude.Text = string.Format("{0}°", theDome.Altitude);
				// Altitude in degrees is mapped to a percentage and truncated by the int cast: 90°
				// gives 100, 45° gives 50, 30° gives 33.
				this.pictureHomeDome.ShutterPercentOpen = (int)(theDome.Altitude*100/90);
			}
			catch (Exception ex) 
			{
				// The label shows the exception text in place of a value, and the picture keeps
				// its last shutter setting.
				labelAltitude.Text = ex.Message;
			}

			//
			// Refresh azimuth property
			//
			try
			{
				labelAzimuth.Text = string.Format("{0}°", theDome.Azimuth);
				this.pictureHomeDome.DomeAzimuth = (float)theDome.Azimuth;
			}
			catch (Exception ex) 
			{
				labelAzimuth.Text = ex.Message;
			}
		}

		private void GUIStateChange (FormDomeV1.GUIState eNewState)
		{
			System.Diagnostics.Trace.WriteLine(string.Format("GUI State changed from {0} to {1}", eGUIState, eNewState), "FormDomeV1");
			eGUIState = eNewState;

			switch (eGUIState)
			{
				// This recurses once into Connected or Disconnected. Neither of those calls back
				// into this method, so the recursion is one level deep.
				case FormDomeV1.GUIState.Start:
					if (theDome.Connected)
						GUIStateChange(FormDomeV1.GUIState.Connected);
					else
						GUIStateChange(FormDomeV1.GUIState.Disconnected);

					break;

				case FormDomeV1.GUIState.Disconnected:

					//
					// Set the buttons
					//
					buttonConnect.Text = "Connect";
					buttonConnect.Enabled = true;

					break;

				case FormDomeV1.GUIState.Connected:

					//
					// Set the buttons
					//
					buttonConnect.Text = "Disconnect";
					buttonConnect.Enabled = true;

					break;

				case FormDomeV1.GUIState.Busy:

					buttonConnect.Enabled = false;

					break;

				default:
					// All four enum values are handled above, so this is reached only with a value
					// cast from outside the enum.
					throw new ApplicationException("Invalid GUI state");

			}
		}

		private void buttonInfo_Click(object sender, System.EventArgs e)
		{
			FormDriverInfo frmDriverInfo = new FormDriverInfo((ASCOM.Standards.IASCOMDriver)theDome);
			frmDriverInfo.Show();
			// The window opened by Show stays open on its own; clearing the local only drops this
			// method's reference to it.
			frmDriverInfo = null;
		}

		private void buttonRotate_Click(object sender, System.EventArgs e)
		{
			// numericAzimuth allows 0 to 359 in steps of 5 and starts at 180. Its decimal value
			// converts to double with no loss for these whole numbers.
			double dAzimuth = (double)numericAzimuth.Value;
			try
			{
				theDome.SlewToAzimuth(dAzimuth);
			}
			catch (Exception ex)
			{
				// A refused slew (disconnected, slaved) is shown with the driver's own reason.
				MessageBox.Show(this, ex.GetBaseException().Message, "Rotate", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void linkGaldeVel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://blueheron.example");
		}
	}
}
