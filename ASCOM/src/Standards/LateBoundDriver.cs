/*
 * Creates a COM object from a ProgID and reaches its members by name through reflection's
 * InvokeMember. Properties are read and written through static helpers that the instance methods
 * delegate to. Method calls translate failures: one specific COM error becomes
 * NotImplementedException and every other failure becomes DriverException, both carrying the
 * ProgID and the method name. Property access does no such translation.
 */
using System;
using System.Reflection; 
using System.Runtime.InteropServices;

namespace ASCOM.Standards
{
    public class LateBoundDriver
    {
        string m_strProgID = "";
        /// <summary>
        /// No object is created here, so objType and objInstance stay null. A later InvokeMethod
        /// then fails with NullReferenceException, which is wrapped as DriverException, while
        /// GetProperty and SetProperty throw it unwrapped.
        /// </summary>
        public LateBoundDriver() { m_strProgID = "Unknown.Unknown"; }
        public LateBoundDriver(string strProgID)
        {
            try
            {
                this.m_strProgID = strProgID;

                // COM activation on Windows; elsewhere the class whose ProgId matches is created.
                // A ProgID that nothing answers to raises an exception.
                objInstance = Microsoft.VisualBasic.Interaction.CreateObject(strProgID, "");
                // For a COM object this is the generic COM wrapper type, and InvokeMember on it
                // dispatches calls by name.
                objType = objInstance.GetType();
            }
            catch (Exception e)
            {
                // A COM failure, or the plain exception of a ProgID that is not registered.
                throw new DriverException(strProgID, e);
            }
        }
        public object GetProperty(string strMember)
        {
            return LateBoundDriver.GetProperty(this, strMember);
        }
        public static object GetProperty(LateBoundDriver drv, string strMember)
        {
            // Exceptions from the driver are not translated here, unlike in InvokeMethod.
            return drv.objType.InvokeMember(strMember, BindingFlags.GetProperty, null, drv.objInstance, new object[] { });
        }
        public void SetProperty(string strMember, object objValue)
        {
            // The single value becomes a one-element argument array, the form a property set by
            // name expects.
            object[] objInvokeArgs = new object[] { objValue };
            LateBoundDriver.SetProperty(this, strMember, ref objInvokeArgs);
        }
        public static void SetProperty(LateBoundDriver drv, string strMember, ref object[] objValue)
        {
            drv.objType.InvokeMember(strMember, BindingFlags.SetProperty, null, drv.objInstance, objValue);
        }
        public object InvokeMethod(string strMethod, ref object[] objParameters)
        {
            try
            {
                return this.objType.InvokeMember(strMethod, BindingFlags.InvokeMethod, null, this.objInstance, objParameters);
            }
            catch (COMException r)
            {
                // This one HRESULT becomes NotImplementedException, with a message such as "Park
                // is not implemented in Vendor.Dome."; every other COMException becomes
                // DriverException.
                if (r.ErrorCode == unchecked((int)0x80020006))
                {
                    throw new NotImplementedException(this.ProgID, strMethod, r);
                }
                else
                {
                    throw new DriverException(this.ProgID, strMethod, r);
                }
            }
            catch (Exception e)
            {
                // Non-COM failures, including a missing object from the parameterless constructor,
                // are also reported as DriverException.
                throw new DriverException(this.ProgID, strMethod, e);
            }
        }
        public object InvokeMethod(string strMethod)
        {
            object[] objInvokeArgs = new object[] { };
            return InvokeMethod(strMethod, ref objInvokeArgs);
        }
        /// <summary>
        /// These are public fields, and only the ProgID constructor assigns them.
        /// </summary>
        public Type objType;
        public object objInstance;
        
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.LateBoundDriver/ProgID/*'/>
        public string ProgID { get { return m_strProgID; } }
    }
}
