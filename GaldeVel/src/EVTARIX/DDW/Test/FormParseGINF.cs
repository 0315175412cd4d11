/*
 * Stand-alone test form that parses a DDW GINF status packet typed into a text box and lists the
 * decoded fields. Clicking Parse and setting StatusPacket both run Parse. Parse hands the text to
 * DigitalDomeWorks.ParseStatusPacket and writes the dome, external and weather values into the
 * list box. An exception from parsing is shown in the list instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EVTARIX.DDW.Test
{
	/// <summary>
	/// Stand alone program to test parsing of DDW GINF status packet
	/// </summary>
	public class FormParseGINF : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonParse;
		private System.Windows.Forms.TextBox textGINFPacket;
		private System.Windows.Forms.ListBox listStatus;
		/// <summary>
		/// This stays null because InitializeComponent never assigns it, so Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FormParseGINF()
		{
			InitializeComponent();		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Windows Form Designer generated code
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormParseGINF));
			this.textGINFPacket = new System.Windows.Forms.TextBox();
			this.buttonParse = new System.Windows.Forms.Button();
			this.listStatus = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// textGINFPacket
			// 
			this.textGINFPacket.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.textGINFPacket.Location = new System.Drawing.Point(8, 8);
			this.textGINFPacket.Name = "textGINFPacket";
			this.textGINFPacket.Size = new System.Drawing.Size(440, 20);
			this.textGINFPacket.TabIndex = 0;
			this.textGINFPacket.Text = "V4,170,22,2,22,0,0,2,0,12,32,0,128,255,255,255,255,255,255,255,999,1,0";
			// 
			// buttonParse
			// 
			this.buttonParse.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonParse.Location = new System.Drawing.Point(464, 8);
			this.buttonParse.Name = "buttonParse";
			this.buttonParse.TabIndex = 1;
			this.buttonParse.Text = "Parse";
			this.buttonParse.Click += new System.EventHandler(this.buttonParse_Click);
			// 
			// listStatus
			// 
			this.listStatus.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.listStatus.Location = new System.Drawing.Point(8, 40);
			this.listStatus.Name = "listStatus";
			this.listStatus.Size = new System.Drawing.Size(536, 407);
			this.listStatus.TabIndex = 2;
			// 
			// FormParseGINF
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 454);
			this.Controls.Add(this.listStatus);
			this.Controls.Add(this.textGINFPacket);
			this.Controls.Add(this.buttonParse);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormParseGINF";
			this.Text = "FormParseGINF";
			this.ResumeLayout(false);

		}

		#endregion

		private void buttonParse_Click(object sender, System.EventArgs e)
		{
			Parse();
		}

		public void Parse()
		{
			string strStatus = textGINFPacket.Text;
			// BeginUpdate stops the list from redrawing while many items are added, and the
			// finally block ends the update whether or not parsing throws.
			listStatus.BeginUpdate();
			try 
			{
				// Parsing runs before Clear, so a malformed packet leaves the previous results in
				// the list and the exception is appended after them.
				DigitalDomeWorks.DDWStatus ddwStatus = 
					DigitalDomeWorks.ParseStatusPacket(strStatus);
			
				listStatus.Items.Clear();
				listStatus.Items.Add(string.Format("Status received: {0}\n", DateTime.Now.ToString()));
				listStatus.Items.Add("");
				listStatus.Items.Add("Dome");
				listStatus.Items.Add(string.Format("Current Azimuth: {0}", ddwStatus.nCurrentAzimuth));
				listStatus.Items.Add(string.Format("At Home: {0}", ddwStatus.bAtHome));
				listStatus.Items.Add(string.Format("Shutter state: {0}  DSR Swingout state: {1}", ddwStatus.eShutterSensor, ddwStatus.eDSRSensor));
				listStatus.Items.Add(string.Format("Dome Circumference: {0}", ddwStatus.nDomeCircumference));
				listStatus.Items.Add(string.Format("Home CCW Edge: {0} Center: {1}  CW Edge {2}", ddwStatus.nHomeCounterClockwise, ddwStatus.nHomePosition, ddwStatus.nHomeClockwise));
				listStatus.Items.Add(string.Format("Coast: {0}", ddwStatus.nCoast));
				listStatus.Items.Add(string.Format("Slaved to LX-200: {0}", ddwStatus.bIsSlaved));
				listStatus.Items.Add("");
				listStatus.Items.Add("External");
				listStatus.Items.Add("");
				listStatus.Items.Add(string.Format("Firmware version: {0}", ddwStatus.strFirmwareVersion));
				// User pins are formatted in hexadecimal, so a value of 128 shows as 80.
				listStatus.Items.Add(string.Format("User Pins: {0:X}", ddwStatus.btUserPins));
				listStatus.Items.Add(string.Format("LX-200 azimuth: {0}\n", ddwStatus.nLX200Azimuth));
				listStatus.Items.Add("");
				listStatus.Items.Add("Weather");
				listStatus.Items.Add("");
				listStatus.Items.Add(string.Format("Age: {0}", ddwStatus.nWeatherAge));
				listStatus.Items.Add(string.Format("Wind direction: {0} Speed {1}  Peak speed {2}", ddwStatus.nWindDirection, ddwStatus.nWindSpeed, ddwStatus.nWindPeak));
				listStatus.Items.Add(string.Format("Temperature: {0} Humidity: {1}", ddwStatus.nTemperature, ddwStatus.nHumidity));
				listStatus.Items.Add(string.Format("Wetness: {0}  Snow: {1}", ddwStatus.nWetness, ddwStatus.nSnow));
				listStatus.EndUpdate();
			}
			catch (Exception e)
			{
				// The exception object itself is added, and the list box shows its ToString text,
				// which includes the exception type and message.
				listStatus.Items.Add(e);
			}
			finally
			{
				listStatus.EndUpdate();
			}


		}

		/// <summary>
		/// Reading returns the raw packet text as typed. Assigning replaces that text and reparses
		/// at once, so a caller refreshes the list just by setting a new packet.
		/// </summary>
		public string StatusPacket
		{
			get 
			{
				return textGINFPacket.Text;
			}
			set
			{
				textGINFPacket.Text = value;
				Parse();
			}

		}


	}
}
