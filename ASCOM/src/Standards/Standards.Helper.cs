using System;
namespace ASCOM.Standards
{
	//
	// ASCOM API "V2 Legacy" enum and interface definitions.
	//
	/// <summary>
	/// Constant for well known urls.
	/// </summary>
	public struct Constants
	{
		/// <summary>
		/// Web address for ASCOM Standards
		/// </summary>
		public const string urlASCOMStandards = "http://www.ascom-standards.org";
		/// <summary>
		/// Web address for GaldeVel extensions
		/// </summary>
		public const string urlGaldeVel = "http://driver-extensions.example";
	}

	/// <summary>
	/// ASCOM Driver class for legacy drivers.
	/// </summary>
	public enum DriverClass
	{
		/// <summary>
		/// ASCOM Telescope Driver
		/// </summary>
		Telescope = 0,
		/// <summary>
		/// ASCOM Focuser Driver
		/// </summary>
		Focuser = 1,
		/// <summary>
		/// ASCOM Dome Driver
		/// </summary>
		Dome = 2,
		/// <summary>
		/// ASCOM Camera Driver
		/// </summary>
		Camera = 3,
		/// <summary>
		/// ASCOM Weather Driver
		/// </summary>
		Weather = 4
	}   
 

	/// <summary>
	/// ASCOM Telescope PulseGuide Direction
	/// </summary>
	public enum GuideDirection
	{
		/// <summary>
		/// ASCOM Telescope North
		/// </summary>
		North = 0,
		/// <summary>
		/// ASCOM Telescope South
		/// </summary>
		South = 1,
		/// <summary>
		/// ASCOM Telescope East
		/// </summary>
		East = 2,
		/// <summary>
		/// ASCOM Telescope West
		/// </summary>
		West = 3
	}
    
	/// <summary>
	/// ASCOM Driver interface, version 1
	/// </summary>
	public interface IASCOMDriver : IDisposable
	{
		/// <summary>
		/// ASCOM Driver device class.
		/// </summary>
		DriverClass Class
		{
			get;
		}

		/// <summary>
		/// ASCOM Device identifier.
		/// </summary>
		string DeviceID
		{
			get;
		}
		/// <summary>
		/// ASCOM Driver interface version.
		/// </summary>
		int InterfaceVersion
		{
			get;
		}
		/// <summary>
		/// ASCOM Driver setup dialog.
		/// </summary>
		void SetupDialog();
		/// <summary>
		/// ASCOM Short driver name.
		/// </summary>
		string Name
		{
			get;
		}
		/// <summary>
		/// ASCOM Driver description.
		/// </summary>
		string DriverInfo
		{
			get;
		}
		/// <summary>
		/// ASCOM Driver description.
		/// </summary>
		string Description
		{
			get;
		}
	}


	/// <summary>
	/// ASCOM Telescope interface, version 1
	/// </summary>
	[System.Runtime.InteropServices.Guid("06DB1904-2EA3-4cd5-A3C1-03211D0426CC")]
	public interface ITelescopeV1
	{
		/// <summary>
		/// Unpark the telescope
		/// </summary>
		void Unpark();
		/// <summary>
		/// Sync the telescope to the current target position
		/// </summary>
		void SyncToTarget();
		/// <summary>
		/// Sync the telescope
		/// </summary>
		void SyncToCoordinates(double RightAscension, double Declination);
		/// <summary>
		/// Slew to the current target position
		/// </summary>
		void SlewToTargetAsync();
		/// <summary>
		/// Slew to the current target position
		/// </summary>
		void SlewToTarget();
		/// <summary>
		/// Slew to the current coordinates
		/// </summary>
		void SlewToCoordinatesAsync(double RightAscension, double Declination);
		/// <summary>
		/// Slew to the current coordinates
		/// </summary>
		void SlewToCoordinates(double RightAscension, double Declination);
		/// <summary>
		/// ASCOM driver setup dialog
		/// </summary>
		void SetupDialog();
		/// <summary>
		/// Set the telescope park position
		/// </summary>
		void SetPark();
		/// <summary>
		/// Pulse guide the telescope
		/// </summary>
		void PulseGuide(GuideDirection Direction, Int64 Duration);
		/// <summary>
		/// Park the telescope
		/// </summary>
		void Park();
		/// <summary>
		/// Move the telescope to its home position
		/// </summary>
		void FindHome();
		/// <summary>
		/// Send a command
		/// </summary>
		string CommandString(string Command);
		/// <summary>
		/// Send a command
		/// </summary>
		bool CommandBool(string Command);
		/// <summary>
		/// Send a command
		/// </summary>
		void CommandBlind(string Command);
		/// <summary>
		/// Abort the current slew.
		/// </summary>
		void AbortSlew();

