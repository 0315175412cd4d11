/*
 * Signals that a driver lacks a property or method. Each constructor formats the message from one
 * of two templates and sets HResult to the same fixed code, so COM callers see one error value
 * however the exception was built. PropertyOrMethod and DeviceID expose public fields that default
 * to "Unknown" when a constructor does not supply them.
 */
using System;

namespace ASCOM.Standards
{
    ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/summary/*'/>
    public class NotImplementedException : ASCOMException
    {
        /// <summary>
        /// This template is used by the constructors without a device ID. "Park" gives "Park is not
        /// implemented in this driver.", and the parameterless constructor gives "Property or
        /// Method is not implemented in this driver."
        /// </summary>
        private const string csMessage = "{0} is not implemented in this driver.";
        /// <summary>
        /// The constructor's arguments are swapped when formatting: the member goes in {0} and the
        /// device in {1}. ("Vendor.Dome", "Park") gives "Park is not implemented in Vendor.Dome."
        /// </summary>
        private const string csMessageLong = "{0} is not implemented in {1}.";
        /// <summary>
        /// The unchecked cast lets a value above int.MaxValue be stored as the negative int that
        /// HResult requires.
        /// </summary>
        private const int cnNotImplemented = unchecked((int)0x80040400);

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/New0/*'/>
        public NotImplementedException() : base(String.Format(csMessage, "Property or Method")) { HResult = cnNotImplemented; }
        
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/New1/*'/>
        public NotImplementedException(string strPropertyOrMethod) : base(String.Format(csMessage, strPropertyOrMethod)) { m_strPropertyOrMethod = strPropertyOrMethod; HResult = cnNotImplemented; }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/New2/*'/>
        public NotImplementedException(string strPropertyOrMethod, Exception inner) : base(String.Format(csMessage, strPropertyOrMethod), inner) { m_strPropertyOrMethod = strPropertyOrMethod; HResult = cnNotImplemented; }
        
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/New3/*'/>
        public NotImplementedException(string strDeviceID, string strPropertyOrMethod, Exception inner) : base(String.Format(csMessageLong, strPropertyOrMethod, strDeviceID), inner) { m_strDeviceID = strDeviceID; m_strPropertyOrMethod = strPropertyOrMethod; HResult = cnNotImplemented; }

        //
        // Custom properties to hold the data
        // 

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/PropertyOrMethod/*'/>
        public string PropertyOrMethod { get { return m_strPropertyOrMethod; } }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/DeviceID/*'/>
        public string DeviceID { get { return m_strDeviceID; } }

        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/Variables/*'/>
        public string m_strPropertyOrMethod = "Unknown";
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotImplementedException/Variables/*'/>
        public string m_strDeviceID = "Unknown";

    }
}
