/*
 * Drives the dome test form end to end against the controller simulator that Controller starts on
 * a pseudo-terminal, checking the LEDs, buttons, text boxes and dome picture. Each test opens a
 * Controller before the form, so the settings file already points at the simulator's port when the
 * form connects. Handlers run through reflection, and WaitFor pumps window messages until the
 * asynchronous updates arrive.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ASCOM.Controls;
using EVTARIX.DDW;
using EVTARIX.DDW.Test;
using Xunit;

namespace Tests
{
	public class HarnessTests
	{
		/// <summary>
		/// A LED counts as lit when its Enabled property is true.
		/// </summary>
		private static bool Lit(FormDDWTest form, string strLed)
		{
			return Driver.Field<LEDRedGreen>(form, strLed).Enabled;
		}

		/// <summary>
		/// WaitFor keeps messages running, so the form's own updates can light the home LED; the
		/// caller owns and disposes the shown form.
		/// </summary>
		private static FormDDWTest ConnectedHarness()
		{
			FormDDWTest form = new FormDDWTest();
			form.Show();
			Driver.Handle(form, "buttonCreateObj_Click");
			Driver.Handle(form, "buttonConnect_Click");
			Controller.WaitFor(() => Lit(form, "ledHome"));
			return form;
		}

		[Fact]
		public void ConnectRotateAndHomeWithTheLightsAndPictureFollowing()
		{
			// The usings dispose the form first and the Controller last, so the simulator outlives
			// the connection.
			using (new Controller())
			using (FormDDWTest form = ConnectedHarness())
			{
				Assert.True(form.m_Dome.Connected);
				Assert.True(Lit(form, "ledShutterUnknown"));
				Assert.False(Lit(form, "ledShutterOpen"));
				Button buttonEast = Driver.Field<Button>(form, "buttonEast");
				Driver.Handle(form, "buttonEast_Click");
				// The button goes disabled while the dome moves; waiting only for enabled could
				// pass before the move starts.
				Controller.WaitFor(() => !buttonEast.Enabled);
				Controller.WaitFor(() => buttonEast.Enabled);
				// 42 * 360 / 170 is 88.94…, shown with one decimal as "88.9°".
				Assert.Equal(string.Format("{0:F1}°", 42 * 360.0 / 170), Driver.Field<TextBox>(form, "textAzimuth").Text);
				Assert.False(Lit(form, "ledHome"));
				Assert.False(Lit(form, "ledMotion"));
				// The cast to float matches the type of DomeAzimuth, so Equal compares floats.
				Assert.Equal((float)(42 * 360.0 / 170), Driver.Field<GaldeVel.ScopeAndDome>(form, "picScopeAndDome").pictureHomeDome.DomeAzimuth);

				Driver.Handle(form, "buttonHome_Click");
				Controller.WaitFor(() => Lit(form, "ledHome"));
				Driver.Handle(form, "buttonDisconnect_Click");
				Assert.False(form.m_Dome.Connected);
				Driver.Handle(form, "buttonDestroyObj_Click");
				Assert.Null(form.m_Dome);
			}
		}

		[Fact]
		public void ShutterAllStopAndSlaving()
		{
			using (new Controller())
			using (FormDDWTest form = ConnectedHarness())
			{
				Driver.Handle(form, "buttonOpen_Click");
				Controller.WaitFor(() => Lit(form, "ledShutterOpen"));
				Assert.False(Lit(form, "ledShutterUnknown"));
				Assert.Equal(100, Driver.Field<GaldeVel.ScopeAndDome>(form, "picScopeAndDome").pictureHomeDome.ShutterPercentOpen);

				Driver.Handle(form, "buttonTrain_Click");
				Controller.WaitFor(() => Lit(form, "ledMotion"));
				Driver.Handle(form, "buttonAllStop_Click");
				Controller.WaitFor(() => !Lit(form, "ledMotion"));
				Assert.True(Driver.Field<Button>(form, "buttonTrain").Enabled);

				// Setting Checked from code raises the change handler, just as a click would.
				Driver.Field<CheckBox>(form, "checkLX200").Checked = true;
				Controller.WaitFor(() => Lit(form, "ledSlaved"));
				Driver.Field<CheckBox>(form, "checkLX200").Checked = false;
				Controller.WaitFor(() => !Lit(form, "ledSlaved"));
			}
		}

		[Fact]
		public void PollStatusShowsThePacketParsedAndABadPacketListsItsException()
		{
			using (new Controller())
			using (FormDDWTest form = ConnectedHarness())
			{
				Driver.Handle(form, "buttonPoll_Click");
				ListBox list = Driver.Field<ListBox>(form.m_frmStatus, "listStatus");
				Assert.Contains("Current Azimuth: 22", list.Items.Cast<object>().Select(o => o.ToString()));
				form.m_frmStatus.StatusPacket = "V4,170,22,2,22,0,0,2,0,12,32,0,128,255,255,255,255,40,7,255,999,1,0";
				Assert.Contains("Wetness: 40  Snow: 7", list.Items.Cast<object>().Select(o => o.ToString()));
				Driver.Handle(form, "buttonParse_Click");
				// The list holds the exception object itself, so IsType checks the item and not
				// its text.
				Assert.IsType<FormatException>(list.Items[list.Items.Count - 1]);
			}
		}

		[Fact]
		public void TheSetupDialogListsThePortsThatOpenAndKeepsTheEditedSettings()
		{
			// The current directory is process-wide, so the finally block restores it even when an
			// assertion fails.
			string strFolder = Environment.CurrentDirectory;
			using (Controller controller = new Controller())
			using (DigitalDomeWorks dome = new DigitalDomeWorks())
			{
				Environment.CurrentDirectory = Path.GetDirectoryName(controller.Port);
				try
				{
					Assert.Equal(new object[] { "COM1:" }, new GaldeVel.PortEnumerator().PortList.ToArray());
					string[] astrPorts = null;
					// SetupDialog blocks in a modal loop, so the answer timer must be armed first;
					// it fires inside that loop.
					Driver.Answer("Digital DomeWorks Preferences", dialog =>
					{
						ComboBox combo = Driver.Field<ComboBox>(dialog, "comboPort");
						astrPorts = combo.Items.Cast<string>().ToArray();
						combo.SelectedIndex = 0;
						Driver.Field<CheckBox>(dialog, "checkShutterMotor").Checked = false;
						Driver.Field<Button>(dialog, "buttonOK").PerformClick();
					});
					dome.SetupDialog();
					// The port list is copied inside the callback and checked only after the
					// dialog closes.
					Assert.Equal(new[] { "COM1:" }, astrPorts);
					Assert.Equal("COM1:", dome.m_Settings.port);
					Assert.False(dome.ShutterMotorInstalled);
					dome.Open();
					Assert.True(dome.Connected);
				}
				finally
				{
					Environment.CurrentDirectory = strFolder;
				}
			}
		}
	}
}
