// Stand-in for the ASCOM platform, the host program whose COM classes the code creates by ProgID:
// the driver Chooser and Profile, and a plain telescope driver. Registered drivers are kept where
// ASCOM keeps them: HKEY_LOCAL_MACHINE\SOFTWARE\ASCOM\<DeviceType> Drivers\<ProgID>, default value =
// description. Its Main registers a driver, since installers cannot register COM classes here:
//   mono bin/ASCOMPlatform.exe Telescope ScopeSim.Telescope "Telescope Simulator"
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DriverHelper
{
	[ProgId("DriverHelper.Profile")]
	public class Profile
	{
		public string DeviceType { get; set; }

		public static void Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.Error.WriteLine("usage: ASCOMPlatform.exe <DeviceType> <ProgID> <description>");
				Environment.Exit(2);
			}
			Profile profile = new Profile();
			profile.DeviceType = args[0];
			profile.Register(args[1], args[2]);
			Console.WriteLine("Registered {0} driver {1}", args[0], args[1]);
		}

		private string DriversKey
		{
			get { return @"SOFTWARE\ASCOM\" + DeviceType + " Drivers"; }
		}

		public void Register(string progID, string description)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DriversKey + @"\" + progID))
				key.SetValue("", description);
		}

		public void Unregister(string progID)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DriversKey, true))
				if (key != null)
					key.DeleteSubKeyTree(progID, false);
		}

		public bool IsRegistered(string progID)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DriversKey + @"\" + progID))
				return key != null;
		}

		/// <summary>
		/// The registered drivers of DeviceType: ProgIDs with their descriptions.
		/// </summary>
		internal string[][] RegisteredDrivers()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DriversKey))
			{
				if (key == null)
					return new string[0][];
				string[] names = key.GetSubKeyNames();
				string[][] drivers = new string[names.Length][];
				for (int i = 0; i < names.Length; i++)
					using (RegistryKey driver = key.OpenSubKey(names[i]))
						drivers[i] = new string[] { names[i], driver.GetValue("", names[i]).ToString() };
				return drivers;
			}
		}
	}

	[ProgId("DriverHelper.Chooser")]
	public class Chooser
	{
		public string DeviceType { get; set; }

		/// <summary>
		/// Lists the drivers registered for DeviceType in a modal dialog, the hint preselected when
		/// listed; returns the chosen ProgID, or "" when cancelled.
		/// </summary>
		public string Choose(string hint)
		{
			Profile profile = new Profile();
			profile.DeviceType = DeviceType;
			string[][] drivers = profile.RegisteredDrivers();
			using (Form dialog = new Form())
			{
				ListBox list = new ListBox();
				Button ok = new Button();
				Button cancel = new Button();
				dialog.Text = "ASCOM " + DeviceType + " Chooser";
				dialog.ClientSize = new Size(300, 200);
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				list.SetBounds(8, 8, 284, 150);
				ok.SetBounds(136, 166, 75, 24);
				cancel.SetBounds(217, 166, 75, 24);
				ok.Text = "OK";
				cancel.Text = "Cancel";
				ok.DialogResult = DialogResult.OK;
				cancel.DialogResult = DialogResult.Cancel;
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				dialog.Controls.AddRange(new Control[] { list, ok, cancel });
				foreach (string[] driver in drivers)
				{
					int index = list.Items.Add(driver[1]);
					if (string.Equals(driver[0], hint, StringComparison.OrdinalIgnoreCase))
						list.SelectedIndex = index;
				}
				if (dialog.ShowDialog() != DialogResult.OK || list.SelectedIndex < 0)
					return "";
				return drivers[list.SelectedIndex][0];
			}
		}
	}
}

namespace ScopeSim
{
	/// <summary>
	/// A plain telescope: held values, no astronomy.
	/// </summary>
	[ProgId("ScopeSim.Telescope")]
	public class Telescope
	{
		public bool Connected { get; set; }
		public bool Slewing { get { return false; } }
		public bool Tracking { get; set; }
		public double Altitude { get; set; }
		public double Azimuth { get; set; }
		public double RightAscension { get; set; }
		public double Declination { get; set; }
		public string Name { get { return "Telescope Simulator"; } }
		public string Description { get { return "Telescope stand-in of the ASCOM platform"; } }
		public string DriverInfo { get { return "ScopeSim.Telescope, held values"; } }
		// What a held-value telescope can do: Tracking can be set, nothing moves it.
		public bool CanSetTracking { get { return true; } }
		public bool CanSlew { get { return false; } }
		public bool CanSlewAsync { get { return false; } }
		public bool CanSync { get { return false; } }
		public bool CanPark { get { return false; } }
		public bool CanUnpark { get { return false; } }
		public bool CanSetPark { get { return false; } }
		public bool CanFindHome { get { return false; } }
		public bool CanPulseGuide { get { return false; } }

		public Telescope()
		{
			Tracking = true;
			Altitude = 45;
			Azimuth = 180;
			RightAscension = 12;
			Declination = 30;
		}

		public void Dispose()
		{
			Connected = false;
		}
	}
}