		/// <summary>
		/// UTC date
		/// </summary>
		System.DateTime UTCDate
		{
			set;
			get;
		}
		/// <summary>
		/// Tracking state
		/// </summary>
		bool Tracking
		{
			set;
			get;
		}
		/// <summary>
		/// Target right ascension
		/// </summary>
		double TargetRightAscension
		{
			set;
			get;
		}

		/// <summary>
		/// Target declination.
		/// </summary>
		double TargetDeclination
		{
			set;
			get;
		}
		/// <summary>
		/// Time to settle after slew
		/// </summary>
		int SlewSettleTime
		{
			set;
			get;
		}
		/// <summary>
		/// True if slewing.
		/// </summary>
		bool Slewing
		{
			get;
		}

		/// <summary>
		/// Geographic longitude
		/// </summary>
		double SiteLongitude
		{
			set;
			get;
		}

		/// <summary>
		/// Geographic latitude
		/// </summary>
		double SiteLatitude
		{
			set;
			get;
		}
		/// <summary>
		/// Site elevation
		/// </summary>
		double SiteElevation
		{
			set;
			get;
		}
		/// <summary>
		/// Current sidereal time.
		/// </summary>
		double SiderealTime
		{
			set;
			get;
		}

		/// <summary>
		/// Current right ascension rate
		/// </summary>
		double RightAscensionRate
		{
			set;
			get;
		}

		/// <summary>
		/// Current right ascension
		/// </summary>
		double RightAscension
		{
			get;
		}
		/// <summary>
		/// Driver short friendly name
		/// </summary>
		string Name
		{
			get;
		}
		/// <summary>
		/// Telescope focal length.
		/// </summary>
		double FocalLength
		{
			get;
		}
		/// <summary>
		/// Driver description
		/// </summary>
		string Description
		{
			get;
		}
		/// <summary>
		/// Driver version
		/// </summary>
		string DriverInfo
		{
			get;
		}
		/// <summary>
		/// Current declination rate
		/// </summary>
		double DeclinationRate
		{
			set;
			get;
		}
		/// <summary>
		/// Current declination
		/// </summary>
		double Declination
		{
			get;
		}
		/// <summary>
		/// Connect / disconnect from device.
		/// </summary>
		bool Connected
		{
			set;
			get;
		}

		/// <summary>
		/// True if CanUnpark.
		/// </summary>
		bool CanUnpark
		{
			get;
		}
		/// <summary>
		/// True if CanSync.
		/// </summary>
		bool CanSync
		{
			get;
		}
		/// <summary>
		/// True if CanSlewAsync.
		/// </summary>
		bool CanSlewAsync
		{
			get;
		}
		/// <summary>
		/// True if CanSlew.
		/// </summary>
		bool CanSlew
		{
			get;
		}
		/// <summary>
		/// True if CanSetTracking.
		/// </summary>
		bool CanSetTracking
		{
			get;
		}
		/// <summary>
		/// True if CanSetPark.
		/// </summary>
		bool CanSetPark
		{
			get;
		}
		/// <summary>
		/// True if CanPulseGuide.
		/// </summary>
		bool CanPulseGuide
		{
			get;
		}
		/// <summary>
		/// True if CanPark.
		/// </summary>
		bool CanPark
		{
			get;
		}
		/// <summary>
		/// True if CanFindHome.
		/// </summary>
		bool CanFindHome
		{
			get;
		}
		/// <summary>
		/// Azimuth - telescope mounts only.
		/// </summary>
		double Azimuth
		{
			get;
		}
		/// <summary>
		/// Aperture diameter
		/// </summary>
		double ApertureDiameter
		{
			get;
		}
		/// <summary>
		/// Altitude - telescope mounts only.
		/// </summary>
		double Altitude
		{
			get;
		}
		/// <summary>
		/// Telescope mount alignment type.
		/// </summary>
		ASCOM.Standards.MountAlignment AlignmentMode
		{
			get;
		}
	}

