/*
 * Tests the Dome driver that DriverFactory creates for DDW.Dome at interface version 1, each test
 * inside a Controller scope. The tests cover connecting and slewing, the refusals when the dome is
 * not connected, out of range, slaved or parked, and the shutter when the Controller is created
 * with false. Each refusal's type is checked on the innermost exception that Refusal returns.
 */
using System;
using System.Reflection;
using ASCOM.Devices;
using ASCOM.Standards;
using Xunit;

namespace Tests
{
	public class DomeDriverTests
	{
		private static Dome CreateDome()
		{
			return (Dome)DriverFactory.CreateDriver("DDW.Dome", new int[] { 1 });
		}

		/// <summary>
		/// The driver's own exception, inside what the late-bound call wraps it in.
		/// </summary>
		private static Exception Refusal(Action call)
		{
			// Record.Exception returns null when the call succeeds, so a call that is not refused
			// fails here with a NullReferenceException.
			Exception e = Record.Exception(call);
			// Walks down every level of wrapping, so the check does not depend on how many layers
			// the call adds.
			while (e.InnerException != null)
				e = e.InnerException;
			return e;
		}

		[Fact]
		public void ConnectAndSlewToAnAzimuth()
		{
			using (new Controller())
			using (Dome dome = CreateDome())
			{
				Assert.False(dome.Connected);
				dome.Connected = true;
				Assert.True(dome.Connected);
				Assert.True(dome.AtHome);
				// Right after connecting, before any shutter command, the shutter reports
				// shutterError.
				Assert.Equal(ShutterState.shutterError, dome.ShutterStatus);
				dome.SlewToAzimuth(90);
				// Waiting for Slewing to turn on first keeps the next wait from passing before the
				// slew has begun.
				Controller.WaitFor(() => dome.Slewing);
				Controller.WaitFor(() => !dome.Slewing);
				// 90° ends at 42 of 170 units, about 88.94°, as in the controller tests.
				Assert.Equal(42 * 360.0 / 170, dome.Azimuth, 6);
				dome.Connected = false;
				Assert.False(dome.Connected);
			}
		}

		[Fact]
		public void TheDriversRefusalsReachTheCaller()
		{
			using (new Controller())
			using (Dome dome = CreateDome())
			{
				// Before connecting, both commands and reads are refused with
				// NotConnectedException.
				Assert.IsType<NotConnectedException>(Refusal(() => dome.SlewToAzimuth(90)));
				Assert.IsType<NotConnectedException>(Refusal(() => { double d = dome.Azimuth; }));
				dome.Connected = true;
				// 360 itself is out of range.
				Assert.IsType<ArgumentOutOfRangeException>(Refusal(() => dome.SlewToAzimuth(360)));
				Assert.IsType<ASCOM.Standards.NotImplementedException>(Refusal(() => dome.SyncToAzimuth(10)));
				dome.Slaved = true;
				Assert.True(dome.Slaved);
				// While the dome is slaved, both slewing and parking are refused; slaving is
				// turned off again before the dome is disposed.
				Assert.IsType<SlavedException>(Refusal(() => dome.SlewToAzimuth(90)));
				Assert.IsType<SlavedException>(Refusal(() => dome.Park()));
				dome.Slaved = false;
			}
		}

		[Fact]
		public void ParkClosesTheShutterAndHoldsUntilTheNextSlew()
		{
			using (new Controller())
			using (Dome dome = CreateDome())
			{
				dome.Connected = true;
				dome.SlewToAzimuth(180);
				Controller.WaitFor(() => dome.Slewing);
				Controller.WaitFor(() => !dome.Slewing);
				dome.Park();
				// Park returns before parking completes: AtPark is false at first and turns true
				// later, with the shutter closed and the dome at home.
				Assert.False(dome.AtPark);
				Controller.WaitFor(() => dome.AtPark);
				Assert.Equal(ShutterState.shutterClosed, dome.ShutterStatus);
				Assert.True(dome.AtHome);
				// While the dome is parked, FindHome and CloseShutter are refused with
				// ParkedException.
				Assert.IsType<ParkedException>(Refusal(() => dome.FindHome()));
				Assert.IsType<ParkedException>(Refusal(() => dome.CloseShutter()));
				// A new slew clears AtPark at once.
				dome.SlewToAzimuth(90);
				Assert.False(dome.AtPark);
			}
		}

		[Fact]
		public void OpenShutterDoesNothingWhileTheShutterMotorIsOff()
		{
			// Created with false, the Controller leaves the driver reporting CanSetShutter as
			// false, as asserted below.
			using (new Controller(false))
			using (Dome dome = CreateDome())
			{
				dome.Connected = true;
				Assert.False(dome.CanSetShutter);
				// OpenShutter returns without raising; half a second later nothing is slewing and
				// the shutter status is unchanged.
				dome.OpenShutter();
				System.Threading.Thread.Sleep(500);
				Assert.False(dome.Slewing);
				Assert.Equal(ShutterState.shutterError, dome.ShutterStatus);
				// CloseShutter, unlike OpenShutter, is refused with NotImplementedException.
				Assert.IsType<ASCOM.Standards.NotImplementedException>(Refusal(() => dome.CloseShutter()));
			}
		}
	}
}
