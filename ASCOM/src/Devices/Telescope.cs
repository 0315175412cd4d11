using System;
using System.Reflection;
using System.Diagnostics;

using ASCOM;

namespace ASCOM.Devices
{
    /// <summary>
    /// Classic ASCOM Telescope Platform Support
    /// </summary>
    /// <remarks>
    /// Classic ASCOM drivers can support any version of ASCOM interface.
    /// ASCOM provides a standard interface and implementation that allows 
    /// sotware from different authors to access a hardware device through
    /// a conventional API (Component Object Model).
    /// </remarks>
    public class Telescope : Standards.LegacyDriver, Standards.ITelescopeV1
    {
        //
        // m_strDiagnosticName is used for trace.
        public Telescope()
        {
            m_strDiagnosticName = "Telescope";
        }

        // Called when you choose a non-default prog ID.
        public Telescope(string strProgID)
            : base(strProgID)
        {
            m_strDiagnosticName = strProgID;
        }

        // override the Class if you are not implementing a Telescope driver:
        // Otherwise just leave this alone.
        /// <summary>
        /// ASCOM Device Classs
        /// </summary>
        override public Standards.DriverClass Class
        {
            get
            {
                return Standards.DriverClass.Telescope;
            }
        }

        // Again, leave InterfaceVersion alone if ou are implementing a Telescope
        // driver.
        /// <summary>
        /// Interface version for the ASCOM device.
        /// </summary>
        override public Int32 InterfaceVersion
        {
            get
            {
                return 1;
            }
        }
        #region ASCOM Interface
        // This is the canonical opening of the ASCOM interface.



        /// <summary>
        /// ASCOM Telescope.Unpark
        /// </summary>
        public void Unpark()
        {
            Trace.WriteLine("Unpark", Category);
            LBD.InvokeMethod("Unpark");
        }

        /// <summary>
        /// ASCOM Telescope.SyncToTarget
        /// </summary>
        public void SyncToTarget()
        {
            Trace.WriteLine("SyncToTarget", Category);
            LBD.InvokeMethod("SyncToTarget");
        }

        /// <summary>
        /// ASCOM Telescope.SyncToCoordinates
        /// </summary>
        /// <param name="RightAscension">double</param>
        /// <param name="Declination">double</param>
        public void SyncToCoordinates(double RightAscension, double Declination)
        {
            Trace.WriteLine(string.Format("SyncToCoordinates RA={0} Dec={1}",
                                RightAscension, Declination), Category);
            Object[] parameters = { RightAscension, Declination };
            LBD.InvokeMethod("SyncToCoordinates", ref parameters);
        }

        /// <summary>
        /// ASCOM Telescope.SlewToTargetAsync
        /// </summary>
        public void SlewToTargetAsync()
        {
            Trace.WriteLine("SlewToTargetAsync", Category);
            LBD.InvokeMethod("SlewToTargetAsync");
        }

        /// <summary>
        /// ASCOM Telescope.SlewToTarget
        /// </summary>
        public void SlewToTarget()
        {
            Trace.WriteLine("SlewToTarget", Category);
            LBD.InvokeMethod("SlewToTarget");
        }

        /// <summary>
        /// ASCOM Telescope.SlewToCoordinatesAsync
        /// </summary>
        /// <param name="RightAscension">double</param>
        /// <param name="Declination">double</param>
        public void SlewToCoordinatesAsync(double RightAscension, double Declination)
        {
            Trace.WriteLine(string.Format("SlewToCoordinatesAsync RA={0} Dec={1}",
                                RightAscension, Declination), Category);
            Object[] parameters = { RightAscension, Declination };
            LBD.InvokeMethod("SlewToCoordinatesAsync", ref parameters);
        }

        /// <summary>
        /// ASCOM Telescope.SlewToCoordinates
        /// </summary>
        /// <param name="RightAscension">double</param>
        /// <param name="Declination">double</param>
        public void SlewToCoordinates(double RightAscension, double Declination)
        {
            Trace.WriteLine(string.Format("SlewToCoordinates RA={0} Dec={1}",
                                RightAscension, Declination), Category);
            Object[] parameters = { RightAscension, Declination };
            LBD.InvokeMethod("SlewToCoordinates", ref parameters);
        }

