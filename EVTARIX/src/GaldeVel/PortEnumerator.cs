/*
 * Finds which serial ports can be opened by trying port numbers 1 through 127 with a CommBase open
 * and close. The NamingConvention setter picks a device name template. EnumeratePorts fills that
 * template with each number and stores the name in the shared settings object, which CommBase
 * reads back through the CommSettings override. Each read of PortList reruns the whole probe.
 */
using System;
using System.Collections;

namespace GaldeVel
{
	/// <summary>
	/// Summary description for PortEnumerator.
	/// </summary>
	public class PortEnumerator:JH.CommBase.CommBase
	{
		#region Development Debug Support
		private const string csDbg = "PortEnumerator";
		#endregion Development Debug Support

		#region Subobject class to define our settings
		private class MySettings:JH.CommBase.CommBase.CommBaseSettings
		{
			public MySettings()
			{
			}
		}
		#endregion Subobject class to define our settings

		public enum DeviceNamingConvention
		{
			Legacy,
			UNC
		}

		private MySettings m_PortSettings = new MySettings();
		string m_strPortDeviceTemplate;
		DeviceNamingConvention m_PortNamingConvention = DeviceNamingConvention.Legacy;

		#region Constructor and Destructor
		public PortEnumerator()
		{
			// Going through the setter, not just the field, also fills the template that
			// EnumeratePorts formats.
			NamingConvention = DeviceNamingConvention.Legacy;
		}
		#endregion Constructor and Destructor

		#region Useful Serial Port Services
		private ArrayList EnumeratePorts()
		{
			ArrayList PortList = new ArrayList(127);
			// We check 127 serial ports for validity, and return a list
			for (int i=1;i<=127;i++)
			{
				// Any exception from Open or Close skips that number, so the list holds only names
				// that opened and closed without throwing.
				try
				{
					// With UNC and i=12 this gives \\.\COM12.
					m_PortSettings.port = string.Format(m_strPortDeviceTemplate,i);
					base.Open();
					base.Close();
					PortList.Add(m_PortSettings.port);
				}
				catch {}
			}
			return PortList;
		}
		#endregion Useful Serial Port Services

		#region Read Only Public Properties
		public ArrayList PortList
		{
			get 
			{
				return EnumeratePorts();
			}
		}
		#endregion Read Only Public Properties

		#region Support for JH.CommBase.CommBase services
		override protected JH.CommBase.CommBase.CommBaseSettings CommSettings()
		{
			return m_PortSettings;
		}
		#endregion Support for JH.CommBase.CommBase services

		public DeviceNamingConvention NamingConvention
		{
			get
			{
				return m_PortNamingConvention;
			}
			set
			{
				m_PortNamingConvention = value;
				switch(value)
				{
					case DeviceNamingConvention.Legacy:
						m_strPortDeviceTemplate = "COM{0}:";
						break;
					case DeviceNamingConvention.UNC:
						m_strPortDeviceTemplate = @"\\.\COM{0}";
						break;
					default:
						// Reached only when an integer outside the defined members is cast to the
						// enum.
						throw new ApplicationException("Unexpected code path");
				}
			}
		}
	}
}
