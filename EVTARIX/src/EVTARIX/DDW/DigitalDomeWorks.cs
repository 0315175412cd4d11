using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace EVTARIX.DDW
{
	/// <summary>
	/// The Digital DomeWorks dome controller on a serial port. Commands go out as 4 characters; the
	/// controller answers with progress messages and ends each operation with a status packet.
	/// </summary>
	public class DigitalDomeWorks : JH.CommBase.CommBase
	{
		#region Constants
		private const string csSettingsFile = "DigitalDomeWorks.xml";
		private const int cnReplyTimeoutMs = 3000;
		private const int cnStatusFields = 23;
		#endregion

		#region Nested types
		/// <summary>
		/// The settings that FormSetupDialog edits, saved as XML.
		/// </summary>
		public class Settings : JH.CommBase.CommBase.CommBaseSettings
		{
			public GaldeVel.PortEnumerator.DeviceNamingConvention eDeviceNamingConvention = GaldeVel.PortEnumerator.DeviceNamingConvention.Legacy;
			public bool bShutterMotorInstalled = false;

			public Settings()
			{
				baudRate = 9600;
			}
		}

		/// <summary>
		/// Shutter and dome support ring sensors, valued as the status packet's codes.
		/// </summary>
		public enum SensorState
		{
			Indeterminate = 0,
			Closed = 1,
			Open = 2
		}

		/// <summary>
		/// The fields of one GINF status packet.
		/// </summary>
		public class DDWStatus
		{
			public string strFirmwareVersion;
			public int nDomeCircumference;
			public int nHomePosition;
			public int nCoast;
			public int nCurrentAzimuth;
			public bool bIsSlaved;
			public SensorState eShutterSensor;
			public SensorState eDSRSensor;
			public bool bAtHome;
			public int nHomeCounterClockwise;
			public int nHomeClockwise;
			public byte btUserPins;
			public int nWeatherAge;
			public int nWindDirection;
			public int nWindSpeed;
			public int nTemperature;
			public int nHumidity;
			public int nWetness;
			public int nSnow;
			public int nWindPeak;
			public int nLX200Azimuth;
			public int nDeadZone;
			public int nOffset;
		}
		#endregion

		#region Data Members
		public Settings m_Settings = new Settings();
		private string m_strSettingsFolder = AppDomain.CurrentDomain.BaseDirectory;
		private readonly SynchronizationContext m_syncContext = SynchronizationContext.Current;
		private readonly ManualResetEvent m_evStatus = new ManualResetEvent(false);
		private readonly StringBuilder m_message = new StringBuilder();
		private DDWStatus m_Status = null;
		private string m_strStatusPacket = "";
		private int m_nCurrentAzimuth = 0;
		private volatile bool m_bMoving = false;
		#endregion

		#region Events
		public event EventHandler StatusChange;
		public event EventHandler PositionChange;
		public event EventHandler MotionDetected;
		public event EventHandler MotionCeased;
		#endregion

		/// <summary>
		/// Takes the saved settings from the program's folder when they are there.
		/// </summary>
		public DigitalDomeWorks()
		{
			if (File.Exists(Path.Combine(m_strSettingsFolder, csSettingsFile)))
				LoadSettings(m_strSettingsFolder);
		}

		protected override JH.CommBase.CommBase.CommBaseSettings CommSettings()
		{
			return m_Settings;
		}

		#region Connection
		/// <summary>
		/// Opens the port and waits for the controller's status; closes again and raises when the
		/// controller does not answer.
		/// </summary>
		public new void Open()
		{
			m_Status = null;
			base.Open();
			try
			{
				PollStatus();
			}
			catch (ApplicationException)
			{
				Close();
				throw new ApplicationException(string.Format("Digital DomeWorks does not answer on {0}", m_Settings.port));
			}
		}

		public new void Close()
		{
			base.Close();
			m_bMoving = false;
		}

		public bool Connected
		{
			get { return Online && m_Status != null; }
		}
		#endregion

		#region Commands
		private void SendCommand(string strCommand)
		{
			Send(Encoding.ASCII.GetBytes(strCommand));
		}

		/// <summary>
		/// Sends the command and returns once a status packet is in.
		/// </summary>
		private void SendAndWaitForStatus(string strCommand)
		{
			m_evStatus.Reset();
			SendCommand(strCommand);
			if (!m_evStatus.WaitOne(cnReplyTimeoutMs))
				throw new ApplicationException("No status from Digital DomeWorks");
		}

		public void PollStatus()
		{
			SendAndWaitForStatus("GINF");
		}

		public void SlaveToLX200(bool bSlave)
		{
			SendAndWaitForStatus(bSlave ? "GSLV" : "GSLF");
		}

		public void RotateToAzimuth(int nDegrees)
		{
			SendCommand(string.Format("G{0:000}", nDegrees));
		}

		public void RotateToHome()
		{
			SendCommand("GHOM");
		}

		public void Train()
		{
			SendCommand("GTRN");
		}

		public void OpenShutter()
		{
			SendCommand("GOPN");
		}

		public void CloseShutter()
		{
			SendCommand("GCLS");
		}

		/// <summary>
		/// Any character stops a motion; GINF also answers with the status when nothing moves.
		/// </summary>
		public void AllStop()
		{
			SendCommand("GINF");
		}
		#endregion

		#region Receiving
		protected override void OnRxChar(byte ch)
		{
			char c = (char)ch;
			if (m_message.Length > 0)
			{
				if (c != '\r')
				{
					m_message.Append(c);
					return;
				}
				string strMessage = m_message.ToString();
				m_message.Length = 0;
				if (strMessage[0] == 'V')
					OnStatusPacket(strMessage);
				else if (strMessage[0] == 'P' && int.TryParse(strMessage.Substring(1), out m_nCurrentAzimuth))
					Raise(PositionChange);
				return;
			}
			switch (c)
			{
				case 'V':
				case 'P':
				case 'Z':
					m_message.Append(c);
					break;
				case 'L':
				case 'R':
				case 'T':
				case 'O':
				case 'C':
					if (!m_bMoving)
					{
						m_bMoving = true;
						Raise(MotionDetected);
					}
					break;
			}
		}

		private void OnStatusPacket(string strPacket)
		{
			DDWStatus status;
			try { status = ParseStatusPacket(strPacket); }
			catch (FormatException) { return; }
			m_strStatusPacket = strPacket;
			m_nCurrentAzimuth = status.nCurrentAzimuth;
			m_Status = status;
			bool bWasMoving = m_bMoving;
			m_bMoving = false;
			m_evStatus.Set();
			Raise(StatusChange);
			if (bWasMoving)
				Raise(MotionCeased);
		}

		/// <summary>
		/// Raises the event on the thread that created this object when it has a synchronization
		/// context, else here on the reader thread.
		/// </summary>
		private void Raise(EventHandler handler)
		{
			if (handler == null)
				return;
			if (m_syncContext != null)
				m_syncContext.Post(delegate { handler(this, EventArgs.Empty); }, null);
			else
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Parses a status packet such as
		/// V4,170,22,2,22,0,0,2,0,12,32,0,128,255,255,255,255,255,255,255,999,1,0
		/// </summary>
		public static DDWStatus ParseStatusPacket(string strPacket)
		{
			string[] astrFields = (strPacket ?? "").Trim().Split(',');
			if (astrFields.Length < cnStatusFields || !astrFields[0].StartsWith("V"))
				throw new FormatException(string.Format("Not a Digital DomeWorks status packet: \"{0}\"", strPacket));
			int[] anFields = new int[cnStatusFields];
			anFields[0] = int.Parse(astrFields[0].Substring(1));
			for (int i = 1; i < cnStatusFields; i++)
				anFields[i] = int.Parse(astrFields[i]);

			DDWStatus status = new DDWStatus();
			status.strFirmwareVersion = anFields[0].ToString();
			status.nDomeCircumference = anFields[1];
			status.nHomePosition = anFields[2];
			status.nCoast = anFields[3];
			status.nCurrentAzimuth = anFields[4];
			status.bIsSlaved = anFields[5] == 1;
			status.eShutterSensor = (SensorState)anFields[6];
			status.eDSRSensor = (SensorState)anFields[7];
			status.bAtHome = anFields[8] == 0;
			status.nHomeCounterClockwise = anFields[9];
			status.nHomeClockwise = anFields[10];
			status.btUserPins = (byte)anFields[11];
			status.nWeatherAge = anFields[12];
			status.nWindDirection = anFields[13];
			status.nWindSpeed = anFields[14];
			status.nTemperature = anFields[15];
			status.nHumidity = anFields[16];
			status.nWetness = anFields[17];
			status.nSnow = anFields[18];
			status.nWindPeak = anFields[19];
			status.nLX200Azimuth = anFields[20];
			status.nDeadZone = anFields[21];
			status.nOffset = anFields[22];
			return status;
		}
		#endregion

		#region State from the latest status packet
		public string StatusPacket
		{
			get { return m_strStatusPacket; }
		}

		private DDWStatus Status
		{
			get
			{
				if (m_Status == null)
					throw new InvalidOperationException("No status from Digital DomeWorks yet");
				return m_Status;
			}
		}

		public double AzimuthDegrees
		{
			get { return m_nCurrentAzimuth * 360.0 / Status.nDomeCircumference; }
		}

		public bool AtHome { get { return Status.bAtHome; } }
		public bool IsSlaved { get { return Status.bIsSlaved; } }
		public bool IsMoving { get { return m_bMoving; } }
		public SensorState ShutterState { get { return Status.eShutterSensor; } }
		public bool UserPin0 { get { return (Status.btUserPins & 1) != 0; } }
		public bool UserPin1 { get { return (Status.btUserPins & 2) != 0; } }
		public bool UserPin2 { get { return (Status.btUserPins & 4) != 0; } }
		public bool UserPin3 { get { return (Status.btUserPins & 8) != 0; } }
		public int LX200Azimuth { get { return Status.nLX200Azimuth; } }
		public string FirmwareVersion { get { return Status.strFirmwareVersion; } }
		public bool ShutterMotorInstalled { get { return m_Settings.bShutterMotorInstalled; } }
		#endregion

		#region Settings
		/// <summary>
		/// Shows the setup dialog and keeps the edited settings when the user clicks OK.
		/// </summary>
		public void SetupDialog()
		{
			using (FormSetupDialog dlg = new FormSetupDialog(this))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
					m_Settings = dlg.EditedSettings;
			}
		}

		/// <summary>
		/// Reads the settings file from the folder, when it is there; WriteSettings writes to the
		/// folder last read.
		/// </summary>
		public void LoadSettings(string strFolder)
		{
			m_strSettingsFolder = strFolder;
			string strFile = Path.Combine(strFolder, csSettingsFile);
			if (!File.Exists(strFile))
				return;
			using (FileStream stream = File.OpenRead(strFile))
				m_Settings = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
		}

		public void WriteSettings()
		{
			using (FileStream stream = File.Create(Path.Combine(m_strSettingsFolder, csSettingsFile)))
				new XmlSerializer(typeof(Settings)).Serialize(stream, m_Settings);
		}
		#endregion

		public override void Dispose()
		{
			Close();
			m_evStatus.Close();
		}
	}
}