        /// <summary>
        /// ASCOM Telescope.SetupDialog
        /// </summary>
        override public void SetupDialog()
        {
            Trace.WriteLine("SetupDialog", Category);
            LBD.InvokeMethod("SetupDialog");
        }

        /// <summary>
        /// ASCOM Telescope.SetPark
        /// </summary>
        public void SetPark()
        {
            Trace.WriteLine("SetPark", Category);
            LBD.InvokeMethod("SetPark");
        }

        /// <summary>
        /// ASCOM Telescope.PulseGuide
        /// </summary>
        /// <param name="Direction"></param>
        /// <param name="Duration"></param>
        public void PulseGuide(Standards.GuideDirection Direction,
            Int64 Duration)
        {
            Trace.WriteLine(string.Format("PulseGuide Direction={0} Duration={1}",
                Direction, Duration), Category);
            Object[] parameters = { Direction, Duration };

            LBD.InvokeMethod("PulseGuide", ref parameters);
        }

        /// <summary>
        /// ASCOM Telescope.Park
        /// </summary>
        public void Park()
        {
            Trace.WriteLine("Park", Category);
            LBD.InvokeMethod("Park");
        }

        /// <summary>
        /// ASCOM Telescope.FindHome
        /// </summary>
        public void FindHome()
        {
            Trace.WriteLine("FindHome", Category);
            LBD.InvokeMethod("FindHome");
        }

        /// <summary>
        /// ASCOM Telescope.CommandString
        /// </summary>
        /// <param name="Command">string</param>
        /// <returns>string</returns>
        public string CommandString(string Command)
        {
            Trace.WriteLine(string.Format("CommandString '{0}'", Command), Category);
            Object[] parameters = { Command };
            object ores = LBD.InvokeMethod("CommandString", ref parameters);
            if (ores.GetType() != typeof(string))
            {
                string s = string.Format("CommandString expected string result, received {0}", ores.GetType().ToString());
                throw new Standards.DriverException(Category, s);
            }
            return (string)ores;
        }

        /// <summary>
        /// ASCOM Telescope.CommandBool
        /// </summary>
        /// <param name="Command">string</param>
        /// <returns>bool</returns>
        public bool CommandBool(string Command)
        {
            Trace.WriteLine(string.Format("CommandBool '{0}'", Command), Category);
            Object[] parameters = { Command };
            object ores = LBD.InvokeMethod("CommandBool", ref parameters);
            if (ores.GetType() != typeof(bool))
            {
                string s = string.Format("CommandBool expected bool result, received {0}", ores.GetType().ToString());
                throw new Standards.DriverException(Category, s);
            }
            return (bool)ores;
        }

        /// <summary>
        /// ASCOM Telescope.CommandBlind
        /// </summary>
        /// <param name="Command">string</param>
        public void CommandBlind(string Command)
        {
            Trace.WriteLine(string.Format("CommandBlind '{0}'", Command), Category);
            Object[] parameters = { Command };
            LBD.InvokeMethod("CommandBlind", ref parameters);
        }

        /// <summary>
        /// ASCOM Telescope.AbortSlew
        /// </summary>
        public void AbortSlew()
        {
            Trace.WriteLine("AbortSlew", Category);
            LBD.InvokeMethod("AbortSlew");
        }