	/// <summary>
	/// ASCOM Telescope interface, version 2
	/// </summary>
	[System.Runtime.InteropServices.Guid("72025AA8-A67E-4b44-BCFF-0C8A6D0F1C32")]
	public interface ITelescopeV2
	{
		/// <summary>
		/// Unpark the telescope
		/// </summary>
		int Unpark();
		/// <summary>
		/// Sync the telescope to the current target position
		/// </summary>
		int SyncToTarget();
		/// <summary>
		/// Sync the telescope
		/// </summary>
		int SyncToCoordinates(double RightAscension, double Declination);
		/// <summary>
		/// Slew to the current target position
		/// </summary>
		int SlewToTargetAsync();
		/// <summary>
		/// Slew to the current target position
		/// </summary>
		int SlewToTarget();
		/// <summary>
		/// Slew to the current coordinates
		/// </summary>
		int SlewToCoordinatesAsync(double RightAscension, double Declination);
		/// <summary>
		/// Slew to the current coordinates
		/// </summary>
		int SlewToCoordinates(double RightAscension, double Declination);
		/// <summary>
		/// ASCOM driver setup dialog
		/// </summary>
		int SetupDialog();
		/// <summary>
		/// Set the telescope park position
		/// </summary>
		int SetPark();
		/// <summary>
		/// Pulse guide the telescope
		/// </summary>
		int PulseGuide(int Direction, Int64 Duration);
		/// <summary>
		/// Park the telescope
		/// </summary>
		int Park();
		/// <summary>
		/// Move the telescope to its home position
		/// </summary>
		int FindHome();
		/// <summary>
		/// Send a command
		/// </summary>
		int CommandString(string Command);
		/// <summary>
		/// Send a command
		/// </summary>
		int CommandBool(string Command);
		/// <summary>
		/// Send a command
		/// </summary>
		int CommandBlind(string Command);
		/// <summary>
		/// Abort the current slew.
		/// </summary>
		int AbortSlew();

		/// <summary>
		/// UTC date
		/// </summary>
		System.DateTime UTCDate
		{
			set;
			get;
		}
		/// <summary>
		/// Tracking state
		/// </summary>
		bool Tracking
		{
			set;
			get;
		}
		/// <summary>
		/// Target right ascension
		/// </summary>
		double TargetRightAscension
		{
			set;
			get;
		}

		/// <summary>
		/// Target declination.
		/// </summary>
		double TargetDeclination
		{
			set;
			get;
		}
		/// <summary>
		/// Time to settle after slew
		/// </summary>
		short SlewSettleTime
		{
			set;
			get;
		}
		/// <summary>
		/// True if slewing.
		/// </summary>
		bool Slewing
		{
			get;
		}

		/// <summary>
		/// Geographic longitude
		/// </summary>
		double SiteLongitude
		{
			set;
			get;
		}

		/// <summary>
		/// Geographic latitude
		/// </summary>
		double SiteLatitude
		{
			set;
			get;
		}
		/// <summary>
		/// Site elevation
		/// </summary>
		double SiteElevation
		{
			set;
			get;
		}
		/// <summary>
		/// Current sidereal time.
		/// </summary>
		double SiderealTime
		{
			set;
			get;
		}

		/// <summary>
		/// Current right ascension rate
		/// </summary>
		double RightAscensionRate
		{
			set;
			get;
		}

		/// <summary>
		/// Current right ascension
		/// </summary>
		double RightAscension
		{
			get;
		}
		/// <summary>
		/// Driver short friendly name
		/// </summary>
		string Name
		{
			get;
		}
		/// <summary>
		/// Telescope focal length.
		/// </summary>
		double FocalLength
		{
			get;
		}

		/// <summary>
		/// True if atmospheric refraction is applied to coordinates.
		/// </summary>
		bool DoesRefraction
		{
			get;
		}

		/// <summary>
		/// Driver description
		/// </summary>
		string Description
		{
			get;
		}
		/// <summary>
		/// Driver version
		/// </summary>
		string DriverInfo
		{
			get;
		}
		/// <summary>
		/// Current declination rate
		/// </summary>
		double DeclinationRate
		{
			set;
			get;
		}
		/// <summary>
		/// Current declination
		/// </summary>
		double Declination
		{
			get;
		}
		/// <summary>
		/// Connect to device.
		/// </summary>
		bool Connected
		{
			set;
			get;
		}

		/// <summary>
		/// True if CanUnpark.
		/// </summary>
		bool CanUnpark
		{
			get;
		}

		/// <summary>
		/// True if CanSyncAltAz.
		/// </summary>
		bool CanSyncAltAz
		{
			get;
		}
		/// <summary>
		/// True if CanSync.
		/// </summary>
		bool CanSync
		{
			get;
		}
		/// <summary>
		/// True if CanSlewAsync.
		/// </summary>
		bool CanSlewAsync
		{
			get;
		}

		/// <summary>
		/// True if CanSlewAltAzAsync.
		/// </summary>
		bool CanSlewAltAzAsync
		{
			get;
		}

