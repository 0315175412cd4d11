namespace ASCOM.Standards
{
    ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.SlavedException/summary/*'/>
    public class SlavedException : ASCOMException
    {
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.SlavedException/New/*'/>
        public SlavedException() : base("Operation not valid while the device is in slave mode.") { }
    }
}
