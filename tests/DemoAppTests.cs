/*
 * Drives the demo application's forms as a user would, but by calling their event handlers through
 * Driver.Handle and reading their private controls through Driver.Field. MainWindow picks a device
 * class and a driver. Opened clicks Open and returns the window that appears. Each test then
 * checks what that window shows: the dome's connection, rotation, LEDs and driver info, the
 * telescope's position labels and capabilities, the refusal of other classes, and the legacy dome
 * chooser. Dialogs are answered by title through Driver.Answer, registered before the handler that
 * opens them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ASCOM.Controls;
using ASCOM.Devices;
using ASCOM.Standards;
using GaldeVel.ASCOMDemoApp;
using Xunit;

namespace Tests
{
	public class DemoAppTests
	{
		/// <summary>
		/// The main window with a device class picked and a driver chosen, as a user does.
		/// </summary>
		private static FormMain MainWindow(string strClass, string strDeviceID)
		{
			Driver.RegisterDomeAndTelescope();
			FormMain form = new FormMain();
			form.Show();
			// Setting SelectedItem from code does not raise SelectionChangeCommitted, so its
			// handler is called by hand to do what a user's pick would.
			Driver.Field<ComboBox>(form, "comboDeviceClass").SelectedItem = strClass;
			Driver.Handle(form, "comboDeviceClass_SelectionChangeCommitted");
			// Set after the class is committed, since the Chooser reads back only IDs of its
			// current DeviceClass.
			Driver.Field<Chooser>(form, "ctlChooser").DeviceID = strDeviceID;
			return form;
		}

		private static T Opened<T>(FormMain form) where T : Form
		{
			Driver.Handle(form, "buttonOpen_Click");
			// The newest FormMain-opened window of type T is taken as the last of that type in
			// Application.OpenForms.
			return Application.OpenForms.OfType<T>().Last();
		}

		private static string Text(Form form, string strLabel)
		{
			// Reads the Text of whatever control the named private field holds, such as a button
			// or a label.
			return Driver.Field<Control>(form, strLabel).Text;
		}

		[Fact]
		public void TheDomeWindowConnectsRotatesAndShowsItsDriverInfo()
		{
			using (new Controller())
			using (FormMain main = MainWindow("Dome", "DDW.Dome"))
			using (FormDomeV1 form = Opened<FormDomeV1>(main))
			{
				Assert.Equal("Connect", Text(form, "buttonConnect"));
				bool bRefused = false;
				// Rotating before connecting brings up a dialog titled Rotate; the answer records
				// that it appeared and closes it.
				Driver.Answer("Rotate", dialog => { bRefused = true; dialog.Close(); });
				Driver.Handle(form, "buttonRotate_Click");
				Assert.True(bRefused);
				Driver.Handle(form, "buttonConnect_Click");
				Assert.Equal("Disconnect", Text(form, "buttonConnect"));
				// 90° is 42.5 units of the 170-unit circumference and the dome settles at 42, so
				// the expected azimuth is 42 × 360 / 170 ≈ 88.94°.
				Driver.Field<NumericUpDown>(form, "numericAzimuth").Value = 90;
				Driver.Handle(form, "buttonRotate_Click");
				// The refresh timer's tick is called by hand inside each wait, first until the
				// moving LED lights and then until it goes dark, so the assertions below read the
				// finished rotation.
				Controller.WaitFor(() => { Driver.Handle(form, "timerRefreshIndicators_Tick"); return Driver.Field<LEDRedGreen>(form, "ledMoving").Enabled; });
				Controller.WaitFor(() => { Driver.Handle(form, "timerRefreshIndicators_Tick"); return !Driver.Field<LEDRedGreen>(form, "ledMoving").Enabled; });
				double dAzimuth = 42 * 360.0 / 170;
				// The label is the azimuth in default double formatting followed by a degree sign.
				Assert.Equal(string.Format("{0}°", dAzimuth), Text(form, "labelAzimuth"));
				// The dome picture holds the azimuth as a float, hence the cast.
				Assert.Equal((float)dAzimuth, Driver.Field<GaldeVel.PictureHomeDome>(form, "pictureHomeDome").DomeAzimuth);
				Assert.True(Driver.Field<LEDRedGreen>(form, "ledConnected").Enabled);
				Assert.True(Driver.Field<LEDRedGreen>(form, "ledShutter").Enabled);
				Assert.False(Driver.Field<LEDRedGreen>(form, "ledAtHome").Enabled);
				Assert.False(Driver.Field<LEDRedGreen>(form, "ledAtPark").Enabled);

				Driver.Handle(form, "buttonInfo_Click");
				// The info button opens a FormDriverInfo; the newest one is read and disposed
				// here.
				using (FormDriverInfo info = Application.OpenForms.OfType<FormDriverInfo>().Last())
				{
					Assert.Contains("ddw.dome", info.Text.ToLowerInvariant());
					Assert.Contains("Name = Digital DomeWorks", Driver.Field<ListBox>(info, "listDescriptiveText").Items.Cast<string>());
					Assert.Contains("CanPark = True", Driver.Field<ListBox>(info, "listCapabilities").Items.Cast<string>());
				}
				// A second click on the same button disconnects and restores the Connect caption.
				Driver.Handle(form, "buttonConnect_Click");
				Assert.Equal("Connect", Text(form, "buttonConnect"));
			}
		}

		[Fact]
		public void TheTelescopeWindowConnectsAndShowsThePosition()
		{
			using (FormMain main = MainWindow("Telescope", "ScopeSim.Telescope"))
			using (FormTelescopeV1 form = Opened<FormTelescopeV1>(main))
			{
				Driver.Handle(form, "buttonConnect_Click");
				Assert.Equal("Disconnect", Text(form, "buttonConnect"));
				// One tick fills every position label with two decimals and its unit.
				Driver.Handle(form, "timerRefreshIndicators_Tick");
				Assert.Equal("Alt=45.00°", Text(form, "labelAltitude"));
				Assert.Equal("Az=180.00°", Text(form, "labelAzimuth"));
				Assert.Equal("RA=12.00h", Text(form, "labelRA"));
				Assert.Equal("Dec=30.00°", Text(form, "labelDec"));
				// Tracking reads on and the moving LED off, and the driver info lists CanSlew as
				// False.
				Assert.True(Driver.Field<LEDRedGreen>(form, "ledTracking").Enabled);
				Assert.False(Driver.Field<LEDRedGreen>(form, "ledMoving").Enabled);
				Assert.Equal(180.0, Driver.Field<GaldeVel.PictureAltAzScopeGraphic>(form, "pictureAltAzScopeGraphic").Azimuth);

				Driver.Handle(form, "buttonInfo_Click");
				using (FormDriverInfo info = Application.OpenForms.OfType<FormDriverInfo>().Last())
				{
					string[] capabilities = Driver.Field<ListBox>(info, "listCapabilities").Items.Cast<string>().ToArray();
					Assert.Contains("CanSetTracking = True", capabilities);
					Assert.Contains("CanSlew = False", capabilities);
				}
			}
		}

		[Fact]
		public void AnyOtherClassIsRefusedByTheDriverFactory()
		{
			// Focuser with no driver chosen: clicking Open ends in a DriverException from the
			// factory.
			using (FormMain main = MainWindow("Focuser", ""))
				Assert.Throws<DriverException>(() => Driver.Handle(main, "buttonOpen_Click"));
		}

		[Fact]
		public void TheNotImplementedTestRaisesTheLibrarysException()
		{
			using (FormMain main = MainWindow("Telescope", "ScopeSim.Telescope"))
				Assert.Equal("NonExistentMethod", Assert.Throws<DriverException>(() => Driver.Handle(main, "menuTestNotImplemented_Click")).Operation);
		}

		[Fact]
		public void TheLegacyChooserListsTheDomesAndLoadsTheChosenDriver()
		{
			using (FormMain main = MainWindow("Dome", "DDW.Dome"))
			{
				int nSelected = 0;
				Driver.Answer("ASCOM Dome Chooser", dialog =>
				{
					// Reads which list entry the chooser preselected, then cancels; -1 means no
					// entry was selected.
					nSelected = dialog.Controls.OfType<ListBox>().Single().SelectedIndex;
					dialog.CancelButton.PerformClick();
				});
				Driver.Handle(main, "menuTestsChooseDomePreselect_Click");
				Assert.Equal(-1, nSelected);
			}
			using (Dome dome = new Dome())
			{
				// Accepting the dialog makes Choose return the offered ID and load that driver, so
				// Name answers here where a Dome with no driver loaded throws.
				Driver.Answer("ASCOM Dome Chooser", dialog => dialog.AcceptButton.PerformClick());
				Assert.Equal("ddw.dome", dome.Choose("DDW.Dome").ToLowerInvariant());
				Assert.Equal("Digital DomeWorks", dome.Name);
			}
		}
	}
}
