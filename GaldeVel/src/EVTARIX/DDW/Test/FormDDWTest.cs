/*
 * A Windows Forms harness that creates a DigitalDomeWorks object, connects to it, sends it
 * rotation, shutter, slaving and settings commands, and shows the status it reports. SetGUIState
 * is the one place that enables or disables the buttons for each of four states. The button
 * handlers move between Init, Created and Connected, and the dome's MotionDetected and
 * MotionCeased events switch between Connected and OperationInProgress. StatusChange and
 * PositionChange events refresh the LEDs, the azimuth text box and the scope-and-dome graphic. A
 * FormParseGINF window for the status packet is created on demand, and its reference is cleared
 * whenever it is disposed.
 */
using System;
using Prodige;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using GaldeVel;

namespace EVTARIX.DDW.Test
{
	public class FormDDWTest : System.Windows.Forms.Form
	{
        #region Constants
        /// <summary>
        /// Caption for the message box shown when Connect fails.
        /// </summary>
        private const string csTest = "DDW Test Harness";
        #endregion

		#region Data Members
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Button buttonDisconnect;
		private System.Windows.Forms.Button buttonCreateObj;
		private System.Windows.Forms.Button buttonDestroyObj;
		private System.Windows.Forms.Button buttonNorth;
		private System.Windows.Forms.Button buttonSouth;
		private System.Windows.Forms.Button buttonEast;
		private System.Windows.Forms.Button buttonWest;
		private ASCOM.Controls.LEDRedGreen ledConnected;
		private ASCOM.Controls.LEDRedGreen ledMotion;
		private ASCOM.Controls.LEDRedGreen ledHome;
		private ASCOM.Controls.LEDRedGreen ledSlaved;
		private System.Windows.Forms.CheckBox checkLX200;
		private System.Windows.Forms.TextBox textAzimuth;
		private System.Windows.Forms.Button buttonHome;
		private System.Windows.Forms.Button buttonTrain;
		private System.Windows.Forms.Button buttonNE;
		private System.Windows.Forms.Button buttonSE;
		private System.Windows.Forms.Button buttonSW;
		private System.Windows.Forms.Button buttonNW;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonAllStop;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.Button buttonReadSettings;
		private System.Windows.Forms.Button buttonWriteSettings;
		private System.Windows.Forms.Button buttonSettings;
		private System.Windows.Forms.Button buttonParse;
		private System.Windows.Forms.Button buttonPoll;
		private System.Windows.Forms.GroupBox groupStatusIndicators;
		private ASCOM.Controls.LEDRedGreen ledShutterOpen;
		private ASCOM.Controls.LEDRedGreen ledShutterUnknown;
		private ASCOM.Controls.LEDRedGreen ledShutterClosed;
		private ASCOM.Controls.LEDRedGreen ledPin3;
		private ASCOM.Controls.LEDRedGreen ledPin2;
		private ASCOM.Controls.LEDRedGreen ledPin1;
		private ASCOM.Controls.LEDRedGreen ledPin0;
		private System.Windows.Forms.GroupBox groupUserPins;
		private Prodige.Drawing.Canvas canvasDomeGraphic;
		private GaldeVel.PictureHomeDome pictureHomeDome;
		private GaldeVel.ScopeAndDome picScopeAndDome;

		/// <summary>
		/// Designer component container; Dispose disposes it only when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// A reference to the DigitalDomeWorks object we created
		public DigitalDomeWorks m_Dome = null;
		/// <summary>
		/// Null whenever no status window exists; both DisposeStatusForm and m_frmStatus_Disposed
		/// reset it.
		/// </summary>
		public FormParseGINF m_frmStatus;	// shows the current status packet, if available
		#endregion

		#region State Management
		/// <summary>
		/// Each value selects a set of enabled controls in SetGUIState: Init has no dome object,
		/// Created has an object that is not yet opened, and OperationInProgress lasts from
		/// MotionDetected until MotionCeased.
		/// </summary>
		private enum GUIState
		{
			Init = 0,
			Created,
			Connected,			// only set after a successful call to Object.Initialize();
			OperationInProgress	// Disable user interface and await status update
		}

		#endregion

		/// <summary>
		/// Starting in Init leaves Create object as the only enabled command button.
		/// </summary>
		public FormDDWTest()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set the GUI state
			SetGUIState(GUIState.Init);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The status window is closed only when disposing from managed code, together with the
			// designer components when there are any.
			if (disposing)
			{
				// Release any memory we are holding
				DisposeStatusForm();
				// Clean up who knows what other references are still floating around that Windows Forms doesn't know about
				if (components != null)
					components.Dispose();
			}