		/// <summary>
		/// True if CanSlewAltAz.
		/// </summary>
		bool CanSlewAltAz
		{
			get;
		}
		/// <summary>
		/// True if CanSlew.
		/// </summary>
		bool CanSlew
		{
			get;
		}
		/// <summary>
		/// True if CanSetTracking.
		/// </summary>
		bool CanSetTracking
		{
			get;
		}
		/// <summary>
		/// True if CanSetPark.
		/// </summary>
		bool CanSetPark
		{
			get;
		}
		/// <summary>
		/// True if CanPulseGuide.
		/// </summary>
		bool CanPulseGuide
		{
			get;
		}
		/// <summary>
		/// True if CanPark.
		/// </summary>
		bool CanPark
		{
			get;
		}
		/// <summary>
		/// True if CanFindHome.
		/// </summary>
		bool CanFindHome
		{
			get;
		}

		/// <summary>
		/// True if CanGuide.
		/// </summary>
		bool CanGuide
		{
			get;
		}

		/// <summary>
		/// Azimuth - telescope mounts only.
		/// </summary>
		double Azimuth
		{
			get;
		}

		/// <summary>
		/// True if parked.
		/// </summary>
		bool AtPark
		{
			get;
		}

		/// <summary>
		/// True if instrument is in its home position.
		/// </summary>
		/// <remarks>
		/// "Home" is defined as the parked position for a scope which
		/// cannot park itself, hence the ambiguous name of this. If you
		/// don't know what to do with it, then just implement CanFindHome
		/// as False and throw a PropertyNotImplemented exception when this
		/// is called.
		/// </remarks>
		bool AtHome
		{
			get;
		}
		/// <summary>
		/// Aperture diameter
		/// </summary>
		double ApertureDiameter
		{
			get;
		}
		/// <summary>
		/// Altitude - telescope mounts only.
		/// </summary>
		double Altitude
		{
			get;
		}
		/// <summary>
		/// Telescope mount alignment type number.
		/// </summary>
		int AlignmentMode
		{
			get;
		}
	}

  // Mount alignment
  public enum MountAlignment
  {
    /// <summary>
    /// Alt-Az mount system.
    /// </summary>
	AltAz = 0,
    /// <summary>
    /// German equatorial mount system.
    /// </summary>
	GermanEquatorial = 2,
    /// <summary>
    /// Traditional equatorial mount system
    /// </summary>
	Equatorial = 1
  }

	/// <summary>
	/// Dome shutter state.
	/// </summary>
	public enum ShutterState
	{
		/// <summary>
		/// Shutter open.
		/// </summary>
		shutterOpen = 0,
		/// <summary>
		/// Shutter closed.
		/// </summary>
		shutterClosed = 1,
		/// <summary>
		/// Shutter opening.
		/// </summary>
		shutterOpening = 2,
		/// <summary>
		/// Shutter closing.
		/// </summary>
		shutterClosing = 3,
		/// <summary>
		/// Shutter in unknown state.
		/// </summary>
		shutterError = 4
	}

	/// <summary>
	/// Provides an interface for ASCOM Dome devices (version 1)
	/// </summary>
	[System.Runtime.InteropServices.Guid("FDD21D97-5A4C-4e45-ABE4-6ED98B9C1EC0")]
	public interface IDomeV1
	{
		/// <summary>
		/// Abort dome slew.
		/// </summary>
		void AbortSlew();
		/// <summary>
		/// Close the shutter to close the dome.
		/// </summary>
		/// <remarks>This returns immediately
		/// without waiting for the shutter operation to complete. The operation is
		/// complete when ShutterStatus becomes ShutterClosed or ShutterError.</remarks>
		void CloseShutter();
		/// <summary>
		/// Send a command to the dome.
		/// </summary>
		/// <remarks>This command does not return a response</remarks>
		void CommandBlind(string Command);
		/// <summary>
		/// Send a command to the dome
		/// </summary>
		bool CommandBool(string Command);
		/// <summary>
		/// Send a command to the dome
		/// </summary>
		/// <remarks>This command returns a response. This is a blocking
		/// call and will not return until the response has been received</remarks>
		string CommandString(string Command);
		/// <summary>
		/// Move the dome to the home position.
		/// </summary>
		/// <remarks>This works only if CanHome is True</remarks>
		void FindHome();
		/// <summary>
		/// Open the observatory shutter to expose the telescope.
		/// </summary>
		/// <remarks>This returns immediately without waiting for the shutter operation to complete.
		/// The operation is complete when ShutterStatus becomes ShutterOpen or ShutterError.</remarks>
		void OpenShutter();
		/// <summary>
		/// Move the dome to the park position.
		/// </summary>
		/// <remarks>This works only if CanPark is True</remarks>
		void Park();
		/// <summary>
		/// Set the current azimuth as the dome park position.
		/// </summary>
		/// <remarks>This works only if CanSetPark is True</remarks>
		void SetPark();
		/// <summary>
		/// Display the controller choice dialogue.
		/// </summary>
		void SetupDialog();
		/// <summary>
		/// Slew the dome to a given altitude.
		/// </summary>
		/// <remarks>This works only if CanSetAltitude is True</remarks>
		void SlewToAltitude(double Altitude);
		/// <summary>
		/// Slew the dome to a given azimuth.
		/// </summary>
		void SlewToAzimuth(double Azimuth);
		/// <summary>
		/// Synchronise the dome to a given azimuth.
		/// </summary>
		void SyncToAzimuth(double Azimuth);

