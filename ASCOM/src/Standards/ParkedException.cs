namespace ASCOM.Standards
{
    ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.ParkedException/summary/*'/>
    public class ParkedException : ASCOMException
    {
        ///<include file='ASCOMStandards.xml' path='Devices/ASCOM.ParkedException/New/*'/>
        public ParkedException() : base("Operation not valid while the device is parked") { }
    }
}