			// The base class must run for both managed and unmanaged disposal, so this call stays
			// outside the if.
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDDWTest));
			this.buttonConnect = new System.Windows.Forms.Button();
			this.buttonDisconnect = new System.Windows.Forms.Button();
			this.buttonCreateObj = new System.Windows.Forms.Button();
			this.buttonDestroyObj = new System.Windows.Forms.Button();
			this.buttonNorth = new System.Windows.Forms.Button();
			this.buttonSouth = new System.Windows.Forms.Button();
			this.buttonEast = new System.Windows.Forms.Button();
			this.buttonWest = new System.Windows.Forms.Button();
			this.buttonNE = new System.Windows.Forms.Button();
			this.buttonSE = new System.Windows.Forms.Button();
			this.buttonSW = new System.Windows.Forms.Button();
			this.buttonNW = new System.Windows.Forms.Button();
			this.textAzimuth = new System.Windows.Forms.TextBox();
			this.checkLX200 = new System.Windows.Forms.CheckBox();
			this.buttonHome = new System.Windows.Forms.Button();
			this.buttonTrain = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonAllStop = new System.Windows.Forms.Button();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.groupStatusIndicators = new System.Windows.Forms.GroupBox();
			this.ledShutterOpen = new ASCOM.Controls.LEDRedGreen();
			this.ledShutterUnknown = new ASCOM.Controls.LEDRedGreen();
			this.ledShutterClosed = new ASCOM.Controls.LEDRedGreen();
			this.ledConnected = new ASCOM.Controls.LEDRedGreen();
			this.buttonReadSettings = new System.Windows.Forms.Button();
			this.buttonWriteSettings = new System.Windows.Forms.Button();
			this.buttonSettings = new System.Windows.Forms.Button();
			this.buttonParse = new System.Windows.Forms.Button();
			this.buttonPoll = new System.Windows.Forms.Button();
			this.groupUserPins = new System.Windows.Forms.GroupBox();
			this.ledPin3 = new ASCOM.Controls.LEDRedGreen();
			this.ledPin2 = new ASCOM.Controls.LEDRedGreen();
			this.ledPin1 = new ASCOM.Controls.LEDRedGreen();
			this.ledPin0 = new ASCOM.Controls.LEDRedGreen();
			this.canvasDomeGraphic = new Prodige.Drawing.Canvas();
			this.ledMotion = new ASCOM.Controls.LEDRedGreen();
			this.ledHome = new ASCOM.Controls.LEDRedGreen();
			this.ledSlaved = new ASCOM.Controls.LEDRedGreen();
			this.picScopeAndDome = new GaldeVel.ScopeAndDome();
			this.groupStatusIndicators.SuspendLayout();
			this.groupUserPins.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picScopeAndDome)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonConnect
			// 
			this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonConnect.Location = new System.Drawing.Point(144, 24);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(104, 23);
			this.buttonConnect.TabIndex = 1;
			this.buttonConnect.Text = "Connect";
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// buttonDisconnect
			// 
			this.buttonDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDisconnect.Location = new System.Drawing.Point(144, 56);
			this.buttonDisconnect.Name = "buttonDisconnect";
			this.buttonDisconnect.Size = new System.Drawing.Size(104, 23);
			this.buttonDisconnect.TabIndex = 2;
			this.buttonDisconnect.Text = "Disconnect";
			this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
			// 
			// buttonCreateObj
			// 
			this.buttonCreateObj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCreateObj.Location = new System.Drawing.Point(24, 24);
			this.buttonCreateObj.Name = "buttonCreateObj";
			this.buttonCreateObj.Size = new System.Drawing.Size(104, 23);
			this.buttonCreateObj.TabIndex = 3;
			this.buttonCreateObj.Text = "Create object";
			this.buttonCreateObj.Click += new System.EventHandler(this.buttonCreateObj_Click);
			// 
			// buttonDestroyObj
			// 
			this.buttonDestroyObj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDestroyObj.Location = new System.Drawing.Point(24, 56);
			this.buttonDestroyObj.Name = "buttonDestroyObj";
			this.buttonDestroyObj.Size = new System.Drawing.Size(104, 23);
			this.buttonDestroyObj.TabIndex = 3;
			this.buttonDestroyObj.Text = "Destroy object";
			this.buttonDestroyObj.Click += new System.EventHandler(this.buttonDestroyObj_Click);
			// 
			// buttonNorth
			// 
			this.buttonNorth.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonNorth.Location = new System.Drawing.Point(424, 16);
			this.buttonNorth.Name = "buttonNorth";
			this.buttonNorth.Size = new System.Drawing.Size(24, 23);
			this.buttonNorth.TabIndex = 9;
			this.buttonNorth.Text = "N";
			this.buttonNorth.Click += new System.EventHandler(this.buttonNorth_Click);
			// 
			// buttonSouth
			// 
			this.buttonSouth.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonSouth.Location = new System.Drawing.Point(424, 96);
			this.buttonSouth.Name = "buttonSouth";
			this.buttonSouth.Size = new System.Drawing.Size(24, 23);
			this.buttonSouth.TabIndex = 9;
			this.buttonSouth.Text = "S";
			this.buttonSouth.Click += new System.EventHandler(this.buttonSouth_Click);
			// 
			// buttonEast
			// 
			this.buttonEast.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonEast.Location = new System.Drawing.Point(464, 56);
			this.buttonEast.Name = "buttonEast";
			this.buttonEast.Size = new System.Drawing.Size(24, 23);
			this.buttonEast.TabIndex = 9;
			this.buttonEast.Text = "E";
			this.buttonEast.Click += new System.EventHandler(this.buttonEast_Click);
			// 
			// buttonWest
			// 
			this.buttonWest.BackColor = System.Drawing.Color.Transparent;
			this.buttonWest.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonWest.Location = new System.Drawing.Point(384, 56);
			this.buttonWest.Name = "buttonWest";
			this.buttonWest.Size = new System.Drawing.Size(24, 23);
			this.buttonWest.TabIndex = 9;
			this.buttonWest.Text = "W";
			this.buttonWest.Click += new System.EventHandler(this.buttonWest_Click);
			// 
			// buttonNE
			// 
			this.buttonNE.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonNE.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonNE.Location = new System.Drawing.Point(456, 24);
			this.buttonNE.Name = "buttonNE";
			this.buttonNE.Size = new System.Drawing.Size(32, 23);
			this.buttonNE.TabIndex = 9;
			this.buttonNE.Text = "NE";
			this.buttonNE.Click += new System.EventHandler(this.buttonNE_Click);
			// 
			// buttonSE
			// 
			this.buttonSE.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonSE.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonSE.Location = new System.Drawing.Point(456, 88);
			this.buttonSE.Name = "buttonSE";
			this.buttonSE.Size = new System.Drawing.Size(32, 23);
			this.buttonSE.TabIndex = 9;
			this.buttonSE.Text = "SE";
			this.buttonSE.Click += new System.EventHandler(this.buttonSE_Click);
			// 
			// buttonSW
			// 
			this.buttonSW.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonSW.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonSW.Location = new System.Drawing.Point(384, 88);
			this.buttonSW.Name = "buttonSW";
			this.buttonSW.Size = new System.Drawing.Size(32, 23);
			this.buttonSW.TabIndex = 9;
			this.buttonSW.Text = "SW";
			this.buttonSW.Click += new System.EventHandler(this.buttonSW_Click);
			// 
			// buttonNW
			// 
			this.buttonNW.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonNW.ForeColor = System.Drawing.Color.IndianRed;
			this.buttonNW.Location = new System.Drawing.Point(384, 24);
			this.buttonNW.Name = "buttonNW";
			this.buttonNW.Size = new System.Drawing.Size(32, 23);
			this.buttonNW.TabIndex = 9;
			this.buttonNW.Text = "NW";
			this.buttonNW.Click += new System.EventHandler(this.buttonNW_Click);
			// 
			// textAzimuth
			// 
			this.textAzimuth.BackColor = System.Drawing.Color.Black;
			this.textAzimuth.ForeColor = System.Drawing.Color.IndianRed;
			this.textAzimuth.Location = new System.Drawing.Point(416, 56);
			this.textAzimuth.Name = "textAzimuth";
			this.textAzimuth.Size = new System.Drawing.Size(40, 20);
			this.textAzimuth.TabIndex = 12;
			this.textAzimuth.Text = "0°";
			this.textAzimuth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// checkLX200
			// 
			this.checkLX200.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkLX200.Location = new System.Drawing.Point(144, 96);
			this.checkLX200.Name = "checkLX200";
			this.checkLX200.TabIndex = 11;
			this.checkLX200.Text = "Slave to LX-200";
			this.checkLX200.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkLX200.CheckedChanged += new System.EventHandler(this.checkLX200_CheckedChanged);
			// 
			// buttonHome
			// 
			this.buttonHome.Location = new System.Drawing.Point(144, 128);
			this.buttonHome.Name = "buttonHome";
			this.buttonHome.Size = new System.Drawing.Size(104, 23);
			this.buttonHome.TabIndex = 13;
			this.buttonHome.Text = "Home";
			this.buttonHome.Click += new System.EventHandler(this.buttonHome_Click);
			// 
			// buttonTrain
			// 
			this.buttonTrain.Location = new System.Drawing.Point(144, 160);
			this.buttonTrain.Name = "buttonTrain";
			this.buttonTrain.Size = new System.Drawing.Size(104, 23);
			this.buttonTrain.TabIndex = 14;
			this.buttonTrain.Text = "Train";
			this.buttonTrain.Click += new System.EventHandler(this.buttonTrain_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(24, 128);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(104, 23);
			this.buttonClose.TabIndex = 13;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonAllStop
			// 
			this.buttonAllStop.Location = new System.Drawing.Point(24, 160);
			this.buttonAllStop.Name = "buttonAllStop";
			this.buttonAllStop.Size = new System.Drawing.Size(104, 23);
			this.buttonAllStop.TabIndex = 14;
			this.buttonAllStop.Text = "All Stop";
			this.buttonAllStop.Click += new System.EventHandler(this.buttonAllStop_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.Location = new System.Drawing.Point(24, 96);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(104, 23);
			this.buttonOpen.TabIndex = 13;
			this.buttonOpen.Text = "Open";
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// groupStatusIndicators
			// 
			this.groupStatusIndicators.BackColor = System.Drawing.SystemColors.Control;
			this.groupStatusIndicators.Controls.Add(this.ledConnected);
			this.groupStatusIndicators.Controls.Add(this.ledMotion);
			this.groupStatusIndicators.Controls.Add(this.ledHome);
			this.groupStatusIndicators.Controls.Add(this.ledSlaved);
			this.groupStatusIndicators.Controls.Add(this.ledShutterOpen);
			this.groupStatusIndicators.Controls.Add(this.ledShutterUnknown);
			this.groupStatusIndicators.Controls.Add(this.ledShutterClosed);
			this.groupStatusIndicators.Location = new System.Drawing.Point(216, 200);
			this.groupStatusIndicators.Name = "groupStatusIndicators";
			this.groupStatusIndicators.Size = new System.Drawing.Size(272, 128);
			this.groupStatusIndicators.TabIndex = 15;
			this.groupStatusIndicators.TabStop = false;
			this.groupStatusIndicators.Text = "Status Indicators";
			this.groupStatusIndicators.EnabledChanged += new System.EventHandler(this.groupStatusIndicators_EnabledChanged);
			// 
			// ledShutterOpen
			// 
			this.ledShutterOpen.Cadence = unchecked((ASCOM.Controls.CadencePattern)(-16L));
			this.ledShutterOpen.Green = ((bool)(false));
			this.ledShutterOpen.LabelText = "Open";
			this.ledShutterOpen.Location = new System.Drawing.Point(152, 24);
			this.ledShutterOpen.Name = "ledShutterOpen";
			this.ledShutterOpen.Red = ((bool)(true));
			this.ledShutterOpen.Size = new System.Drawing.Size(88, 16);
			this.ledShutterOpen.TabIndex = 0;
			// 
			// ledShutterUnknown
			// 
			this.ledShutterUnknown.Cadence = ((ASCOM.Controls.CadencePattern)(3689348814741910323L));
			this.ledShutterUnknown.Green = ((bool)(true));
			this.ledShutterUnknown.LabelText = "Indeterminate";
			this.ledShutterUnknown.Location = new System.Drawing.Point(152, 40);
			this.ledShutterUnknown.Name = "ledShutterUnknown";
			this.ledShutterUnknown.Red = ((bool)(true));
			this.ledShutterUnknown.Size = new System.Drawing.Size(88, 16);
			this.ledShutterUnknown.TabIndex = 0;
			// 
			// ledShutterClosed
			// 
			this.ledShutterClosed.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledShutterClosed.Green = ((bool)(true));
			this.ledShutterClosed.LabelText = "Closed";
			this.ledShutterClosed.Location = new System.Drawing.Point(152, 56);
			this.ledShutterClosed.Name = "ledShutterClosed";
			this.ledShutterClosed.Red = ((bool)(false));
			this.ledShutterClosed.Size = new System.Drawing.Size(88, 16);
			this.ledShutterClosed.TabIndex = 0;
			// 
			// ledConnected
			// 
			this.ledConnected.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledConnected.Green = ((bool)(true));
			this.ledConnected.LabelText = "Connected";
			this.ledConnected.Location = new System.Drawing.Point(16, 24);
			this.ledConnected.Name = "ledConnected";
			this.ledConnected.Red = ((bool)(false));
			this.ledConnected.Size = new System.Drawing.Size(88, 16);
			this.ledConnected.TabIndex = 0;
			// 
			// buttonReadSettings
			// 
			this.buttonReadSettings.BackColor = System.Drawing.Color.Transparent;
			this.buttonReadSettings.Location = new System.Drawing.Point(264, 128);
			this.buttonReadSettings.Name = "buttonReadSettings";
			this.buttonReadSettings.Size = new System.Drawing.Size(104, 23);
			this.buttonReadSettings.TabIndex = 4;
			this.buttonReadSettings.Text = "Read Settings";
			this.buttonReadSettings.Click += new System.EventHandler(this.buttonReadSettings_Click);
			// 
			// buttonWriteSettings
			// 
			this.buttonWriteSettings.BackColor = System.Drawing.Color.Transparent;
			this.buttonWriteSettings.Location = new System.Drawing.Point(264, 160);
			this.buttonWriteSettings.Name = "buttonWriteSettings";
			this.buttonWriteSettings.Size = new System.Drawing.Size(104, 23);
			this.buttonWriteSettings.TabIndex = 4;
			this.buttonWriteSettings.Text = "Write Settings";
			this.buttonWriteSettings.Click += new System.EventHandler(this.buttonWriteSettings_Click);
			// 
			// buttonSettings
			// 
			this.buttonSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSettings.BackColor = System.Drawing.Color.Transparent;
			this.buttonSettings.Location = new System.Drawing.Point(264, 96);
			this.buttonSettings.Name = "buttonSettings";
			this.buttonSettings.Size = new System.Drawing.Size(104, 23);
			this.buttonSettings.TabIndex = 0;
			this.buttonSettings.Text = "Settings...";
			this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
			// 
			// buttonParse
			// 
			this.buttonParse.BackColor = System.Drawing.Color.Transparent;
			this.buttonParse.Location = new System.Drawing.Point(264, 24);
			this.buttonParse.Name = "buttonParse";
			this.buttonParse.Size = new System.Drawing.Size(104, 23);
			this.buttonParse.TabIndex = 7;
			this.buttonParse.Text = "Parse GINF packet...";
			this.buttonParse.Click += new System.EventHandler(this.buttonParse_Click);
			// 
			// buttonPoll
			// 
			this.buttonPoll.BackColor = System.Drawing.Color.Transparent;
			this.buttonPoll.Location = new System.Drawing.Point(264, 56);
			this.buttonPoll.Name = "buttonPoll";
			this.buttonPoll.Size = new System.Drawing.Size(104, 23);
			this.buttonPoll.TabIndex = 8;
			this.buttonPoll.Text = "Poll Status";
			this.buttonPoll.Click += new System.EventHandler(this.buttonPoll_Click);
			// 
			// groupUserPins
			// 
			this.groupUserPins.Controls.Add(this.ledPin3);
			this.groupUserPins.Controls.Add(this.ledPin2);
			this.groupUserPins.Controls.Add(this.ledPin1);
			this.groupUserPins.Controls.Add(this.ledPin0);
			this.groupUserPins.Location = new System.Drawing.Point(216, 328);
			this.groupUserPins.Name = "groupUserPins";
			this.groupUserPins.Size = new System.Drawing.Size(272, 40);
			this.groupUserPins.TabIndex = 16;
			this.groupUserPins.TabStop = false;
			this.groupUserPins.Text = "User Pins";
			// 
			// ledPin3
			// 
			this.ledPin3.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledPin3.Green = ((bool)(true));
			this.ledPin3.LabelText = "3";
			this.ledPin3.Location = new System.Drawing.Point(16, 16);
			this.ledPin3.Name = "ledPin3";
			this.ledPin3.Red = ((bool)(false));
			this.ledPin3.Size = new System.Drawing.Size(40, 16);
			this.ledPin3.TabIndex = 0;
			// 
			// ledPin2
			// 
			this.ledPin2.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledPin2.Green = ((bool)(true));
			this.ledPin2.LabelText = "2";
			this.ledPin2.Location = new System.Drawing.Point(82, 16);
			this.ledPin2.Name = "ledPin2";
			this.ledPin2.Red = ((bool)(false));
			this.ledPin2.Size = new System.Drawing.Size(40, 16);
			this.ledPin2.TabIndex = 0;
			// 
			// ledPin1
			// 
			this.ledPin1.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledPin1.Green = ((bool)(true));
			this.ledPin1.LabelText = "1";
			this.ledPin1.Location = new System.Drawing.Point(148, 16);
			this.ledPin1.Name = "ledPin1";
			this.ledPin1.Red = ((bool)(false));
			this.ledPin1.Size = new System.Drawing.Size(40, 16);
			this.ledPin1.TabIndex = 0;
			// 
			// ledPin0
			// 
			this.ledPin0.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledPin0.Green = ((bool)(true));
			this.ledPin0.LabelText = "0";
			this.ledPin0.Location = new System.Drawing.Point(214, 16);
			this.ledPin0.Name = "ledPin0";
			this.ledPin0.Red = ((bool)(false));
			this.ledPin0.Size = new System.Drawing.Size(40, 16);
			this.ledPin0.TabIndex = 0;
			// 
			// canvasDomeGraphic
			// 
			this.canvasDomeGraphic.AllowDrop = true;
			this.canvasDomeGraphic.AutoSizePadding = new System.Drawing.Size(10, 10);
			this.canvasDomeGraphic.AutoSizePicture = true;
			this.canvasDomeGraphic.BackColor = System.Drawing.SystemColors.Control;
			this.canvasDomeGraphic.Location = new System.Drawing.Point(8, 192);
			this.canvasDomeGraphic.Name = "canvasDomeGraphic";
			this.canvasDomeGraphic.Picture = this.picScopeAndDome;
			this.canvasDomeGraphic.PictureVerticalAlignment = Prodige.Drawing.VerticalAlignment.Middle;
			this.canvasDomeGraphic.Size = new System.Drawing.Size(200, 176);
			this.canvasDomeGraphic.TabIndex = 17;
			// 
			// ledMotion
			// 
			this.ledMotion.Cadence = ((ASCOM.Controls.CadencePattern)(3689348814741910323L));
			this.ledMotion.Green = ((bool)(false));
			this.ledMotion.LabelText = "Motion Detected";
			this.ledMotion.Location = new System.Drawing.Point(16, 40);
			this.ledMotion.Name = "ledMotion";
			this.ledMotion.Red = ((bool)(true));
			this.ledMotion.Size = new System.Drawing.Size(112, 16);
			this.ledMotion.TabIndex = 0;
			// 
			// ledHome
			// 
			this.ledHome.Cadence = ASCOM.Controls.CadencePattern.OnSteady;
			this.ledHome.Green = ((bool)(true));
			this.ledHome.LabelText = "Home";
			this.ledHome.Location = new System.Drawing.Point(16, 72);
			this.ledHome.Name = "ledHome";
			this.ledHome.Red = ((bool)(false));
			this.ledHome.Size = new System.Drawing.Size(88, 16);
			this.ledHome.TabIndex = 0;
			// 
			// ledSlaved
			// 
			this.ledSlaved.Cadence = unchecked((ASCOM.Controls.CadencePattern)(-281470681808896L));
			this.ledSlaved.Green = ((bool)(true));
			this.ledSlaved.LabelText = "Slaved";
			this.ledSlaved.Location = new System.Drawing.Point(16, 88);
			this.ledSlaved.Name = "ledSlaved";
			this.ledSlaved.Red = ((bool)(false));
			this.ledSlaved.Size = new System.Drawing.Size(88, 16);
			this.ledSlaved.TabIndex = 0;
			// 
			// picScopeAndDome
			// 
			this.picScopeAndDome.TransformationReference = Prodige.Drawing.TransformationReference.CreateAbsolute(0F, 0F);
			// 
			// FormDDWTest
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 376);
			this.Controls.Add(this.canvasDomeGraphic);
			this.Controls.Add(this.textAzimuth);
			this.Controls.Add(this.groupUserPins);
			this.Controls.Add(this.groupStatusIndicators);
			this.Controls.Add(this.buttonOpen);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonAllStop);
			this.Controls.Add(this.buttonWest);
			this.Controls.Add(this.buttonTrain);
			this.Controls.Add(this.buttonHome);
			this.Controls.Add(this.checkLX200);
			this.Controls.Add(this.buttonCreateObj);
			this.Controls.Add(this.buttonDisconnect);
			this.Controls.Add(this.buttonConnect);
			this.Controls.Add(this.buttonDestroyObj);
			this.Controls.Add(this.buttonEast);
			this.Controls.Add(this.buttonNE);
			this.Controls.Add(this.buttonSE);
			this.Controls.Add(this.buttonSW);
			this.Controls.Add(this.buttonNW);
			this.Controls.Add(this.buttonNorth);
			this.Controls.Add(this.buttonSouth);
			this.Controls.Add(this.buttonReadSettings);
			this.Controls.Add(this.buttonParse);
			this.Controls.Add(this.buttonPoll);
			this.Controls.Add(this.buttonWriteSettings);
			this.Controls.Add(this.buttonSettings);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDDWTest";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Digital DomeWorks Diagnotics";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormDDWTest_Closing);
			this.Load += new System.EventHandler(this.FormDDWTest_Load);
			this.groupStatusIndicators.ResumeLayout(false);
			this.groupUserPins.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picScopeAndDome)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop on the STA thread that the attribute above sets up, as Windows
			// Forms requires.
			Application.Run(new FormDDWTest());
		}


		/// <summary>
		/// Does nothing until a dome object exists.
		/// </summary>
		private void buttonSettings_Click(object sender, System.EventArgs e)
		{
			if (m_Dome != null)
			{
				m_Dome.SetupDialog();
			}
		}

		/// <summary>
		/// If the constructor throws, m_Dome keeps its previous value and the state drops back to
		/// Init. Create object is enabled only in Init, so that value is null.
		/// </summary>
		private void buttonCreateObj_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_Dome = new DigitalDomeWorks();
				SetGUIState(GUIState.Created);
				// These four handlers drive every later refresh of the LEDs, the azimuth box, the
				// graphic and the GUI state.
				m_Dome.StatusChange += new EventHandler(m_Dome_StatusChange);
				m_Dome.PositionChange += new EventHandler(m_Dome_PositionChange);
				m_Dome.MotionDetected += new EventHandler(m_Dome_MotionDetected);
				m_Dome.MotionCeased += new EventHandler(m_Dome_MotionCeased);
			}
			catch (System.Exception)
			{
				SetGUIState(GUIState.Init);
				MessageBox.Show("Create Object failed", "Digital DomeWorks Test Harness", 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// This button is enabled only in the Created state, where m_Dome is set. An open link is
		/// closed before the object is disposed, and the reference is cleared so later null checks
		/// see no object.
		/// </summary>
		private void buttonDestroyObj_Click(object sender, System.EventArgs e)
		{
			if (m_Dome != null && m_Dome.Connected)
				m_Dome.Close();
			m_Dome.Dispose();
			m_Dome = null;

			SetGUIState(GUIState.Init);
		}

		private void buttonConnect_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Disabled at once so a second click cannot start another Open while this one
				// runs. On failure the Created state enables it again.
				this.buttonConnect.Enabled = false;
				m_Dome.Open();
				this.SetGUIState(GUIState.Connected);
			}
			catch (System.ApplicationException exc)
			{	// Connection operation Failed
				SetGUIState(GUIState.Created);
                MessageBox.Show(exc.Message, csTest,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}


		/// <summary>
		/// Without an object there is nothing to close, so the form simply returns to Init.
		/// </summary>
		private void buttonDisconnect_Click(object sender, System.EventArgs e)
		{
			if (m_Dome != null)
			{
				m_Dome.Close();
				SetGUIState(GUIState.Created);
			}
			else SetGUIState(GUIState.Init);
		}


		/// <summary>
		/// Init and Created also close the status window. Connected and OperationInProgress leave
		/// it open.
		/// </summary>
		private void SetGUIState(GUIState state)
		{
			switch (state)
			{
				case GUIState.Init:
					DisableMotionControls();
					this.buttonAllStop.Enabled = false;
					this.buttonCreateObj.Enabled = true;
					this.buttonDestroyObj.Enabled = false;
					this.buttonConnect.Enabled = false;
					this.buttonSettings.Enabled = false;
					this.buttonDisconnect.Enabled = false;
					this.buttonReadSettings.Enabled = false;
					this.buttonWriteSettings.Enabled = false;
					this.buttonPoll.Enabled = false;
					// Disabling the group raises groupStatusIndicators_EnabledChanged, which turns
					// off every LED and the user-pin group.
					groupStatusIndicators.Enabled = false;
					DisposeStatusForm();
					break;

				case GUIState.Created:
					DisableMotionControls();
					this.buttonAllStop.Enabled = false;
					this.buttonCreateObj.Enabled = false;
					this.buttonDestroyObj.Enabled = true;
					this.buttonConnect.Enabled = true;
					this.buttonSettings.Enabled = true;
					this.buttonDisconnect.Enabled = false;
					this.buttonReadSettings.Enabled = true;
					this.buttonWriteSettings.Enabled = true;
					this.buttonPoll.Enabled = false;
					groupStatusIndicators.Enabled = false;
					DisposeStatusForm();
					break;

				case GUIState.Connected:
					EnableMotionControls();
					this.buttonAllStop.Enabled = true;
					this.buttonCreateObj.Enabled = false;
					this.buttonDestroyObj.Enabled = false;
					this.buttonConnect.Enabled = false;
					this.buttonSettings.Enabled = true;
					this.buttonDisconnect.Enabled = true;
					this.buttonReadSettings.Enabled = true;
					this.buttonWriteSettings.Enabled = true;
					this.buttonPoll.Enabled = true;
					// Enabling the group raises its EnabledChanged handler, which reads fresh LED
					// states from the dome.
					groupStatusIndicators.Enabled = true;
					break;

				// All Stop and Disconnect stay enabled so the operator can still halt or drop a
				// moving dome. DisableMotionControls also turns Poll off, and nothing here turns
				// it back on.
				case GUIState.OperationInProgress:
					DisableMotionControls();
					this.buttonAllStop.Enabled = true;
					this.buttonCreateObj.Enabled = false;
					this.buttonDestroyObj.Enabled = false;
					this.buttonConnect.Enabled = false;
					this.buttonSettings.Enabled = true;
					this.buttonDisconnect.Enabled = true;
					this.buttonReadSettings.Enabled = true;
					this.buttonWriteSettings.Enabled = true;
					groupStatusIndicators.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// Enabled from Created onward, so settings can be written before a connection is opened.
		/// </summary>
		private void buttonWriteSettings_Click(object sender, System.EventArgs e)
		{
			m_Dome.WriteSettings();
		}

		private void buttonReadSettings_Click(object sender, System.EventArgs e)
		{
			m_Dome.LoadSettings(".");
		}

		/// <summary>
		/// Disposes the dome object when the window closes. The status window is closed later, by
		/// this form's Dispose.
		/// </summary>
		private void FormDDWTest_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_Dome != null)
				m_Dome.Dispose();
		}

		/// <summary>
		/// SetGUIState never disables this button, so the window can be opened without a dome
		/// object. Its packet is cleared rather than read from the dome.
		/// </summary>
		private void buttonParse_Click(object sender, System.EventArgs e)
		{
			ShowStatusForm();
			m_frmStatus.StatusPacket = "";
		}

		/// <summary>
		/// PollStatus runs before StatusPacket is read, so the window shows the packet just polled.
		/// </summary>
		private void buttonPoll_Click(object sender, System.EventArgs e)
		{
			ShowStatusForm();
			m_Dome.PollStatus();
			m_frmStatus.StatusPacket = m_Dome.StatusPacket;
		}

		/// <summary>
		/// Does nothing when no window exists. Calling Dispose also raises m_frmStatus_Disposed,
		/// which clears the same field.
		/// </summary>
		public void DisposeStatusForm()
		{
			if (m_frmStatus != null)
			{
				m_frmStatus.Dispose();
				m_frmStatus = null;
			}
		}

		/// <summary>
		/// Reuses an existing window, so the Disposed handler is attached only once, when a window
		/// is created.
		/// </summary>
		public void ShowStatusForm()
		{
			if (m_frmStatus == null)
			{
				m_frmStatus = new EVTARIX.DDW.Test.FormParseGINF();
				m_frmStatus.Disposed += new EventHandler(m_frmStatus_Disposed);
			}
			m_frmStatus.Show();
		}

		private void m_frmStatus_Disposed(object sender, System.EventArgs e)
		{
			// m_frmStatus gets disposed by the Windows Form framework when its closed, so we need to clear our reference to it now
			m_frmStatus = null;
		}

		/// <summary>
		/// Compass buttons pass whole degrees: N 0, NE 45, E 90, SE 135, S 180, SW 225, W 270, NW
		/// 315.
		/// </summary>
		private void RotateTo(int nDegrees)
		{
			m_Dome.RotateToAzimuth(nDegrees);
		}

		private void buttonNorth_Click(object sender, System.EventArgs e)
		{
			RotateTo(0);
		}

		private void buttonEast_Click(object sender, System.EventArgs e)
		{
			RotateTo(90);
		}

		private void buttonSouth_Click(object sender, System.EventArgs e)
		{
			RotateTo(180);
		}

		private void buttonWest_Click(object sender, System.EventArgs e)
		{
			RotateTo(270);
		}


		/// <summary>
		/// Refreshes every view. The packet goes to the status window only while that window
		/// exists.
		/// </summary>
		private void m_Dome_StatusChange(object sender, System.EventArgs e)
		{
			RefreshStatusIndicators();
			UpdateDomeGraphic();
			UpdateAzimuthDisplay();
			if (m_frmStatus != null)
				m_frmStatus.StatusPacket = m_Dome.StatusPacket;
		}

		/// <summary>
		/// A position change updates only the azimuth views, not the LEDs.
		/// </summary>
		private void m_Dome_PositionChange(object sender, System.EventArgs e)
		{
			UpdateAzimuthDisplay();
			UpdateDomeGraphic();
		}


		/// <summary>
		/// After the request, IsSlaved is read back. If it does not match the check box, an
		/// exception is thrown from inside this event handler.
		/// </summary>
		private void checkLX200_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Dome.SlaveToLX200(this.checkLX200.Checked);
			if (m_Dome.IsSlaved != this.checkLX200.Checked)
			{
				throw new System.ApplicationException("Failed to configure LX-200 slaving");
			}
		}


		private void FormDDWTest_Load(object sender, System.EventArgs e)
		{
		}

		private void buttonHome_Click(object sender, System.EventArgs e)
		{
			m_Dome.RotateToHome();
		}

		private void buttonTrain_Click(object sender, System.EventArgs e)
		{
			m_Dome.Train();
		}

		private void buttonNE_Click(object sender, System.EventArgs e)
		{
			RotateTo(45);
		}

		private void buttonSE_Click(object sender, System.EventArgs e)
		{
			RotateTo(135);
		}

		private void buttonSW_Click(object sender, System.EventArgs e)
		{
			RotateTo(225);
		}

		private void buttonNW_Click(object sender, System.EventArgs e)
		{
			RotateTo(315);
		}

		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			m_Dome.OpenShutter();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			m_Dome.CloseShutter();
		}

		private void buttonAllStop_Click(object sender, System.EventArgs e)
		{
			m_Dome.AllStop();
		}


		/// <summary>
		/// Each LED's Enabled property is used as lit or unlit. The three shutter LEDs are compared
		/// against one state, so at most one of them is lit.
		/// </summary>
		private void RefreshStatusIndicators()
		{
			// Skips the refresh while there is no object or no open link, because every property
			// below is read from the dome.
			if (m_Dome == null || !m_Dome.Connected)
				return;
			this.ledMotion.Enabled = m_Dome.IsMoving;
			this.ledHome.Enabled = m_Dome.AtHome;
			this.ledSlaved.Enabled = m_Dome.IsSlaved;
			this.ledPin0.Enabled = m_Dome.UserPin0;
			this.ledPin1.Enabled = m_Dome.UserPin1;
			this.ledPin2.Enabled = m_Dome.UserPin2;
			this.ledPin3.Enabled = m_Dome.UserPin3;

			DigitalDomeWorks.SensorState shutterState = m_Dome.ShutterState;
			this.ledShutterClosed.Enabled = shutterState == DigitalDomeWorks.SensorState.Closed;
			this.ledShutterOpen.Enabled = shutterState == DigitalDomeWorks.SensorState.Open;
			this.ledShutterUnknown.Enabled = shutterState == DigitalDomeWorks.SensorState.Indeterminate;
		}

		/// <summary>
		/// groupUserPins is not a child of groupStatusIndicators, so it is switched here together
		/// with it.
		/// </summary>
		private void groupStatusIndicators_EnabledChanged(object sender, System.EventArgs e)
		{
			// Update some child controls that did not get the message that their parent enabled status has changed.
			bool bNewState = groupStatusIndicators.Enabled;

			if (bNewState)
			{
				groupUserPins.Enabled = true;
				RefreshStatusIndicators();
			}
			else
			{
				groupUserPins.Enabled = false;
				ledMotion.Enabled = false;
				ledHome.Enabled = false;
				ledSlaved.Enabled = false;
				ledPin0.Enabled = false;
				ledPin1.Enabled = false;
				ledPin2.Enabled = false;
				ledPin3.Enabled = false;
				ledShutterClosed.Enabled = false;
				ledShutterOpen.Enabled = false;
				ledShutterUnknown.Enabled = false;
			}
		}

		/// <summary>
		/// Entering OperationInProgress locks the motion buttons until MotionCeased arrives.
		/// </summary>
		private void m_Dome_MotionDetected(object sender, System.EventArgs e)
		{
			this.ledMotion.Enabled = true;
			SetGUIState(GUIState.OperationInProgress);
		}

		/// <summary>
		/// Returning to Connected enables the motion buttons again.
		/// </summary>
		private void m_Dome_MotionCeased(object sender, System.EventArgs e)
		{
			this.ledMotion.Enabled = false;
			SetGUIState(GUIState.Connected);
		}


		/// <summary>
		/// Poll is grouped with the motion buttons, so it follows the same enable and disable
		/// rules.
		/// </summary>
		private void EnableMotionControls()
		{
			this.buttonPoll.Enabled = true;
			this.buttonClose.Enabled = true;
			this.buttonOpen.Enabled = true;
			this.checkLX200.Enabled = true;
			this.buttonHome.Enabled = true;
			this.buttonTrain.Enabled = true;
			this.buttonNorth.Enabled = true;
			this.buttonEast.Enabled = true;
			this.buttonSouth.Enabled = true;
			this.buttonWest.Enabled = true;
			this.buttonNE.Enabled = true;
			this.buttonSE.Enabled = true;
			this.buttonSW.Enabled = true;
			this.buttonNW.Enabled = true;
		}

		private void DisableMotionControls()
		{
			this.buttonPoll.Enabled = false;
			this.buttonClose.Enabled = false;
			this.buttonOpen.Enabled = false;
			this.checkLX200.Enabled = false;
			this.buttonHome.Enabled = false;
			this.buttonTrain.Enabled = false;
			this.buttonNorth.Enabled = false;
			this.buttonEast.Enabled = false;
			this.buttonSouth.Enabled = false;
			this.buttonWest.Enabled = false;
			this.buttonNE.Enabled = false;
			this.buttonSE.Enabled = false;
			this.buttonSW.Enabled = false;
			this.buttonNW.Enabled = false;
		}

		/// <summary>
		/// Called only from dome event handlers, after m_Dome has been set.
		/// </summary>
		public void UpdateDomeGraphic()
		{
			// update the graphic which depicts the telescope and dome
			picScopeAndDome.pictureHomeDome.DomeAzimuth = (float)m_Dome.AzimuthDegrees;

			// Maps the shutter sensor to a drawing: Open draws 100 percent, Closed 0, and
			// Indeterminate or any other value 75.
			switch (m_Dome.ShutterState)
			{
				case DigitalDomeWorks.SensorState.Open:
					picScopeAndDome.pictureHomeDome.ShutterPercentOpen = 100;
					break;
				case DigitalDomeWorks.SensorState.Closed:
					picScopeAndDome.pictureHomeDome.ShutterPercentOpen = 0;
					break;
				case DigitalDomeWorks.SensorState.Indeterminate:
				default:
					picScopeAndDome.pictureHomeDome.ShutterPercentOpen = 75;
					break;
			}

			// The telescope in the graphic follows LX200Azimuth, not the dome's azimuth.
			picScopeAndDome.pictureAltAzScope.Azimuth = m_Dome.LX200Azimuth;
		}

		/// <summary>
		/// Shows one decimal place; for example, 123.456 becomes "123.5°".
		/// </summary>
		private void UpdateAzimuthDisplay()
		{
			// update the azimuth box with the rounded azimuth
			textAzimuth.Text = string.Format("{0:F1}°", m_Dome.AzimuthDegrees);
		}
	}
}
