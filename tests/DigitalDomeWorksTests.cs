/*
 * Tests the Digital DomeWorks class on its own. The tests cover parsing the comma-separated status
 * packet, saving settings to a folder and loading them back, failing Open when nothing answers on
 * the port, and rotating, stopping, moving the shutter and slaving inside a Controller scope.
 * Positions count in units of the dome circumference from the status packet, 170 in the sample, so
 * degrees are units × 360 / 170. Counting the PositionChange, MotionDetected and MotionCeased
 * events shows when a move has finished.
 */
using System;
using System.IO;
using EVTARIX.DDW;
using Xunit;

namespace Tests
{
	public class DigitalDomeWorksTests
	{
		private const string csSample = "V4,170,22,2,22,0,0,2,0,12,32,0,128,255,255,255,255,255,255,255,999,1,0";

		[Fact]
		public void ParseStatusPacketReadsTheSampleAndRefusesMalformedText()
		{
			// The firmware field loses its leading V, and the sensor fields come back as
			// SensorState values.
			DigitalDomeWorks.DDWStatus status = DigitalDomeWorks.ParseStatusPacket(csSample);
			Assert.Equal("4", status.strFirmwareVersion);
			Assert.Equal(170, status.nDomeCircumference);
			Assert.Equal(22, status.nCurrentAzimuth);
			Assert.True(status.bAtHome);
			Assert.Equal(DigitalDomeWorks.SensorState.Indeterminate, status.eShutterSensor);
			Assert.Equal(DigitalDomeWorks.SensorState.Open, status.eDSRSensor);
			Assert.Equal(12, status.nHomeCounterClockwise);
			Assert.Equal(32, status.nHomeClockwise);
			Assert.Equal(999, status.nLX200Azimuth);
			// Empty text, a packet cut off after three fields and a non-numeric field each raise
			// FormatException.
			Assert.Throws<FormatException>(() => DigitalDomeWorks.ParseStatusPacket(""));
			Assert.Throws<FormatException>(() => DigitalDomeWorks.ParseStatusPacket("V4,170,22"));
			Assert.Throws<FormatException>(() => DigitalDomeWorks.ParseStatusPacket(csSample.Replace(",999,", ",x,")));
		}

		[Fact]
		public void SettingsAreWrittenAndReadBack()
		{
			// A fresh GUID-named folder under the temp path keeps this run's settings file apart
			// from any other.
			string strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			using (DigitalDomeWorks dome = new DigitalDomeWorks())
			{
				dome.LoadSettings(strFolder);
				dome.m_Settings.port = "COM7:";
				dome.m_Settings.bShutterMotorInstalled = true;
				dome.m_Settings.eDeviceNamingConvention = GaldeVel.PortEnumerator.DeviceNamingConvention.UNC;
				// The second instance sees these values only through what is written to the folder
				// here.
				dome.WriteSettings();
			}
			using (DigitalDomeWorks dome = new DigitalDomeWorks())
			{
				dome.LoadSettings(strFolder);
				Assert.Equal("COM7:", dome.m_Settings.port);
				// baudRate was never set, so 9600 is the value the settings hold without being
				// set.
				Assert.Equal(9600, dome.m_Settings.baudRate);
				// ShutterMotorInstalled reads back the flag written as bShutterMotorInstalled.
				Assert.True(dome.ShutterMotorInstalled);
				Assert.Equal(GaldeVel.PortEnumerator.DeviceNamingConvention.UNC, dome.m_Settings.eDeviceNamingConvention);
			}
			Directory.Delete(strFolder, true);
		}

