using System;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using NotImplementedException = ASCOM.Standards.NotImplementedException;
using SlavedException = ASCOM.Standards.SlavedException;
using NotConnectedException = ASCOM.Standards.NotConnectedException;
using DriverException = ASCOM.Standards.DriverException;
using ParkedException = ASCOM.Standards.ParkedException;

namespace EVTARIX.DDW
{
    // use GUID created with online tool: http://www.guidgen.com/
    [ProgId(csProgID), Guid("36B305EB-D1C9-4ee5-8B19-E9623AB1F102")]
    public class ASCOMDome
        : ASCOM.Standards.IDomeV1, IDisposable
    {
        #region Local data

        const string csProgID = "DDW.Dome";
        const string csCat = csProgID;
        bool m_bAtPark = false;
        bool m_bParking = false;
        EventHandler m_delegateParkComplete;

        #endregion

        #region Local objects

        DigitalDomeWorks m_ddw = null;

        #endregion

        #region Constructor and destructor

        public ASCOMDome()
        {
            // Try to force the earliest possible loading of ASCOM components
            GC.Collect(); // (do this to try to get the ASCOM references loaded early)
            // The controller object exists from construction, which lets the CanSet and
            // Description properties be read before Connected is set.
            m_ddw = new DigitalDomeWorks();
            Assembly my = Assembly.GetExecutingAssembly();
            Trace.WriteLine("Application: " + Application.ExecutablePath, csProgID);
            Trace.WriteLine("Code base: " + my.Location, csProgID);
            // Created once and kept in a field so that Park subscribes, and the completion handler
            // unsubscribes, the same handler instance.
            m_delegateParkComplete = new EventHandler(m_ddw_ParkComplete); 
        }
        ~ASCOMDome()
        {
            Dispose(false);
        }
        /// <summary>
        /// The finalizer passes false, so m_ddw is only disposed on an explicit Dispose() call and
        /// never from the finalizer thread.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposing && m_ddw != null)
            {
                try { m_ddw.Dispose(); }
                catch (Exception ex) { throw ex; }
            }
        }

        #endregion

        #region IDome Members

        public bool Slewing
        {
            // NOTE: From the ASCOM specification, Slewing is defined as
            // "True if telescope is in the process of moving in response to one of
            //  the Dome slew methods or the Park method. False at all other times.
            get
            {
                return m_ddw.IsMoving;
            }
        }

        public bool AtHome
        {
            get
            {
                return m_ddw.AtHome;
            }
        }

        public double Altitude
        {
            // NOTE: Altitude is only used by telescope and is an "Optional" property.
            get { throw new NotImplementedException("Altitude"); }
        }

        public void SlewToAltitude(double Altitude)
        {
            // NOTE: Altitude is only used by a telescope and is an optional method.
            throw new NotImplementedException("SlewToAltitude");
        }

        /// <summary>
        /// True if dome is in the Parked position
        /// (at which it is seen to by equipment).
        /// 
        /// Setting values is not supported, only getting.
        /// </summary>
        public bool AtPark
        {
            // Apart from the park-complete handler, nothing else sets this flag, and only
            // SlewToAzimuth clears it. FindHome and CloseShutter refuse to run while it is true.
            get
            {
                // The original Ascom-1 software model returned 'true' after the AtHome
                // flag was seen. However, Ascom-2 says the Parked state can only be
                // entered by a call to the Park() method. The AtPark property should
                // do more than track the position of the dome.
                return m_bAtPark;
            }
        }

        public void SyncToAzimuth(double Azimuth)
        {
            // NOTE: Must define this member; apparently the DomeDriver and
            // Telescope applications use it in ASCOM v2.0.
            throw new NotImplementedException("SyncToAzimuth");
        }

        public string CommandString(string Command)
        {
            // NOTE: This required method must be defined. The Dome
            // and Telescope applications both use it. (Binary methods are used only
            // by the Focuser and Telescope drivers.)
            throw new NotImplementedException("CommandString");
        }
        public bool CommandBool(string Command)
        {
            // NOTE: This required method must be defined. The Dome
            // and Telescope applications both use it. (String methods are used only
            // by the Focuser and Telescope drivers.)
            throw new NotImplementedException("CommandBool");
        }

        public bool CanSetShutter
        {
            get
            {
                // CanSetShutter (BOOL) -- True if the shutter can be opened or closed.

                // NOTE: The "CanSetXXX" properties don't note connectivity requirements.
                // This class will allow reading (get) of these properties before onlining.

                // NOTE: the CanSetShutter should return 'false' if the shutter
                // is not installed. The shutter motor is installed or not,
                // never moving or open.
                return m_ddw.ShutterMotorInstalled;
            }
        }

        public double Azimuth
        {
            get
            {
                // The ASCOM driver is required to throw a NotConnectedException if
                // the dome is not online when Azimuth status is requested.
                if (!Connected)
                    throw new NotConnectedException();

                return m_ddw.AzimuthDegrees;
            }
        }

