/*
 * Exercises two controls directly. The LED's Lit state is sampled across 64 cadence slots and with
 * Enabled off. The Chooser's DeviceID reads back only IDs registered for its current DeviceClass,
 * and the Chooser can open the chosen driver's properties dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ASCOM.Controls;
using ASCOM.Standards;
using Xunit;

namespace Tests
{
	public class ControlsTests
	{
		[Fact]
		public void ALampIsLitExactlyInTheSlotsItsCadenceSetsAndDarkWhenNotEnabled()
		{
			using (LEDRedGreen led = new LEDRedGreen())
			{
				led.Cadence = CadencePattern.OneThreeOff;
				// Steps Slot through 0 to 63 and samples Lit after each step, so the array is the
				// lamp's on/off pattern.
				bool[] abLit = Enumerable.Range(0, 64).Select(i => { led.Slot = i; return led.Lit; }).ToArray();
				// OneThreeOff lights the first 4 slots of every 16: slots 0-3, 16-19, 32-35 and
				// 48-51.
				Assert.Equal(Enumerable.Range(0, 64).Select(i => i % 16 < 4), abLit);
				led.Cadence = CadencePattern.ThreeOneThreeOff;
				abLit = Enumerable.Range(0, 64).Select(i => { led.Slot = i; return led.Lit; }).ToArray();
				// ThreeOneThreeOff lights slots 0-11 and 16-27 and leaves the rest of the 64 dark.
				Assert.Equal(Enumerable.Range(0, 64).Select(i => i < 12 || (i >= 16 && i < 28)), abLit);
				led.Cadence = CadencePattern.OnSteady;
				led.Slot = 7;
				Assert.True(led.Lit);
				// Disabling overrides the cadence: OnSteady is lit at slot 7, yet Lit turns false.
				led.Enabled = false;
				Assert.False(led.Lit);
			}
		}

		[Fact]
		public void TheChooserListsTheDriversRegisteredForItsClass()
		{
			Driver.RegisterDomeAndTelescope();
			using (Chooser chooser = new Chooser())
			{
				chooser.DeviceClass = DriverClass.Dome;
				chooser.DeviceID = "DDW.Dome";
				// Compared in lower case because the casing of the stored ID is not asserted.
				Assert.Equal("ddw.dome", chooser.DeviceID.ToLowerInvariant());
				chooser.DeviceID = "ScopeSim.Telescope";
				// A telescope ID is refused while the class is Dome and reads back empty.
				Assert.Equal("", chooser.DeviceID);
				chooser.DeviceID = "DDW.Dome";
				bool bShown = false;
				using (new Controller())
				{
					// Registered before the click it answers; the answer cancels the dialog, and
					// the flag records that it appeared.
					Driver.Answer("Digital DomeWorks Preferences", dialog => { bShown = true; Driver.Field<Button>(dialog, "buttonCancel").PerformClick(); });
					Driver.Handle(chooser, "buttonProperties_Click");
				}
				Assert.True(bShown);
				chooser.DeviceClass = DriverClass.Telescope;
				chooser.DeviceID = "ScopeSim.Telescope";
				Assert.Equal("scopesim.telescope", chooser.DeviceID.ToLowerInvariant());
			}
		}
	}
}
