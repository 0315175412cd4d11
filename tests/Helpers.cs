using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ASCOM.Standards;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The DDW controller stand-in on a pseudo-terminal, started as the README starts it, and the
	/// driver settings in the program's folder pointing at it.
	/// </summary>
	public sealed class Controller : IDisposable
	{
		public static readonly string BinFolder = AppDomain.CurrentDomain.BaseDirectory;
		private static readonly string SettingsFile = Path.Combine(BinFolder, "DigitalDomeWorks.xml");
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ddw-" + Guid.NewGuid().ToString("N"));
		private readonly Process m_socat;
		private readonly byte[] m_savedSettings;
		public readonly string Port;

		public Controller(bool bShutterMotor = true)
		{
			Directory.CreateDirectory(m_folder);
			Port = Path.Combine(m_folder, "COM1:");
			m_socat = Process.Start(new ProcessStartInfo("socat",
				string.Format("pty,link={0},raw,echo=0 \"EXEC:mono {1}\"", Port, Path.Combine(BinFolder, "DDWSim.exe"))) { UseShellExecute = false });
			WaitFor(() => File.Exists(Port), 10000);
			Thread.Sleep(300);
			m_savedSettings = File.Exists(SettingsFile) ? File.ReadAllBytes(SettingsFile) : null;
			File.WriteAllText(SettingsFile, "<Settings><port>" + Port + "</port><baudRate>9600</baudRate><bShutterMotorInstalled>" + (bShutterMotor ? "true" : "false") + "</bShutterMotorInstalled></Settings>");
		}

		public void Dispose()
		{
			if (m_savedSettings != null) File.WriteAllBytes(SettingsFile, m_savedSettings);
			else File.Delete(SettingsFile);
			try { m_socat.Kill(); m_socat.WaitForExit(); } catch (InvalidOperationException) { }
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Waits for the condition, running the window messages and posted events meanwhile.
		/// </summary>
		public static void WaitFor(Func<bool> condition, int nTimeoutMs = 15000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.ElapsedMilliseconds > nTimeoutMs)
					throw new TimeoutException("The condition did not come true");
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}
	}

	public static class Driver
	{
		/// <summary>
		/// Registers a driver with the ASCOM platform stand-in, as the installer does.
		/// </summary>
		public static void RegisterDomeAndTelescope()
		{
			Register("Dome", "DDW.Dome", "EVTARIX Digital DomeWorks");
			Register("Telescope", "ScopeSim.Telescope", "Telescope Simulator");
		}

		private static void Register(string strDeviceType, string strProgID, string strDescription)
		{
			LateBoundDriver profile = new LateBoundDriver("DriverHelper.Profile");
			profile.SetProperty("DeviceType", strDeviceType);
			object[] parms = new string[] { strProgID, strDescription };
			profile.InvokeMethod("Register", ref parms);
		}

		/// <summary>
		/// Runs a form's own event handler, as a click or a timer tick does.
		/// </summary>
		public static object Handle(object form, string strHandler)
		{
			MethodInfo method = form.GetType().GetMethod(strHandler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			try { return method.Invoke(form, method.GetParameters().Length == 0 ? null : new object[] { form, EventArgs.Empty }); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		/// <summary>
		/// Answers the next modal dialog whose title starts so, once it is shown.
		/// </summary>
		public static void Answer(string strTitle, Action<Form> answer)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form.Text.StartsWith(strTitle) && form.Visible)
					{
						timer.Dispose();
						answer(form);
						return;
					}
			};
			timer.Start();
		}

		public static T Field<T>(object owner, string strField)
		{
			return (T)owner.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}
	}
}
