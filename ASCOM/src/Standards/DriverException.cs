/*
 * Carries the device ID and the failing operation alongside a driver error. Constructors taking an
 * operation chain to the device-ID constructors, so the message only ever names the device, for
 * example "The ASCOM driver Vendor.Dome threw an exception". The operation text is available only
 * through the Operation property.
 */
using System;

namespace ASCOM.Standards
{
    ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/summary/*'/>
    public class DriverException : ASCOMException
    {

        //membervariables
        private string m_strOperation;
        /// <summary>
        /// The parameterless constructor leaves DeviceID as "Unknown". Operation stays null unless
        /// one of the two operation constructors is used.
        /// </summary>
        private string m_strDeviceID = "Unknown";
        
        //Constructors
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/New0/*'/>
        public DriverException() : base("The ASCOM driver threw an exception") { }
        
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/New1/*'/>
        public DriverException(string strDeviceID) : base(String.Format("The ASCOM driver {0} threw an exception", strDeviceID)) { this.m_strDeviceID = strDeviceID; }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/New2/*'/>
        public DriverException(string strDeviceID, Exception inner) : base(String.Format("The ASCOM driver {0} threw an exception", strDeviceID), inner) { this.m_strDeviceID = strDeviceID; }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/New3/*'/>
        public DriverException(string strDeviceID, string strOperation) : this(strDeviceID) { this.m_strOperation = strOperation; }
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/New4/*'/>
        public DriverException(string strDeviceID, string strOperation, Exception inner) : this(strDeviceID, inner) { this.m_strOperation = strOperation; }

        //
        // Custom properties to hold the data
        // 

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/DeviceID/*'/>
        public string DeviceID { get { return m_strDeviceID; } }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.DriverException/Operation/*'/>
        public string Operation { get { return m_strOperation; } }

    }
}
