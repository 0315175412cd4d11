/*
 * Test program that draws a telescope and dome and lets the user move them with sliders. The
 * altitude slider (1 to 90) and the azimuth slider (0 to 359) set the scope picture directly, and
 * the azimuth also becomes the dome's target. When Slave Dome is checked, a timer moves the dome
 * azimuth one degree per tick toward that target and stops once it is within a degree.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GaldeVel
{
	/// <summary>
	/// Test form for the telescope and dome drawing.
	/// </summary>
	public class FormScopeTest : System.Windows.Forms.Form
	{
		private Prodige.Drawing.Canvas canvas1;
		private System.Windows.Forms.TrackBar trackAltitude;
		private System.Windows.Forms.TrackBar trackAzimuth;
		private System.Windows.Forms.CheckBox checkSlave;
		private System.Windows.Forms.Timer timerDomeSlave;
		/// <summary>
		/// This picture is drawn inside canvas1, and its scope and dome sub-pictures are what the
		/// sliders and the timer change.
		/// </summary>
		private GaldeVel.ScopeAndDome pictureScopeAndDome;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FormScopeTest()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.canvas1 = new Prodige.Drawing.Canvas();
			this.trackAltitude = new System.Windows.Forms.TrackBar();
			this.trackAzimuth = new System.Windows.Forms.TrackBar();
			this.checkSlave = new System.Windows.Forms.CheckBox();
			this.timerDomeSlave = new System.Windows.Forms.Timer(this.components);
			this.pictureScopeAndDome = new GaldeVel.ScopeAndDome();
			((System.ComponentModel.ISupportInitialize)(this.trackAltitude)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackAzimuth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureScopeAndDome)).BeginInit();
			this.SuspendLayout();
			// 
			// canvas1
			// 
			this.canvas1.AllowDrop = true;
			this.canvas1.AutoScrollMargin = new System.Drawing.Size(20, 20);
			this.canvas1.AutoSizePadding = new System.Drawing.Size(10, 10);
			this.canvas1.AutoSizePicture = true;
			this.canvas1.BackColor = System.Drawing.SystemColors.Window;
			this.canvas1.Location = new System.Drawing.Point(16, 8);
			this.canvas1.Name = "canvas1";
			this.canvas1.Picture = this.pictureScopeAndDome;
			this.canvas1.PictureVerticalAlignment = Prodige.Drawing.VerticalAlignment.Bottom;
			this.canvas1.Size = new System.Drawing.Size(552, 552);
			this.canvas1.TabIndex = 0;
			// 
			// trackAltitude
			// 
			this.trackAltitude.Location = new System.Drawing.Point(616, 24);
			this.trackAltitude.Maximum = 90;
			this.trackAltitude.Minimum = 1;
			this.trackAltitude.Name = "trackAltitude";
			this.trackAltitude.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackAltitude.Size = new System.Drawing.Size(45, 528);
			this.trackAltitude.TabIndex = 1;
			this.trackAltitude.Value = 1;
			this.trackAltitude.Scroll += new System.EventHandler(this.trackAltitude_Scroll);
			// 
			// trackAzimuth
			// 
			this.trackAzimuth.Location = new System.Drawing.Point(16, 576);
			this.trackAzimuth.Maximum = 359;
			this.trackAzimuth.Name = "trackAzimuth";
			this.trackAzimuth.Size = new System.Drawing.Size(560, 45);
			this.trackAzimuth.TabIndex = 2;
			this.trackAzimuth.Scroll += new System.EventHandler(this.trackAzimuth_Scroll);
			// 
			// checkSlave
			// 
			this.checkSlave.Location = new System.Drawing.Point(584, 584);
			this.checkSlave.Name = "checkSlave";
			this.checkSlave.Size = new System.Drawing.Size(88, 24);
			this.checkSlave.TabIndex = 3;
			this.checkSlave.Text = "Slave Dome";
			this.checkSlave.CheckedChanged += new System.EventHandler(this.checkSlave_CheckedChanged);
			// 
			// timerDomeSlave
			// 
			this.timerDomeSlave.Tick += new System.EventHandler(this.timerDomeSlave_Tick);
			// 
			// FormScopeTest
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 646);
			this.Controls.Add(this.checkSlave);
			this.Controls.Add(this.trackAzimuth);
			this.Controls.Add(this.trackAltitude);
			this.Controls.Add(this.canvas1);
			this.Name = "FormScopeTest";
			this.Text = "FormScopeTest";
			this.Load += new System.EventHandler(this.FormScopeTest_Load);
			((System.ComponentModel.ISupportInitialize)(this.trackAltitude)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackAzimuth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureScopeAndDome)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new FormScopeTest());
		}

		private void trackAltitude_Scroll(object sender, System.EventArgs e)
		{
			pictureScopeAndDome.pictureAltAzScope.Altitude = trackAltitude.Value;

		}

		private void trackAzimuth_Scroll(object sender, System.EventArgs e)
		{
			SetScopeAzimuth(trackAzimuth.Value);
		}

		/// <summary>
		/// The target is stored before the timer may start, so the first tick already steers toward
		/// the new azimuth. With slaving off the target is still kept and is used once the box is
		/// checked.
		/// </summary>
		private void SetScopeAzimuth(double dAz)
		{
			pictureScopeAndDome.pictureAltAzScope.Azimuth = dAz;
			m_dTargetAzimuth = dAz;
			if (checkSlave.Checked) 
			{
				timerDomeSlave.Start();
			}
		}

		private void FormScopeTest_Load(object sender, System.EventArgs e)
		{
			// This matches the altitude slider's starting value and minimum of 1, and it starts
			// the dome at azimuth 0 with the shutter fully open.
			pictureScopeAndDome.pictureAltAzScope.Altitude = 1;
			pictureScopeAndDome.pictureAltAzScope.Azimuth = 0;
			pictureScopeAndDome.pictureHomeDome.DomeAzimuth = 0;
			pictureScopeAndDome.pictureHomeDome.ShutterPercentOpen = 100;
		}

		/// <summary>
		/// This is the azimuth the slaved dome moves toward, and only SetScopeAzimuth sets it.
		/// </summary>
		public double m_dTargetAzimuth;


		private void checkSlave_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the box starts following at once even if the scope has not moved, and
			// unchecking it leaves the dome where it stopped.
			if (checkSlave.Checked) 
			{
				timerDomeSlave.Start();
			}
			else
			{
				timerDomeSlave.Stop();
			}
		}

		private void timerDomeSlave_Tick(object sender, System.EventArgs e)
		{
			// move the dome towards target

			double dDomeAz = pictureScopeAndDome.pictureHomeDome.DomeAzimuth;
			// The difference ignores the wrap at 360, so from a dome at 0 a target of 359 is
			// reached by climbing 359 one-degree steps rather than by one step down.
			double dDelta = m_dTargetAzimuth - dDomeAz;
			int nDir = Math.Sign(dDelta);

			// Example: a target of 10 and a dome at 7.5 give a delta of 2.5, so the dome steps to
			// 8.5 and then 9.5. The delta is then 0.5, which is under 1, so the timer stops with
			// the dome half a degree short.
			if (Math.Abs(dDelta) >= 1) 
			{
				pictureScopeAndDome.pictureHomeDome.DomeAzimuth += nDir;
			}
			else
			{
				timerDomeSlave.Stop();
			}
		}




	}
}
