/*
 * Exposes a dome driver to .NET callers by forwarding each operation, by name, to LBD (inherited
 * from LegacyDriver) and casting whatever comes back to the declared type. The ProgID constructor
 * hands the ID to the base class and builds the diagnostic name from it. Each action method and
 * both setters write a trace line under Category before forwarding, while getters forward
 * silently. Error handling differs by member: the Connected getter turns any failure into false,
 * its setter rewraps COM failures as DriverException, and InterfaceVersion falls back to 1. Every
 * other member lets exceptions pass through. Dispose disconnects before the base class disposes.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ASCOM.Devices
{
    ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/summary/*'/>
    [GuidAttribute("8A23761C-31B1-4dcc-8923-90596EAA48B2")]
    public class Dome : Standards.LegacyDriver, Standards.IDomeV1
    {

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/New0/*'/>
        public Dome() { m_strDiagnosticName = "ASCOM.Dome"; }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/New1/*'/>
        public Dome(string strProgID) : base(strProgID) { m_strDiagnosticName = String.Format("ASCOM.Dome[{0}]", strProgID); }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/AbortSlew/*'/>
        public void AbortSlew()
        {
            // Trace.WriteLine only emits when TRACE is defined at compile time. It runs before the
            // driver call, so the attempt is logged even if the driver then throws.
            Trace.WriteLine("AbortSlew", Category);
            // The parameterless InvokeMethod overload supplies an empty argument list, and the
            // returned value is discarded.
            LBD.InvokeMethod("AbortSlew");
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CloseShutter/*'/>
        public void CloseShutter()
        {
            Trace.WriteLine("CloseShutter", Category);
            LBD.InvokeMethod("CloseShutter");
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CommandBlind/*'/>
        public void CommandBlind(string Command)
        {
            Trace.WriteLine(String.Format("CommandBlind({0})", Command), Category);
            // Late-bound invocation takes arguments positionally, so the command travels as the
            // sole element of an object array.
            object[] objInvokeArgs = { Command };
            // The array is passed by ref only to match the InvokeMethod signature; nothing reads
            // it afterwards.
            LBD.InvokeMethod("CommandBlind", ref objInvokeArgs);
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CommandBool/*'/>
        public bool CommandBool(string Command)
        {
            Trace.WriteLine(String.Format("CommandBool({0})", Command), Category);
            object[] objInvokeArgs = { Command };
            // Unboxing to bool throws when the driver returns something else:
            // NullReferenceException for null and InvalidCastException for another type. It never
            // quietly yields false.
            return (bool)LBD.InvokeMethod("CommandBool", ref objInvokeArgs);
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CommandString/*'/>
        public string CommandString(string Command)
        {
            Trace.WriteLine(String.Format("CommandString({0})", Command), Category);
            object[] objInvokeArgs = { Command };
            // Casting null to string gives null, so a driver that returns nothing yields null
            // here. A non-string result throws InvalidCastException.
            return (string)LBD.InvokeMethod("CommandString", ref objInvokeArgs);
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/FindHome/*'/>
        public void FindHome()
        {
            Trace.WriteLine("FindHome", Category);
            // This method only issues the call and does not wait. Callers that need the outcome
            // read AtHome or Slewing afterwards.
            LBD.InvokeMethod("FindHome");
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/OpenShutter/*'/>
        public void OpenShutter()
        {
            Trace.WriteLine("OpenShutter", Category);
            LBD.InvokeMethod("OpenShutter");
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Park/*'/>
        public void Park()
        {
            Trace.WriteLine("Park", Category);
            LBD.InvokeMethod("Park");
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/SetPark/*'/>
        public void SetPark()
        {
            Trace.WriteLine("SetPark", Category);
            LBD.InvokeMethod("SetPark");
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/SlewToAltitude/*'/>
        public void SlewToAltitude(double Altitude)
        {
            Trace.WriteLine(String.Format("SlewToAltitude({0})", Altitude), Category);
            // The altitude is boxed as given, with no range check here, so validation is left
            // entirely to the driver.
            object[] objInvokeArgs = { Altitude };
            LBD.InvokeMethod("SlewToAltitude", ref objInvokeArgs);
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/SlewToAzimuth/*'/>
        public void SlewToAzimuth(double Azimuth)
        {
            Trace.WriteLine(String.Format("SlewToAzimuth({0})", Azimuth), Category);
            // Azimuth is not wrapped into a 0–360 range here: a value of 370 reaches the driver as
            // 370.
            object[] objInvokeArgs = { Azimuth };
            LBD.InvokeMethod("SlewToAzimuth", ref objInvokeArgs);
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/SyncToAzimuth/*'/>
        public void SyncToAzimuth(double Azimuth)
        {
            Trace.WriteLine(String.Format("SyncToAzimuth({0})", Azimuth), Category);
            // This method takes the same argument shape as SlewToAzimuth; only the member name
            // sent to the driver differs.
            object[] objInvokeArgs = { Azimuth };
            LBD.InvokeMethod("SyncToAzimuth", ref objInvokeArgs);
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Altitude/*'/>
        public double Altitude { get { return (double)LBD.GetProperty("Altitude"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/AtHome/*'/>
        public bool AtHome { get { return (bool)LBD.GetProperty("AtHome"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/AtPark/*'/>
        public bool AtPark { get { return (bool)LBD.GetProperty("AtPark"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Azimuth/*'/>
        public double Azimuth { get { return (double)LBD.GetProperty("Azimuth"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanFindHome/*'/>
        public bool CanFindHome { get { return (bool)LBD.GetProperty("CanFindHome"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanPark/*'/>
        public bool CanPark { get { return (bool)LBD.GetProperty("CanPark"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanSetAltitude/*'/>
        public bool CanSetAltitude { get { return (bool)LBD.GetProperty("CanSetAltitude"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanSetAzimuth/*'/>
        public bool CanSetAzimuth { get { return (bool)LBD.GetProperty("CanSetAzimuth"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanSetPark/*'/>
        public bool CanSetPark { get { return (bool)LBD.GetProperty("CanSetPark"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanSetShutter/*'/>
        public bool CanSetShutter { get { return (bool)LBD.GetProperty("CanSetShutter"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanSlave/*'/>
        public bool CanSlave { get { return (bool)LBD.GetProperty("CanSlave"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/CanSyncAzimuth/*'/>
        public bool CanSyncAzimuth { get { return (bool)LBD.GetProperty("CanSyncAzimuth"); } }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Connected/*'/>
        public bool Connected
        {
            get
            {
                // Any exception, including a driver that cannot be reached, reads as false.
                // Through this getter, callers cannot tell a disconnected device from a failing
                // one.
                try { return (bool)LBD.GetProperty(csConnected); }
                catch { return false; }
            }
            set
            {
                Trace.WriteLine(String.Format("Connected -> {0}", value), Category);
                // Only COMException is rewrapped, tagged with the ProgID and the operation text.
                // Other exceptions from SetProperty propagate unchanged, and Dispose relies on
                // this setter too.
                try { LBD.SetProperty(csConnected, value); }
                catch (COMException e) { throw new Standards.DriverException(LBD.ProgID, "Setting Connect property", e); }
            }
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Description/*'/>
        public string Description { get { return (string)LBD.GetProperty("Description"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/DriverInfo/*'/>
        public string DriverInfo { get { return (string)LBD.GetProperty("DriverInfo"); } }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/ICommon_InterfaceVersion/*'/>
        public override int InterfaceVersion
        {
            get
            {
                // Only Standards.NotImplementedException triggers the fallback, so a driver
                // lacking the property is treated as version 1. Any other exception propagates.
                try { return (int)LBD.GetProperty("InterfaceVersion"); }
                catch (Standards.NotImplementedException) { return 1; }
            }
        }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/ICommon_Name/*'/>
        public string Name { get { return (string)LBD.GetProperty("Name"); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/ShutterStatus/*'/>
        public Standards.ShutterState ShutterStatus
        {
            get
            {
                // Unboxing requires the exact type, so a driver returning another numeric type,
                // such as a short, throws InvalidCastException here.
                int iResult = (int)LBD.GetProperty(csShutterStatus);
                // Enum.ToObject does not check that the value is defined. An out-of-range status
                // comes back as an unnamed ShutterState value instead of raising an exception.
                return (Standards.ShutterState)Enum.ToObject(typeof(Standards.ShutterState), iResult);
            }
        }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Slaved/*'/>
        public bool Slaved
        {
            get { return (bool)LBD.GetProperty("Slaved"); }
            // Unlike Connected, COM failures from this setter are not rewrapped into
            // DriverException.
            set { Trace.WriteLine(String.Format("Slaved -> {0}", value), Category); LBD.SetProperty("Slaved", value); }
        }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Slewing/*'/>
        public bool Slewing { get { return (bool)LBD.GetProperty(csSlewing); } }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Class/*'/>
        public override Standards.DriverClass Class { get { return Standards.DriverClass.Dome; } }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.Dome/Dispose/*'/>
        public override void Dispose() { Connected = false; base.Dispose(); }

    }
}
