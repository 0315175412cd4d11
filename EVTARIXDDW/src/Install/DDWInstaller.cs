/*
 * Registers a dome driver assembly during setup and removes it during uninstall, in two layers:
 * COM interop registration of the assembly itself, then an entry in the ASCOM profile made through
 * the late-bound DriverHelper.Profile object. Install and Uninstall each first call OpenEventLog,
 * which fills the shared myLog field and hooks it into Trace, so every later WriteEntry depends on
 * that call coming first. Install treats any failure as fatal by throwing InstallException,
 * including a profile that does not report itself registered afterward. Uninstall aborts on a
 * failed COM unregistration, but a profile failure only shows a message box and lets uninstall
 * finish.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using System.Windows.Forms;
using ASCOM.Standards;

namespace EVTARIX.DDW.Install
{
	/// <summary>
	/// RunInstaller(true) lets installer tools such as InstallUtil find and run this class in the
	/// assembly.
	/// </summary>
	[RunInstaller(true)]
	public class DDWInstaller : Installer
	{
         /// <summary>
         /// ProgID passed to Register, IsRegistered and Unregister, so removal targets the same
         /// profile entry that Install added.
         /// </summary>
         const string cstrProgID		= "DDW.Dome" ;
        const string csDbg              = "DDW ASCOM Setup";
        const string cstrDescription	= "EVTARIX Digital DomeWorks" ;

        /// <summary>
        /// Null until OpenEventLog runs, and both Install and Uninstall call that before writing
        /// any entry.
        /// </summary>
        EventLog myLog;
        void OpenEventLog()
        {
            // The source is created only when missing, so a repeated install or an uninstall after
            // install reuses the existing one.
            if (!EventLog.SourceExists(csDbg))
            {
                EventLog.CreateEventSource(csDbg, "Software-y-Minemex");
            }
            myLog = new EventLog();
            myLog.Source = csDbg;
            EventLogTraceListener myListener = new EventLogTraceListener(myLog);

            // Each call builds a new listener, so the check looks for one of the same name (the
            // source), and Install and Uninstall in one process add only one.
            if (Trace.Listeners[myListener.Name] == null)
            {
                Trace.Listeners.Add(myListener);
            }
        }
		public override void Install(IDictionary stateSaver)
		{
            OpenEventLog();
            myLog.WriteEntry("Beginning Custom Install Actions for DDW.Dome", EventLogEntryType.Information, 2001);
			// Base installers run before the COM and ASCOM steps, so their work is already done if
			// a later step throws.
			base.Install( stateSaver );
            // Register the ASCOM driver base
            
            myLog.WriteEntry("Begining registration for COM Interop", EventLogEntryType.Information, 2001);
            RegistrationServices regHelper = new RegistrationServices();
            // SetCodeBase records the assembly's file location in the COM registration, so COM
            // clients can load it from the install folder rather than only from the global
            // assembly cache.
            if (!regHelper.RegisterAssembly(this.GetType().Assembly,
                                            AssemblyRegistrationFlags.SetCodeBase))
            {
                myLog.WriteEntry("COM Interop registration failed", EventLogEntryType.Error, 2002);
                throw new System.Configuration.Install.InstallException(
                            "Failed To Register for COM Interop");
            }
            myLog.WriteEntry("Completed registration for COM Interop", EventLogEntryType.Information, 2001);
            
            myLog.WriteEntry("Begining registration with ASCOM platform", EventLogEntryType.Information, 2001);
            LateBoundDriver profile	= new LateBoundDriver("DriverHelper.Profile");
            // DeviceType is set before Register so the profile files the entry under Dome.
            profile.SetProperty("DeviceType", "Dome");
            // Order matters here: Register receives the ProgID first, then the description.
            object[] parms			= new string[] {cstrProgID, cstrDescription};
            profile.InvokeMethod("Register", ref parms);
            myLog.WriteEntry("ASCOM device profile registered", EventLogEntryType.Information, 2001);
            // Validate
            myLog.WriteEntry("Checking status of registration in ASCOM profile", EventLogEntryType.Information, 2001);
            parms					= new string[1];
			parms[0]				= cstrProgID;
            Object retVar			= profile.InvokeMethod( "IsRegistered", ref parms) ;
            // The late-bound call returns object, and anything other than a boolean counts as a
            // failed check rather than being cast.
            if (retVar.GetType()	!= typeof( bool ))
            {
                myLog.WriteEntry("Unexpected error attempting to verify ASCOM profile status", EventLogEntryType.Error, 2004);
                throw new System.Configuration.Install.InstallException(
					"Failed to verify correct device profile registration for DDW.Dome") ;
            }
            bool isRegistered		= (bool) retVar ;
            if( !isRegistered )
            {
                myLog.WriteEntry("Unable to verify ASCOM device profile status", EventLogEntryType.Error, 2005);
                throw new System.Configuration.Install.InstallException(
					"Failed to register ASCOM Device Profile for DDW.Dome");
            }
            myLog.WriteEntry("Custom Install Actions completed successfully", EventLogEntryType.Information, 2003);
		}
		public override void Uninstall(IDictionary savedState)
		{
            try
            {
                OpenEventLog();
                myLog.WriteEntry("Beginning Custom Uninstall Actions for DDW.Dome", EventLogEntryType.Information, 2001);
                base.Uninstall(savedState);
			// Unregister the ASCOM driver base
			RegistrationServices regHelper = new RegistrationServices();
                myLog.WriteEntry("Begining deregistration for COM Interop", EventLogEntryType.Information, 2001);
                if (!regHelper.UnregisterAssembly(this.GetType().Assembly) )
                {
                    myLog.WriteEntry("COM Interop deregistration failed", EventLogEntryType.Error, 2006);
                    throw new System.Configuration.Install.InstallException(
						"Failed To Unregister for COM");
                }

                myLog.WriteEntry("Removing ASCOM device profile", EventLogEntryType.Information, 2001);
                // Profile removal has its own handler: any exception here, including the
                // InstallExceptions thrown below, becomes a warning dialog, so uninstall still
                // completes once COM unregistration has succeeded.
                try
                {
                    LateBoundDriver profile = new LateBoundDriver("DriverHelper.Profile");
			object[] parms		= new string[1];
                    profile.SetProperty("DeviceType", "Dome");
			parms[0]			= cstrProgID;
                    profile.InvokeMethod("Unregister", ref parms);
                    myLog.WriteEntry("Unregister operation completed", EventLogEntryType.Information, 2001);
                    // The array that carried the ProgID to Unregister is reused for this check.
                    Object retVar = profile.InvokeMethod("IsRegistered", ref parms);
                    if (retVar.GetType() != typeof(bool))
                    {
                        myLog.WriteEntry("Unexpected error attempting to verify ASCOM profile status", EventLogEntryType.Error, 2004);
                        throw new System.Configuration.Install.InstallException(
						"Unable to verify correct removal of the ASCOM device profile for DDW.Dome");
                    }
			bool isRegistered	= (bool) retVar ;
			// Success is the reverse of Install here: the entry must now report not registered.
			if( isRegistered )
                    {
                        myLog.WriteEntry("Unable to verify ASCOM device profile status", EventLogEntryType.Error, 2005);
                        throw new System.Configuration.Install.InstallException(
						"Failed to unregister ASCOM device profile for DDW.Dome");
                    }
                }
                catch( Exception )
                {
                    MessageBox.Show("Failed to unregister ASCOM device profile for DDW.Dome\n" + 
                                    "The driver may still appear in the ASCOM Chooser but will no longer work.",
                                    "Digital DomeWorks ASCOM Driver",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
		    }
            catch (System.Exception e)
            {
                throw e;
            }
            // Reached only when COM unregistration succeeded, and also after the dialog when
            // profile removal failed.
            myLog.WriteEntry("Custom uninstall actions completed successfully", EventLogEntryType.Information, 2003);
		}
	}
}
