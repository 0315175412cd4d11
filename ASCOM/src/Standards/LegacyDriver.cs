using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;

namespace ASCOM.Standards
{

    /// <summary>
    /// This is the base class which all legacy drivers should inherit. Specializations
    /// of this class for the device types provide the device class and interface version.
    /// </summary>
    /// <remarks>
    /// This class encapsulates a handful of useful capabilities, mostly aimed at legacy ASCOM
    /// drivers.
    /// <list type="bullet">
    /// <item>The Choose() function lets you select a device interactively by launching the
    /// ASCOM Chooser utility. 
    /// <item>Public string variable m_strDiagnosticName identifies the driver for Diagnostics.
    /// <item>SetupDialog invokes the setup dialog of the late-bound driver.
    /// </list>
    /// </remarks>

    public abstract class LegacyDriver: IASCOMDriver, IDisposable
    {
        /// <summary>
        /// Identifies the "Connected" property of ASCOM ISwitchV1 and ISwitchV2 interface
        /// </summary>
        public const string csConnected = "Connected"; // Do not change this unless you will test your driver on all possible hardware platforms
        /// <summary>
        /// Identifies the "AlignmentMode" property ASCOM ITelescopeV1 and ITelescopeV2 interface
        /// </summary>
        public const string csAlignmentMode = "AlignmentMode";
        /// <summary>
        /// Identifies the "ShutterStatus" property ASCOM IDomeV1 and IDomeV2 interface
        /// </summary>
        public const string csShutterStatus = "ShutterStatus";
        /// <summary>
        /// Identifies the "Slewing" property ASCOM ITelescopeV1, ITelescopeV2, IDomeV1 and IDomeV2 interface
        /// </summary>
        public const string csSlewing = "Slewing";

        // Property Class is the DriverClass represented
        public abstract DriverClass Class { get; }
        public abstract int InterfaceVersion { get; }

        // Instead of inheriting from the ASCOM interfaces and issuing function calls, go the distance and work with IDispatch directly. The big advantage with 
        // IDispatch is the ability to fail uniformly if the late-bound devices we need do not exist.
        public LateBoundDriver LBD;
        public String m_strDiagnosticName = "ASCOM-Standards Driver";