        // Canonical ASCOM properties
        #region Properties

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        public System.DateTime UTCDate
        {
            get
            {
                Trace.WriteLine("get UTCDate", Category);
                return (DateTime)LBD.GetProperty("UTCDate");
            }
            set
            {
                Trace.WriteLine(string.Format("set UTCDate = {0}", value), Category);
                LBD.SetProperty("UTCDate", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Boolean</value>
        public bool Tracking
        {
            get
            {
                Trace.WriteLine("get Tracking", Category);
                return (bool)LBD.GetProperty("Tracking");
            }
            set
            {
                Trace.WriteLine(string.Format("set Tracking = {0}", value), Category);
                LBD.SetProperty("Tracking", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double TargetRightAscension
        {
            get
            {
                Trace.WriteLine("get TargetRightAscension", Category);
                return (double)LBD.GetProperty("TargetRightAscension");
            }
            set
            {
                Trace.WriteLine(string.Format("set TargetRightAscension = {0}", value), Category);
                LBD.SetProperty("TargetRightAscension", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double TargetDeclination
        {
            get
            {
                Trace.WriteLine("get TargetDeclination", Category);
                return (double)LBD.GetProperty("TargetDeclination");
            }
            set
            {
                Trace.WriteLine(string.Format("set TargetDeclination = {0}", value), Category);
                LBD.SetProperty("TargetDeclination", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Int32</value>
        public Int32 SlewSettleTime
        {
            get
            {
                Trace.WriteLine("get SlewSettleTime", Category);
                return (Int32)LBD.GetProperty("SlewSettleTime");
            }
            set
            {
                Trace.WriteLine(string.Format("set SlewSettleTime = {0}", value), Category);
                LBD.SetProperty("SlewSettleTime", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        public bool Slewing
        {
            get
            {
                Trace.WriteLine("get Slewing", Category);
                return (bool)LBD.GetProperty(csSlewing);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double SiteLongitude
        {
            get
            {
                Trace.WriteLine("get SiteLongitude", Category);
                return (double)LBD.GetProperty("SiteLongitude");
            }
            set
            {
                Trace.WriteLine(string.Format("set SiteLongitude = {0}", value), Category);
                LBD.SetProperty("SiteLongitude", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double SiteLatitude
        {
            get
            {
                Trace.WriteLine("get SiteLatitude", Category);
                return (double)LBD.GetProperty("SiteLatitude");
            }
            set
            {
                Trace.WriteLine(string.Format("set SiteLatitude = {0}", value), Category);
                LBD.SetProperty("SiteLatitude", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double SiteElevation
        {
            get
            {
                Trace.WriteLine("get SiteElevation", Category);
                return (double)LBD.GetProperty("SiteElevation");
            }
            set
            {
                Trace.WriteLine(string.Format("set SiteElevation = {0}", value), Category);
                LBD.SetProperty("SiteElevation", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double SiderealTime
        {
            get
            {
                Trace.WriteLine("get SiderealTime", Category);
                return (double)LBD.GetProperty("SiderealTime");
            }
            set
            {
                Trace.WriteLine(string.Format("set SiderealTime = {0}", value), Category);
                LBD.SetProperty("SiderealTime", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double RightAscensionRate
        {
            get
            {
                Trace.WriteLine("get RightAscensionRate", Category);
                return (double)LBD.GetProperty("RightAscensionRate");
            }
            set
            {
                Trace.WriteLine(string.Format("set RightAscensionRate = {0}", value), Category);
                LBD.SetProperty("RightAscensionRate", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double RightAscension
        {
            get
            {
                Trace.WriteLine("get RightAscension", Category);
                return (double)LBD.GetProperty("RightAscension");
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>String</value>
        public string Name
        {
            get
            {
                Trace.WriteLine("get Name", Category);
                return (string)LBD.GetProperty("Name");
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double FocalLength
        {
            get
            {
                Trace.WriteLine("get FocalLength", Category);
                return (double)LBD.GetProperty("FocalLength");
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>String</value>
        public string Description
        {
            get
            {
                Trace.WriteLine("get Description", Category);
                return (string)LBD.GetProperty("Description");
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>String</value>
        public string DriverInfo
        {
            get
            {
                Trace.WriteLine("get DriverInfo", Category);
                return (string)LBD.GetProperty("DriverInfo");
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double DeclinationRate
        {
            get
            {
                Trace.WriteLine("get DeclinationRate", Category);
                return (double)LBD.GetProperty("DeclinationRate");
            }
            set
            {
                Trace.WriteLine(string.Format("set DeclinationRate = {0}", value), Category);
                LBD.SetProperty("DeclinationRate", value);
            }
        }

        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <value>Double</value>
        public double Declination
        {
            get
            {
                Trace.WriteLine("get Declination", Category);
                return (double)LBD.GetProperty("Declination");
            }
        }
        /// <summary>
        /// ASCOM Telescope Article
        /// </summary>
        /// <remarks>
        /// This property sets or returns the connection
        /// state of the ASCOM device.
        /// 
        /// This is the main sequence to connect safely to an ASCOM device:
        /// <code>
        /// Telescope= new Telescope(strProgID);
        /// if (!Telescope.Connected)
        /// {
        ///     Telescope.Connected= true;
        /// }
        /// // call methods, read properties, 
        /// // set properties...
        /// Telescope.Connected= false;
        /// </code>
        /// </remarks>
        public bool Connected
        {
            get
            {
                Trace.WriteLine("get Connected", Category);
                return (bool)LBD.GetProperty(csConnected);
            }
            set
            {
                Trace.WriteLine(string.Format("set Connected = {0}", value), Category);
                LBD.SetProperty(csConnected, value);
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanUnpark
        /// </summary>
        public bool CanUnpark
        {
            get
            {
                Trace.WriteLine("get CanUnpark", Category);
                return (bool)LBD.GetProperty("CanUnpark");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanSync
        /// </summary>
        public bool CanSync
        {
            get
            {
                Trace.WriteLine("get CanSync", Category);
                return (bool)LBD.GetProperty("CanSync");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanSlewAsync
        /// </summary>
        public bool CanSlewAsync
        {
            get
            {
                Trace.WriteLine("get CanSlewAsync", Category);
                return (bool)LBD.GetProperty("CanSlewAsync");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanSlew
        /// </summary>
        public bool CanSlew
        {
            get
            {
                Trace.WriteLine("get CanSlew", Category);
                return (bool)LBD.GetProperty("CanSlew");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanSetTracking
        /// </summary>
        public bool CanSetTracking
        {
            get
            {
                Trace.WriteLine("get CanSetTracking", Category);
                return (bool)LBD.GetProperty("CanSetTracking");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanSetPark
        /// </summary>
        public bool CanSetPark
        {
            get
            {
                Trace.WriteLine("get CanSetPark", Category);
                return (bool)LBD.GetProperty("CanSetPark");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanPulseGuide
        /// </summary>
        public bool CanPulseGuide
        {
            get
            {
                Trace.WriteLine("get CanPulseGuide", Category);
                return (bool)LBD.GetProperty("CanPulseGuide");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanPark
        /// </summary>
        public bool CanPark
        {
            get
            {
                Trace.WriteLine("get CanPark", Category);
                return (bool)LBD.GetProperty("CanPark");
            }
        }

        /// <summary>
        /// ASCOM Telescope.CanFindHome
        /// </summary>
        public bool CanFindHome
        {
            get
            {
                Trace.WriteLine("get CanFindHome", Category);
                return (bool)LBD.GetProperty("CanFindHome");
            }
        }

        /// <summary>
        /// ASCOM Telescope Attribute
        /// </summary>
        public double Azimuth
        {
            get
            {
                Trace.WriteLine("get Azimuth", Category);
                return (double)LBD.GetProperty("Azimuth");
            }
        }

        /// <summary>
        /// ASCOM Telescope Attribute
        /// </summary>
        public double ApertureDiameter
        {
            get
            {
                Trace.WriteLine("get ApertureDiameter", Category);
                return (double)LBD.GetProperty("ApertureDiameter");
            }
        }

        /// <summary>
        /// ASCOM Telescope Attribute
        /// </summary>
        public double Altitude
        {
            get
            {
                Trace.WriteLine("get Altitude", Category);
                return (double)LBD.GetProperty("Altitude");
            }
        }

        /// <summary>
        /// ASCOM Telescope.AlignmentMode
        /// </summary>
        public Standards.MountAlignment AlignmentMode
        {
            get
            {
                // Here we demonstrate marshalling from Int32 to enum for late bound drivers, as VB.NET cannot do this itself without a cast.
                Int32 ures = (Int32)LBD.GetProperty(csAlignmentMode);
                return (Standards.MountAlignment)Enum.ToObject(typeof(Standards.MountAlignment), ures);
            }
        }
        #endregion

        #endregion

    }
}
