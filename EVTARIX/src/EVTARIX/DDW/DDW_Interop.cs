using System.Runtime.InteropServices;
using JH.CommBase;

namespace EVTARIX.DDW
{
	/// <summary>
	/// The fixed GUID is this interface's COM identity, and clients bound to it depend on it
	/// staying unchanged. Dummy gives the interface the one member it needs, for the reason noted
	/// in IPower.
	/// </summary>
	[GuidAttribute("73DC5A04-BDCA-4f87-99C7-BAB9F43F4304")]
	interface IUserPins
	{
		int Dummy();
	}

	[GuidAttribute("80B2B877-2848-482f-AE9B-486BA30F6133")]
	public interface IWeather
	{
		int WeatherAge{get;}
		int WindDirection{get;}
		int WindSpeed{get;}
		int WindSpeedPeak{get;}
		int Temperature{get;}
		int Humidity{get;}
		int Wetness{get;}
		int Snow{get;}
	}	// IWeather

	[GuidAttribute("3BF52A6A-040C-42ec-B692-675E1B063354")]
	interface IPower
	{
		// Horrible hack to work around J++ shortcompings
		// ALL interfaces in a COM object's scripting interface MUST have at least one member
		// otherwise listing of the TypeLib (and the associated object info) silently fails
		// so just tack a dummy onto an interface that doesn't need a real member right now.
		int Dummy();
	}	// interface IPower
}
