namespace ASCOM.Standards
{
    ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotConnectedException/summary/*'/>
    public class NotConnectedException : ASCOMException
    {
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.NotConnectedException/New/*'/>
        public NotConnectedException() : base("Not Connected") { }
    }
}
