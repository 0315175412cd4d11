/*
 * Checks the driver factory and the legacy driver wrappers through their public surface. The tests
 * cover how CreateDriver refuses device IDs and interface versions, what a Dome reports before any
 * driver is loaded, what a created telescope reads once connected, and which exceptions unknown
 * ProgIDs and missing late-bound members raise. Each refusal is asserted as a DriverException
 * whose Operation text names the cause.
 */
using System;
using System.Reflection;
using ASCOM.Devices;
using ASCOM.Standards;
using Xunit;

namespace Tests
{
	public class AscomTests
	{
		[Fact]
		public void CreateDriverRefusesBadlyFormedAndUnsupportedDeviceIDs()
		{
			// IDs of one part and of three dotted parts are both refused as unparseable, while the
			// two-part IDs below get past parsing.
			foreach (string strDeviceID in new[] { "Dome", "A.B.Dome" })
				Assert.Contains("parse DeviceID", Assert.Throws<DriverException>(() => DriverFactory.CreateDriver(strDeviceID)).Operation);
			Assert.Contains("not recognized", Assert.Throws<DriverException>(() => DriverFactory.CreateDriver("Vendor.Nonsense")).Operation);
			// Focuser is accepted as a class name but refused as one the factory does not build.
			Assert.Contains("not supported", Assert.Throws<DriverException>(() => DriverFactory.CreateDriver("Vendor.Focuser")).Operation);
		}

		[Fact]
		public void LegacyDriverRefusesBeforeADriverIsLoaded()
		{
			Dome dome = new Dome();
			Assert.Throws<DriverException>(() => dome.DeviceID);
			Assert.Throws<DriverException>(() => ((LegacyDriver)dome).Name);
			Assert.Throws<DriverException>(() => ((LegacyDriver)dome).Description);
			Assert.Throws<DriverException>(() => ((LegacyDriver)dome).DriverInfo);
		}

		[Fact]
		public void CreateDriverGivesATelescopeThatConnectsAndReadsItsPosition()
		{
			// Interface version 1 is accepted for this driver, and the created object is a
			// Telescope.
			Telescope scope = (Telescope)DriverFactory.CreateDriver("ScopeSim.Telescope", new int[] { 1 });
			Assert.Equal("ScopeSim.Telescope", scope.DeviceID);
			scope.Connected = true;
			Assert.True(scope.Connected);
			Assert.Equal(45.0, scope.Altitude);
			Assert.Equal(180.0, scope.Azimuth);
			Assert.Equal(12.0, scope.RightAscension);
			Assert.Equal(30.0, scope.Declination);
			scope.Dispose();
		}

		[Fact]
		public void CreateDriverRefusesADriverOfAnotherInterfaceVersion()
		{
			// Offering only versions 2 and 3, the same driver is refused.
			Assert.Contains("interface version", Assert.Throws<DriverException>(() => DriverFactory.CreateDriver("ScopeSim.Telescope", new int[] { 2, 3 })).Operation);
		}

		[Fact]
		public void TheFinalizerOfAnUndisposedDriverDoesNotCallTheDriver()
		{
			// The profile has no Dispose, so calling it would throw on the finalizer thread.
			Dome dome = new Dome("DriverHelper.Profile");
			// Finalize is protected, so it is reached by reflection; the test passes if the call
			// returns without throwing.
			typeof(LegacyDriver).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dome, null);
			// Keeps the garbage collector from running the finalizer again on its own thread.
			GC.SuppressFinalize(dome);
		}

		[Fact]
		public void UnknownProgIDsAndMissingMembersRaiseTheLibrarysExceptions()
		{
			Assert.Throws<DriverException>(() => new Telescope("Nobody.Telescope"));
			Assert.Throws<DriverException>(() => new LateBoundDriver("Nobody.Telescope"));
			LateBoundDriver driver = new LateBoundDriver("ScopeSim.Telescope");
			// A missing member comes back as a DriverException named after the member, with the
			// MissingMethodException as its inner exception.
			DriverException e = Assert.Throws<DriverException>(() => driver.InvokeMethod("NonExistentMethod"));
			Assert.Equal("NonExistentMethod", e.Operation);
			Assert.IsType<MissingMethodException>(e.InnerException);
		}
	}
}
