using System;

namespace ASCOM.Standards
{
    ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverFactory/summary/*'/>
    public class DriverFactory
    {
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverFactory/CreateDeviceWithHost/*'/>
        public static IASCOMDriver CreateDriver(string strDeviceID, int[] nAcceptableVersions)
        {
            // Parse the driverName into it's parts, which are:
            // <Vendor>.<Class><Model>
            string[] astrClassAndModel = strDeviceID.Split('.');   //Extracting the ClassAndModel half includes splitting out vendor, followed by discarding vendor
            // A DeviceID must contain exactly one dot. For example "Vendor.Dome" parses, while
            // "Dome" or "A.B.Dome" is rejected.
            if (astrClassAndModel.Length != 2)
                throw new DriverException(strDeviceID, "Could not parse DeviceID; invalid or badly formed DeviceID?");

            string strClassModel;
            strClassModel = astrClassAndModel[1];   //Extract and discard the Vendor part of the Vendor.Device DeviceID

            DriverClass DevClass;
            // The parse ignores case, so "vendor.dome" selects the Dome class. A numeric string
            // would also parse to an enum value and then fall through to the default case below.
            try { DevClass = (DriverClass)Enum.Parse(typeof(DriverClass), strClassModel, true); }
            catch (Exception e) { throw new DriverException(strDeviceID, "The requested device class is not recognized", e); }

            // Create the instance of the specified device class
            IASCOMDriver device;
            switch (DevClass)
            {
                case DriverClass.Telescope:
                    {
                        device = new Devices.Telescope(strDeviceID);
                    }
                    break;
                case DriverClass.Dome:
                    {
                        device = new Devices.Dome(strDeviceID);
                    }
                    break;
                // Focuser is a defined class but has no wrapper here, so it is rejected together
                // with every other unsupported class.
                case DriverClass.Focuser:
                default: throw new DriverException(strDeviceID, "The requested Driver Class is not supported");
            }
            // Check to see if the driver supports one of the requested versions
            if (nAcceptableVersions == null || nAcceptableVersions.Length == 0)
            { // No version checking required
                // A null or empty version list skips the check, so the driver's InterfaceVersion
                // is never read.
                return device;
            }
            // Reading the version goes through the driver and can throw; the device is already
            // created at this point.
            int iDevVer = device.InterfaceVersion;
            
            // Array.IndexOf returns one less than the lower bound when the value is absent. For
            // example, with {1, 2} and version 3, IndexOf gives -1, which is below 0, so the
            // driver is rejected.
            if ((nAcceptableVersions != null) && (nAcceptableVersions.Length > 0) &&
                Array.IndexOf(nAcceptableVersions, iDevVer) < nAcceptableVersions.GetLowerBound(0))
            { // Driver is a known version, but does not support the application's required interface/API
                // The local reference is dropped and a collection is forced before the throw. The
                // Dome wrapper is not disposed first.
                device = null; System.GC.Collect();
                throw new DriverException(strDeviceID, "The driver does not support the requested interface version");
            }

            return device;
        }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverFactory/CreateDeviceWithHost/*'/>
        public static IASCOMDriver CreateDriver(string strDeviceID)
        {
            // An empty array means no version check.
            int[] pempty = { };
            return CreateDriver(strDeviceID, pempty);
        }

    }
}