		[Fact]
		public void OpenWithNoControllerRaises()
		{
			using (DigitalDomeWorks dome = new DigitalDomeWorks())
			{
				// A path that is no port at all; any ApplicationException or subclass is accepted,
				// and the dome must not be left connected.
				dome.m_Settings.port = Path.Combine(Path.GetTempPath(), "no-such-port");
				Assert.IsAssignableFrom<ApplicationException>(Record.Exception(() => dome.Open()));
				Assert.False(dome.Connected);
			}
			string strPort = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			// socat makes a pseudo-terminal linked at strPort whose other end only runs sleep, so
			// the port opens but no reply comes.
			using (System.Diagnostics.Process silent = System.Diagnostics.Process.Start("socat", "pty,link=" + strPort + ",raw,echo=0 EXEC:\"sleep 30\""))
			using (DigitalDomeWorks dome = new DigitalDomeWorks())
			{
				// The link exists only once socat has started, so Open waits for it.
				Controller.WaitFor(() => File.Exists(strPort));
				dome.m_Settings.port = strPort;
				Assert.Contains("does not answer", Assert.Throws<ApplicationException>(() => dome.Open()).Message);
				Assert.False(dome.Online);
				// Ends socat before its 30-second sleep runs out.
				silent.Kill();
			}
		}

		[Fact]
		public void ConnectRotateAndStop()
		{
			using (Controller controller = new Controller())
			using (DigitalDomeWorks dome = new DigitalDomeWorks())
			{
				int nPositions = 0, nCeased = 0, nDetected = 0;
				dome.PositionChange += delegate { nPositions++; };
				dome.MotionDetected += delegate { nDetected++; };
				dome.MotionCeased += delegate { nCeased++; };
				dome.Open();
				Assert.True(dome.Connected);
				Assert.True(dome.AtHome);
				// 22 units of 170 is about 46.59°, the at-home position the dome starts from.
				Assert.Equal(22 * 360.0 / 170, dome.AzimuthDegrees, 6);
				Assert.Equal("4", dome.FirmwareVersion);

				// 90° is 42.5 units; the dome stops at 42 after 20 one-unit position changes from
				// 22, with one start and one stop of motion.
				dome.RotateToAzimuth(90);
				Controller.WaitFor(() => nCeased == 1);
				Assert.Equal(1, nDetected);
				Assert.Equal(20, nPositions);
				Assert.Equal(42 * 360.0 / 170, dome.AzimuthDegrees, 6);
				Assert.False(dome.AtHome);
				Assert.False(dome.IsMoving);

				// 270° is 127.5 units, so the move would end at 128; it is stopped part way, once
				// more than 25 position changes have been counted.
				dome.RotateToAzimuth(270);
				Controller.WaitFor(() => dome.IsMoving && nPositions > 25);
				dome.AllStop();
				Controller.WaitFor(() => nCeased == 2);
				double dStopped = dome.AzimuthDegrees;
				// After a pause, a fresh status poll must show the same azimuth, so the motion
				// really stopped, at neither the start nor the target.
				System.Threading.Thread.Sleep(300);
				dome.PollStatus();
				Assert.Equal(dStopped, dome.AzimuthDegrees);
				Assert.NotEqual(42 * 360.0 / 170, dStopped);
				Assert.NotEqual(128 * 360.0 / 170, dStopped);
				dome.Close();
				Assert.False(dome.Connected);
			}
		}

		[Fact]
		public void ShutterAndSlaving()
		{
			using (Controller controller = new Controller())
			using (DigitalDomeWorks dome = new DigitalDomeWorks())
			{
				int nCeased = 0;
				dome.MotionCeased += delegate { nCeased++; };
				dome.Open();
				// Each shutter move ends with one MotionCeased, so the count shows that opening
				// has finished before closing is sent.
				dome.OpenShutter();
				Controller.WaitFor(() => nCeased == 1);
				Assert.Equal(DigitalDomeWorks.SensorState.Open, dome.ShutterState);
				dome.CloseShutter();
				Controller.WaitFor(() => nCeased == 2);
				Assert.Equal(DigitalDomeWorks.SensorState.Closed, dome.ShutterState);

				dome.SlaveToLX200(true);
				Assert.True(dome.IsSlaved);
				dome.SlaveToLX200(false);
				Assert.False(dome.IsSlaved);
			}
		}
	}
}