		/// <summary>
		/// Return the dome's current altitude.
		/// </summary>
		double Altitude
		{
			get;
		}
		/// <summary>
		/// Return the state of the home sensor.
		/// </summary>
		/// <remarks>This property should work at all times, even when the dome is parked.
		/// If the driver does not support the FindHome method then ."false" should be returned.</remarks>
		bool AtHome
		{
			get;
		}
		/// <summary>
		/// Return the state of the park position sensor.
		/// </summary>
		/// <remarks>This property should work at all times, even when the dome is parked.
		/// If the driver does not support the dome parking method then "false" should be returned.</remarks>
		bool AtPark
		{
			get;
		}
		/// <summary>
		/// Return the dome's current azimuth.
		/// </summary>
		/// <remarks>Azimuths are measured eastwards from North, so North is 0 degrees, East is 90, South 180 and West 270 degrees.</remarks>
		double Azimuth
		{
			get;
		}
		/// <summary>
		/// True if the driver supports the FindHome method i.e. it is capable of finding its home position itself.
		/// </summary>
		/// <remarks>If this is True then FindHome() should move the dome to the Home position.
		/// This is independent of the ability of the dome to calculate its distance and direction from the Park
		/// Position with Slave=True or Slave=False</remarks>
		bool CanFindHome
		{
			get;
		}
		/// <summary>
		/// True if the driver supports the Park method i.e. it is automatically rotating to a safe park position. It may still successfully
		/// rotate without being able to park automatically. 
		/// </summary>
		bool CanPark
		{
			get;
		}
		/// <summary>
		/// True if the dome altitude can be set i.e. the dome can be rotated to a given altitude. 
		/// </summary>
		bool CanSetAltitude
		{
			get;
		}
		/// <summary>
		/// True if the dome azimuth can be set i.e. the dome can be rotated.
		/// </summary>
		bool CanSetAzimuth
		{
			get;
		}
		/// <summary>
		/// True if the dome can set the park position.
		/// </summary>
		bool CanSetPark
		{
			get;
		}
		/// <summary>
		/// True if the dome can set the open/close state of the shutter
		/// </summary>
		bool CanSetShutter
		{
			get;
		}
		/// <summary>
		/// Returns TRUE if the dome hardware supports slaving to a telescope.
		/// </summary>
		/// <remarks>It is up to the dome driver itself to do all the work in calculating how and when to move the dome
		/// car/doors to point to the current telescope position. Can be false if the driver is for hardware that does 
		/// not support slaving eg some existing observatories which already have their own dome control software.</remarks>
		bool CanSlave
		{
			get;
		}
		/// <summary>
		/// Returns TRUE if driver is capable of synchronising the dome rotation to a given azimuth.
		/// </summary>
		bool CanSyncAzimuth
		{
			get;
		}
		/// <summary>
		/// Connect or disconnect from a device.
		/// </summary>
		bool Connected
		{
			set;
			get;
		}
		/// <summary>
		/// Description of the driver.
		/// </summary>
		string Description
		{
			get;
		}
		/// <summary>
		/// Information about the driver and version
		/// </summary>
		string DriverInfo
		{
			get;
		}
		/// <summary>
		/// Return the interface version supported by the driver
		/// </summary>
		int InterfaceVersion
		{
			get;
		}
		/// <summary>
		/// Short name of the driver.
		/// </summary>
		string Name
		{
			get;
		}
		/// <summary>
		/// Status of the dome shutter or roof.
		/// </summary>
		ShutterState ShutterStatus
		{
			get;
		}
		/// <summary>
		/// Set True to enable dome-telescope left/right synchronization.
		/// </summary>
		bool Slaved
		{
			set;
			get;
		}
		/// <summary>
		/// Return True if the dome is in the process of rotating
		/// </summary>
		bool Slewing
		{
			get;
		}
	}    
}
