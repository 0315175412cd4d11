/*
 * The form shows the live status of one telescope driver and lets the user connect or disconnect
 * it. The string constructor creates the Telescope object from a driver ID and enters the Start
 * state, which at once resolves to Connected or Disconnected by reading the device. A one-second
 * timer then polls the connection, slewing, tracking and the four coordinates, each read guarded
 * on its own so one failing property does not stop the rest. eGUIState is shared by the connect
 * button, the timer and GUIStateChange, which alone sets the button's text and enabled state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Prodige.Drawing;
using ASCOM.Devices;

namespace GaldeVel.ASCOMDemoApp
{
	public class FormTelescopeV1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.LinkLabel linkGaldeVel;
		private System.Windows.Forms.Panel panelStatus;
		private ASCOM.Controls.LEDRedGreen ledConnected;
		private System.Windows.Forms.Label labelAltitude;
		private System.Windows.Forms.Label labelAzimuth;
		private System.Windows.Forms.Label labelRA;
		private System.Windows.Forms.Label labelDec;
		private System.Windows.Forms.Timer timerRefreshIndicators;
		private System.Windows.Forms.Button buttonInfo;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Panel panel1;
		private ASCOM.Controls.LEDRedGreen ledMoving;
		private ASCOM.Controls.LEDRedGreen ledTracking;
		private Prodige.Drawing.Canvas canvas1;
		private PictureAltAzScopeGraphic pictureAltAzScopeGraphic;
		/// <summary>
		/// This field holds the current button state. It starts as Start and is changed only
		/// through GUIStateChange.
		/// </summary>
		private GUIState eGUIState = GUIState.Start;
        /// <summary>
        /// The telescope object
        /// </summary>
		private ASCOM.Devices.Telescope theScope;

		enum GUIState {Start, Disconnected, Connected, Busy};

		#region Constructors and Destructors

		/// <summary>
		/// This constructor always throws after building the controls, so a usable form comes only
		/// from the driver-ID constructor.
		/// </summary>
		public FormTelescopeV1()
		{
			InitializeComponent();
            throw new System.ApplicationException("It's not supposed to get here!");
		}

		public FormTelescopeV1(string strDriverID)
		{
			InitializeComponent();

			theScope = new ASCOM.Devices.Telescope(strDriverID);
			GUIStateChange(GUIState.Start);
		}

		#region IDisposable Members

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The form owns the Telescope object it created, so disposing the form also
				// disposes that object.
				if (theScope != null)
					theScope.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#endregion

		#region windows generated code
		private System.ComponentModel.IContainer components;
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.linkGaldeVel = new System.Windows.Forms.LinkLabel();
			this.panelStatus = new System.Windows.Forms.Panel();
			this.ledConnected = new ASCOM.Controls.LEDRedGreen();
			this.labelAltitude = new System.Windows.Forms.Label();
			this.labelAzimuth = new System.Windows.Forms.Label();
			this.labelRA = new System.Windows.Forms.Label();
			this.labelDec = new System.Windows.Forms.Label();
			this.ledMoving = new ASCOM.Controls.LEDRedGreen();
			this.ledTracking = new ASCOM.Controls.LEDRedGreen();
			this.timerRefreshIndicators = new System.Windows.Forms.Timer(this.components);
			this.buttonInfo = new System.Windows.Forms.Button();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.canvas1 = new Prodige.Drawing.Canvas();
			this.pictureAltAzScopeGraphic = new PictureAltAzScopeGraphic();
			this.panelStatus.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureAltAzScopeGraphic)).BeginInit();
			this.SuspendLayout();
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
			this.linkGaldeVel.Location = new System.Drawing.Point(392, 280);
			this.linkGaldeVel.Name = "linkGaldeVel";
			this.linkGaldeVel.Size = new System.Drawing.Size(184, 24);
			this.linkGaldeVel.TabIndex = 15;
			this.linkGaldeVel.TabStop = true;
			this.linkGaldeVel.Text = "Redwing Studio";
			this.linkGaldeVel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// panelStatus
			// 
			this.panelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelStatus.Controls.Add(this.ledConnected);
			this.panelStatus.Controls.Add(this.labelAltitude);
			this.panelStatus.Controls.Add(this.labelAzimuth);
			this.panelStatus.Controls.Add(this.labelRA);
			this.panelStatus.Controls.Add(this.labelDec);
			this.panelStatus.Controls.Add(this.ledMoving);
			this.panelStatus.Controls.Add(this.ledTracking);
			this.panelStatus.Location = new System.Drawing.Point(16, 8);
			this.panelStatus.Name = "panelStatus";
			this.panelStatus.Size = new System.Drawing.Size(248, 176);
			this.panelStatus.TabIndex = 14;
			// 
			// ledConnected
			// 
			this.ledConnected.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledConnected.Green = true;
			this.ledConnected.LabelText = "Connected";
			this.ledConnected.Location = new System.Drawing.Point(8, 8);
			this.ledConnected.Name = "ledConnected";
			this.ledConnected.Red = false;
			this.ledConnected.Size = new System.Drawing.Size(104, 16);
			this.ledConnected.TabIndex = 9;
			// 
			// labelAltitude
			// 
			this.labelAltitude.Location = new System.Drawing.Point(16, 72);
			this.labelAltitude.Name = "labelAltitude";
			this.labelAltitude.Size = new System.Drawing.Size(104, 16);
			this.labelAltitude.TabIndex = 8;
			this.labelAltitude.Text = "Alt=";
			this.labelAltitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelAzimuth
			// 
			this.labelAzimuth.Location = new System.Drawing.Point(16, 96);
			this.labelAzimuth.Name = "labelAzimuth";
			this.labelAzimuth.Size = new System.Drawing.Size(104, 16);
			this.labelAzimuth.TabIndex = 8;
			this.labelAzimuth.Text = "Az=";
			this.labelAzimuth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRA
			// 
			this.labelRA.Location = new System.Drawing.Point(128, 72);
			this.labelRA.Name = "labelRA";
			this.labelRA.Size = new System.Drawing.Size(104, 16);
			this.labelRA.TabIndex = 8;
			this.labelRA.Text = "RA=";
			this.labelRA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDec
			// 
			this.labelDec.Location = new System.Drawing.Point(128, 96);
			this.labelDec.Name = "labelDec";
			this.labelDec.Size = new System.Drawing.Size(104, 16);
			this.labelDec.TabIndex = 8;
			this.labelDec.Text = "Dec=";
			this.labelDec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ledMoving
			// 
			this.ledMoving.Cadence = ASCOM.Controls.CadencePattern.OneThreeOff;
			this.ledMoving.Green = false;
			this.ledMoving.LabelText = "Moving";
			this.ledMoving.Location = new System.Drawing.Point(8, 24);
			this.ledMoving.Name = "ledMoving";
			this.ledMoving.Red = true;
			this.ledMoving.Size = new System.Drawing.Size(104, 16);
			this.ledMoving.TabIndex = 9;
			// 
			// ledTracking
			// 
			this.ledTracking.Cadence = ASCOM.Controls.CadencePattern.ThreeOneThreeOff;
			this.ledTracking.Green = true;
			this.ledTracking.LabelText = "Tracking";
			this.ledTracking.Location = new System.Drawing.Point(8, 40);
			this.ledTracking.Name = "ledTracking";
			this.ledTracking.Red = false;
			this.ledTracking.Size = new System.Drawing.Size(104, 16);
			this.ledTracking.TabIndex = 9;
			// 
			// timerRefreshIndicators
			// 
			this.timerRefreshIndicators.Enabled = true;
			this.timerRefreshIndicators.Interval = 1000;
			this.timerRefreshIndicators.Tick += new System.EventHandler(this.timerRefreshIndicators_Tick);
			// 
			// buttonInfo
			// 
			this.buttonInfo.Location = new System.Drawing.Point(104, 192);
			this.buttonInfo.Name = "buttonInfo";
			this.buttonInfo.TabIndex = 10;
			this.buttonInfo.Text = "Driver Info...";
			this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
			// 
			// buttonConnect
			// 
			this.buttonConnect.Location = new System.Drawing.Point(16, 192);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.TabIndex = 11;
			this.buttonConnect.Text = "Connect";
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.canvas1);
			this.panel1.Location = new System.Drawing.Point(280, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(288, 256);
			this.panel1.TabIndex = 16;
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
			this.canvas1.BackColor = System.Drawing.SystemColors.Window;
			this.canvas1.Location = new System.Drawing.Point(8, 8);
			this.canvas1.Name = "canvas1";
			this.canvas1.Picture = this.pictureAltAzScopeGraphic;
			this.canvas1.PictureVerticalAlignment = Prodige.Drawing.VerticalAlignment.Top;
			this.canvas1.Size = new System.Drawing.Size(264, 232);
			this.canvas1.TabIndex = 0;
			// 
			// pictureAltAzScopeGraphic
			// 
			this.pictureAltAzScopeGraphic.Altitude = 1;
			this.pictureAltAzScopeGraphic.Azimuth = 1;
			// 
			// FormTelescopeV1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 302);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelStatus);
			this.Controls.Add(this.buttonInfo);
			this.Controls.Add(this.buttonConnect);
			this.Controls.Add(this.linkGaldeVel);
			this.MinimumSize = new System.Drawing.Size(584, 336);
			this.Name = "FormTelescopeV1";
			this.Text = "ASCOM Telescope V1";
			this.panelStatus.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureAltAzScopeGraphic)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Handle form events
		private void buttonInfo_Click(object sender, System.EventArgs e)
		{
			FormDriverInfo formDriverInfo = new FormDriverInfo(theScope);
			formDriverInfo.Show();
			formDriverInfo = null;
		}

		private void buttonConnect_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This toggles the connection. The finally block re-reads Connected, so after a
				// failed toggle the button still matches the device's real state.
				theScope.Connected = ! theScope.Connected;
			}
			catch (System.Exception)
			{
				// Errors can arise for any of many reasons; for instance, they occur when connecting to a device
				// that isn't actually running or connected. Ignore for now, because the GUIStateProbe will return to the initial
				// state; and show an error light.
				System.Diagnostics.Trace.WriteLine("Exception connecting or disconnecting", "FormTelescopeV1");
			}
			finally
			{
				// Update the UI.
				GUIStateChange(theScope.Connected? GUIState.Connected: GUIState.Disconnected);
			}
		}
		#endregion

		#region Respond to GUI state
		private void GUIStateChange(GUIState eNewState)
		{
			System.Diagnostics.Trace.WriteLine(System.String.Format(
				"GUI State changed from {0} to {1}", eGUIState, eNewState), "FormDomeV1");
			eGUIState = eNewState;

			switch (eGUIState)
			{
				case GUIState.Start:
					// Start is only a passing state: it recurses once into Connected or
					// Disconnected, so it is never the current state after this call returns.
					GUIStateChange(theScope.Connected? GUIState.Connected: GUIState.Disconnected);
					break;

				case GUIState.Disconnected:
					buttonConnect.Text = "Connect";
					buttonConnect.Enabled = true;
					break;

				case GUIState.Connected:
					buttonConnect.Text = "Disconnect";
					buttonConnect.Enabled = true;
					break;

				case GUIState.Busy:
					buttonConnect.Enabled = false;
					break;

				default:
					throw new System.ApplicationException("Invalid GUI state");
			}
		}
		#endregion

		private void timerRefreshIndicators_Tick(object sender, System.EventArgs e)
		{
			bool boolConnected;

			// Manage connect/disconnect

			try { boolConnected = theScope.Connected; } catch 
			{ boolConnected = false; }

			// Only Connected and Disconnected are reconciled with the polled value. Busy and Start
			// are left alone, so polling does not override them.
			switch (eGUIState)
			{
				case GUIState.Connected:
					if (! boolConnected)
					{GUIStateChange(GUIState.Disconnected);}
					break;

				case GUIState.Disconnected:
					if (boolConnected)
					{GUIStateChange(GUIState.Connected);}
					break;
			}

			// Regularly change the LEDs and the status labels
            // Moving state
			try { ledMoving.Enabled = theScope.Slewing; } catch { ledMoving.Enabled = false; }
            // Tracking state

			try { ledTracking.Enabled = theScope.Tracking; } catch { ledTracking.Enabled = false; }

            // Alt/Az position
			try
			{
				// F2 gives two decimals, so an altitude of 45.678 shows as Alt=45.68°. If the read
				// throws, the label shows (exception) and the graphic keeps its last altitude.
				labelAltitude.Text = String.Format("Alt={0:F2}°", theScope.Altitude);
				pictureAltAzScopeGraphic.Altitude = theScope.Altitude;
			}
			catch (Exception) { labelAltitude.Text = "(exception)"; }

			try 
			{ 
				labelAzimuth.Text = String.Format("Az={0:F2}°", theScope.Azimuth);
				pictureAltAzScopeGraphic.Azimuth = theScope.Azimuth;
			}
			catch (Exception) { labelAzimuth.Text = "(exception)"; }

            // RA/Dec position
			try { labelRA.Text = String.Format("RA={0:F2}h", theScope.RightAscension); }
			catch (Exception) { labelRA.Text = "(exception)"; }

			try { labelDec.Text = String.Format("Dec={0:F2}°", theScope.Declination); }
			catch (Exception) { labelDec.Text = "(exception)"; }
		}
	}
}