        /// <summary>
        /// Rotates the Dome to the provided azimuth position.
        /// The closest rotation direction will be chosen.
        /// This call will return before motion completes,
        /// IsMoving can be used to determine when motion ceases.
        /// The Dome must be Online and not Parked when this command is given.
        /// </summary>
        /// <param name="Azimuth">New dome azimuth (integer degrees).
        /// 0.0 is north, 180.0 is south, 0.0 &lt;= Azimuth &lt; 360.0.
        /// </param>
        public void SlewToAzimuth(double Azimuth)
        {
            Trace.WriteLine(
                string.Format("SlewToAzimuth({0})", Azimuth), csProgID);

            // Connection is checked first, so a disconnected dome reports NotConnected rather than
            // a Slaved or range error.
            if (!Connected)
                throw new NotConnectedException();

            if( Slaved )
                throw new SlavedException();
            // The range is 0 inclusive to 360 exclusive, so 360.0 is rejected and must be given as
            // 0.0.
            if( Azimuth < 0 || Azimuth >= 360.0 )
                throw new ArgumentOutOfRangeException("Azimuth",
                    Azimuth,
                    "Azimuth values must be positive and less then 360.0 degrees.");

            // Any commanded slew leaves the parked state. Clearing m_bParking also stops a pending
            // park from being marked complete when this motion ends.
            m_bAtPark = false;
            m_bParking = false;
            // The cast drops the fractional degrees, so 359.9 becomes 359 and 0.7 becomes 0. The
            // range check above keeps the result within 0..359.
            m_ddw.RotateToAzimuth((int)Azimuth);
        }

        /// <summary>
        /// Driver description returned by ASCOM DomeDriver application.
        /// </summary>
        public string Description
        {
            get
            {
                string sDesc = "Digital DomeWorks from Example Instruments\n" +
                        "Firmware version {0}\n" +
                        "Program by Northwind Labs\n" +
                        "http://northwind-labs.example";
                // The firmware string fills the {0} placeholder in the second line.
                return String.Format(sDesc, m_ddw.FirmwareVersion);
            }
        }

        public bool Connected
        {
            get
            {
                return m_ddw.Connected;
            }
            set
            {
                // Connected is read here before the change, so the trace shows the old state and
                // the new one.
                Trace.WriteLine(
                    string.Format("set Connected {0} -> {1}", Connected, value), csProgID);
                // Open is called only when the dome is not already connected, so setting true
                // twice does not reopen the link. If the controller is still not Online after
                // Open, a DriverException is raised.
                if (value)
                {
                    if (!Connected)
                    {
                        m_ddw.Open();
                        if (!m_ddw.Online)
                            throw new DriverException(csProgID, "Connect");
                    }
                }
                else
                {
                    // Close is called whenever false is assigned, even if the dome is already
                    // disconnected.
                    m_ddw.Close();
                }
            }
        }

        public bool CanSyncAzimuth
        {
            get
            {
                // This is false to match SyncToAzimuth, which always throws.
                return false;
            }
        }

        public void SetPark()
        {
            // NOTE: This required method must be defined for ASCOM V2.0
            throw new NotImplementedException("SetPark");
        }

        public bool CanSetAzimuth
        {
            get
            {
                // This is true because SlewToAzimuth is implemented.
                return true;
            }
        }

        public void SetupDialog()
        {
            Trace.WriteLine("SetupDialog", csProgID);
            try
            {
                m_ddw.SetupDialog();
                // Settings are written only when SetupDialog returns normally.
                m_ddw.WriteSettings();
            }
            catch (Exception)
            {
                // The failure goes back to the caller, so unsaved settings are not taken as saved.
                throw;
            }
        }

        public bool CanSetAltitude
        {
            // NOTE: The Altitude methods are used only by telescopes. They are
            // an "Optional" part of the interface specification.
            get { return false; }
        }

        /// <summary>
        /// Rotates the Dome to the Park and closes the shutter
        /// </summary>
        public void Park()
        {
            Trace.WriteLine("Park", csProgID);
            if (!Connected)
                throw new NotConnectedException();
            if (Slaved)
                throw new SlavedException();
            // If the dome is already parked, Park does nothing, so a repeated call neither closes
            // the shutter again nor adds another subscription.
            if (!AtPark)
            {
                // start the shutter closure
                m_ddw.CloseShutter();

                // The parking flag is set before subscribing, so the handler sees a pending park
                // when MotionCeased is raised.
                m_bParking = true;
                m_ddw.MotionCeased += m_delegateParkComplete; 
            }
        }

        public void CommandBlind(string Command)
        {
            // NOTE: This required method must be defined. It is
            // not used by any ASCOM dome or telescope drivers. It will, however, be
            // used by the HalfSphere driver ("OLD_HALFSPHERE").
            Trace.WriteLine(
                string.Format("CommandBlind({0})", Command), csProgID);
            throw new NotImplementedException("CommandBlind");
        }