        /// <summary>
        /// Default constructor
        /// </summary>
        public LegacyDriver()
        {
            LBD = null;
            // Every constructor chains here, so this replaces the field initializer and becomes
            // the starting trace category.
            m_strDiagnosticName = "ASCOM Device";
        }
        /// <summary>
        /// Device ID supplied on construction
        /// </summary>
        /// <param name="strProgID">ProgID of the driver to load</param>
        public LegacyDriver(String strProgID) : this()
        {
            try
            {
                LBD = new LateBoundDriver(strProgID);
            }
            catch (Exception)
            {
                // Any failure while loading is reported as a DriverException naming the ProgID.
                throw new DriverException(strProgID, "Problem loading late-bound driver");
            }

        }
        /// <summary>
        /// Wrapper for the ASCOM chooser, with an optional pre-selection parameter
        /// </summary>
        /// <returns>Returns a ProgID for a registered driver, or "" if selection is canceled</returns>
        public String Choose()
        {
            Trace.WriteLine("Chooser invoked from driver object, no default", Category);
            // An empty hint means the chooser preselects nothing.
            return Choose("");
        }
        /// <param name="strHint">ProgID to be preselected</param>
        /// <returns>Returns a ProgID for a registered driver, or "" if selection is canceled</returns>
        public String Choose(String strHint)
        {
            Trace.WriteLine(String.Format("Chooser invoked from driver object, preselecting {0}", strHint), Category);
            string strResult;
            try
            {
                // Late bound ASCOM chooser, which should be de facto standard for test systems
                LateBoundDriver Chooser = new LateBoundDriver("DriverHelper.Chooser");
                Chooser.SetProperty("DeviceType", this.Class.ToString());
                object[] oParams = new object[1];
                oParams[0] = strHint;
                object oResult = Chooser.objType.InvokeMember("Choose", BindingFlags.InvokeMethod, null, Chooser.objInstance, oParams);
                // A null or non-string result ends up in the catch below and is reported as a
                // chooser launch error.
                if (!(oResult.GetType().Equals(typeof(string))))
                {
                    throw new DriverException(Chooser.ProgID, "Invalid result from ASCOM Chooser");
                }
                strResult = (string)oResult;
            }
            catch (Exception)
            {
                throw new DriverException("DriverHelper.Chooser", "Launching ASCOM Chooser component");
            }
            // Only results longer than two characters are loaded; an empty string from a cancelled
            // chooser leaves LBD as it was.
            if (strResult.Length > 2)
            {
                // Create an LBD for the caller
                try
                {
                    // This replaces any driver already held in LBD, which is disposed first.
                    Dispose(true);
                    LBD = new LateBoundDriver(strResult);
                }
                catch (System.Runtime.InteropServices.COMException cx)
                {
                    throw new DriverException(strResult, "Creating late-bound driver object", cx);
                }
                Trace.WriteLine(String.Format("Late-bound driver {0} successfully attached", strResult), Category);
            }
            else
            {
                Trace.WriteLine("Returned DeviceID was empty", Category);
            }
            return strResult;
        }
        // Destructor
        ~LegacyDriver()
        {
            // This runs only when Dispose() was not called, because Dispose() suppresses
            // finalization.
            Dispose(false);
        }
        private void Dispose(Boolean disposing)
        {
            // The finalizer passes false, so the driver is only called on an explicit Dispose()
            // and never from the finalizer thread.
            if (disposing && LBD != null)
            {
                try
                {
                    // Drivers without Dispose may throw NotImplementedException, which is ignored;
                    // any other exception skips the reset of LBD below.
                    LBD.InvokeMethod("Dispose");
                }
                catch (NotImplementedException) { }	// okay
            }
            // Clearing LBD makes repeated Dispose calls do nothing.
            LBD = null;
        }
		/// <summary>
		/// Method to implement IDisposable interface
		/// </summary>
        public virtual void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(boolean disposing) above.
            Dispose(true);
            // This stops the finalizer from invoking the driver's Dispose a second time.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Return the ProgID for this driver
        /// </summary>
        public String DeviceID
        {
            get { 
                // "Undefined" stands in for the ProgID because no driver has been loaded yet.
                if (LBD == null) 
					throw new DriverException("Undefined", "Attempt to read DeviceID property before the driver has been loaded");
				return LBD.ProgID; 
            }
        }
        /// <summary>
        /// Category used for trace output, backed by m_strDiagnosticName
        /// </summary>
        internal String Category
        {
            get
            {
                // This shares storage with the public field, so a change made through either shows
                // up in the trace output.
                return this.m_strDiagnosticName;
            }
            set
            {
                this.m_strDiagnosticName = value;
            }
        }
        #region Methods on the driver
        /// <summary>
        /// Invokes the setup dialog of the late-bound driver
        /// </summary>
        public virtual void SetupDialog()
        {
            // This requires a loaded driver; with LBD null it raises NullReferenceException rather
            // than a DriverException.
            LBD.InvokeMethod("SetupDialog");
        }
        #endregion
        #region IAscomDriver Members
        public virtual String Description
        {
			get { 
                if (LBD == null) 
					throw new DriverException("Undefined", "Attempt to access the Description property before the driver has been loaded");
				// A null from the driver passes through as null; a non-string value raises
				// InvalidCastException.
				return (String)LBD.GetProperty("Description");               
            }
        }

        public virtual String Name
        {
			get { 
                if (LBD == null) 
					throw new DriverException("Undefined", "Attempt to access the Name property before the driver has been loaded");
				return (String)LBD.GetProperty("Name");
            }
        }

        public virtual String DriverInfo
        {
			get { 
                if (LBD == null) 
					throw new DriverException("Undefined", "Attempt to access the DriverInfo property before the driver has been loaded");
				return (String)LBD.GetProperty("DriverInfo"); 
            }
        }
        #endregion
    }

}