        public ASCOM.Standards.ShutterState ShutterStatus
        {
            get
            {
                ASCOM.Standards.ShutterState state;
                // Only Open and Closed map directly. Every other SensorState value is reported as
                // shutterError.
                switch (m_ddw.ShutterState)
                {
                    case DigitalDomeWorks.SensorState.Open:
                        state = ASCOM.Standards.ShutterState.shutterOpen;
                        break;
                    case DigitalDomeWorks.SensorState.Closed:
                        state = ASCOM.Standards.ShutterState.shutterClosed;
                        break;
                    default:
                        state = ASCOM.Standards.ShutterState.shutterError;
                        break;
                }
                return state;
            }
        }

        public string Name
        {
            get
            {
                return "Digital DomeWorks";
            }
        }

        public bool CanPark
        {
            get
            {
                // This is true because Park is implemented, even though SetPark is not.
                return true;
            }
        }

        /// <summary>
        /// Terminates motion.
        /// IsMoving will become 'false' when this call completes in the driver.
        /// </summary>
        public void AbortSlew()
        {
            Trace.WriteLine("AbortSlew", csProgID);
            // turn off slaving first,
            if (Slaved)
                m_ddw.SlaveToLX200(false);

            // brake the DigitalDomeWorks driver,
            m_ddw.AllStop();
            // Clearing this flag means the MotionCeased that follows the stop does not mark the
            // dome as parked.
            m_bParking = false;
        }

        public int InterfaceVersion
        {
            get
            {
                // NOTE: The ASCOM telescope driver uses the InterfaceVersion value
                // to determine if the device supports new v2.0 features. It must
                // be defined-- we tell others we are a v1.0 driver.
                return 1;
            }
        }

        public void CloseShutter()
        {
            Trace.WriteLine("CloseShutter", csProgID);
            // The checks run in this order: connection, then park state, then shutter motor.
            if (!Connected)
                throw new NotConnectedException();
            if (AtPark)
                throw new ParkedException();
            if (!CanSetShutter)
                throw new NotImplementedException("CloseShutter");

            m_ddw.CloseShutter();
        }

        public bool CanSlave
        {
            // NOTE: This property was not defined in ASCOM v1.0, but may be
            // used in v2.0 drivers.
            get
            {
                // This is true because the Slaved setter is implemented.
                return true;
            }
        }

        public bool CanFindHome
        {
            get
            {
                // NOTE: This property was not defined in ASCOM v1.0, but may be
                // used in v2.0 drivers.
                return true;
            }
        }

        public bool Slaved
        {
            get
            {
                return m_ddw.IsSlaved;
            }
            set
            {
                Trace.WriteLine(
                    string.Format("set Slaved {0} -> {1}", Slaved, value), csProgID);
                m_ddw.SlaveToLX200(value);
            }
        }

        public bool CanSetPark
        {
            // NOTE: Does not support setting of home or park location. Can only
            // move the dome to it for viewing.
            get { return false; }
        }

        public void OpenShutter()
        {
            // NOTE: ASCOM driver calls CanSetShutter first, then calls OpenShutter
            // if and only if the "set" property is supported.
            
            if (CanSetShutter)
                m_ddw.OpenShutter();

            // rule in thumb: don't throw an exception unless there is an error
        }

        public string DriverInfo
        {
            get
            {
                return "Example Instruments Digital DomeWorks ASCOM Interface\n" +
                    "Program design by Northwind Labs <http://northwind-labs.example>";
            }
        }

        /// <summary>
        /// Rotates the Dome to the Home azimuth.
        /// The closest direction is used to reach Home.
        /// The Dome must be online and not parked for the command to succeed.
        /// There does not need to be a telescope cable to use this command.
        /// </summary>
        public void FindHome()
        {
            Trace.WriteLine("FindHome", csProgID);
            // The checks run in this order: connection, then park, then slaving. A parked dome
            // must first be moved with SlewToAzimuth before it can be homed.
            if (!Connected)
                throw new NotConnectedException();
            if (AtPark)
                throw new ParkedException();
            if (Slaved)
                throw new SlavedException();

            m_ddw.RotateToHome();
        }

        public virtual void Dispose()
        {
            Dispose(true);
            // Once the object has been disposed explicitly, the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Runs on every MotionCeased while subscribed. AtPark becomes true only if the park is
        /// still pending, meaning no SlewToAzimuth or AbortSlew cleared m_bParking in between. The
        /// handler always unsubscribes itself, so one subscription handles one motion stop.
        /// </summary>
        void m_ddw_ParkComplete(object sender, EventArgs e)
        {
            if (m_bParking)
            {
                m_bParking = false;
                m_bAtPark = true;
            }
            m_ddw.MotionCeased -= m_delegateParkComplete;
        }
    }
}
