// Stand-in for the Digital DomeWorks dome controller (a device): reads commands on stdin and answers
// on stdout to the commands that DigitalDomeWorks sends, as EVTARIX/src/EVTARIX/DDW/DigitalDomeWorks.cs
// describes them. Run it on a pseudo-terminal named like the port:
//   socat pty,link=COM1:,raw,echo=0 EXEC:"mono bin/DDWSim.exe"
// Held state and a timer: the dome moves one tick, and the shutter one step, each 30 ms.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace DDWSim
{
	public class DomeController
	{
		private const int cnPaceMs = 30, cnShutterSteps = 40;
		private readonly Stream m_out;
		private readonly object m_lock = new object();
		private readonly StringBuilder m_command = new StringBuilder();
		private Timer m_timer;

		// The state of the sample status packet: circumference 170, home 22, at home.
		private int m_nCircumference = 170, m_nHome = 22, m_nCoast = 2, m_nAzimuth = 22;
		private int m_nHomeCCW = 12, m_nHomeCW = 32, m_nDeadZone = 1;
		private int m_nSlave = 0, m_nShutter = 0, m_nDSR = 2;

		// The motion in progress: a rotation toward m_nTarget, then for GOPN/GCLS a shutter travel.
		private bool m_bMoving, m_bTraining;
		private int m_nTarget, m_nStep, m_nTrainTicks, m_nShutterGoal, m_nShutterStep;

		public DomeController(Stream output) { m_out = output; }

		public static void Main()
		{
			DomeController controller = new DomeController(Console.OpenStandardOutput());
			Stream input = Console.OpenStandardInput();
			int ch;
			while ((ch = input.ReadByte()) >= 0)
				controller.Receive((char)ch);
		}

		public void Receive(char ch)
		{
			lock (m_lock)
			{
				if (m_bMoving)
				{
					Stop();
					SendStatus();
					return;
				}
				if (m_command.Length == 0 && ch != 'G')
					return;
				m_command.Append(ch);
				if (m_command.Length < 4)
					return;
				string strCommand = m_command.ToString();
				m_command.Length = 0;
				Execute(strCommand);
			}
		}

		private void Execute(string strCommand)
		{
			int nDegrees;
			switch (strCommand)
			{
				case "GINF": SendStatus(); break;
				case "GSLV": m_nSlave = 1; SendStatus(); break;
				case "GSLF": m_nSlave = 0; SendStatus(); break;
				case "GHOM": StartRotation(m_nHome, -1); break;
				case "GOPN": StartRotation(m_nHome, 2); break;
				case "GCLS": StartRotation(m_nHome, 1); break;
				case "GTRN":
					m_bTraining = true;
					m_nTrainTicks = m_nCircumference;
					m_nStep = 1;
					StartMotion("R");
					break;
				default:
					if (int.TryParse(strCommand.Substring(1), out nDegrees) && nDegrees >= 0 && nDegrees < 360)
					{
						int nTarget = (int)Math.Round(nDegrees * m_nCircumference / 360.0) % m_nCircumference;
						if (Math.Abs(Offset(nTarget)) * 360.0 / m_nCircumference <= m_nDeadZone)
							SendStatus();
						else
							StartRotation(nTarget, -1);
					}
					break;
			}
		}

		/// <summary>
		/// Ticks from the current azimuth to nTarget the short way round, negative counter-clockwise.
		/// </summary>
		private int Offset(int nTarget)
		{
			int nDelta = ((nTarget - m_nAzimuth) % m_nCircumference + m_nCircumference) % m_nCircumference;
			return nDelta > m_nCircumference / 2 ? nDelta - m_nCircumference : nDelta;
		}

		/// <summary>
		/// Turns to nTarget, then moves the shutter to nShutterGoal (1 closed, 2 open) unless it is -1.
		/// </summary>
		private void StartRotation(int nTarget, int nShutterGoal)
		{
			m_nTarget = nTarget;
			m_nShutterGoal = nShutterGoal;
			m_nShutterStep = 0;
			int nOffset = Offset(nTarget);
			m_nStep = Math.Sign(nOffset);
			if (nOffset != 0)
				StartMotion(nOffset < 0 ? "L" : "R");
			else if (nShutterGoal > 0)
				StartMotion(nShutterGoal == 2 ? "O" : "C");
			else
				SendStatus();
		}

		private void StartMotion(string strFirst)
		{
			m_bMoving = true;
			Write(strFirst);
			m_timer = new Timer(Tick, null, cnPaceMs, cnPaceMs);
		}

		private void Stop()
		{
			m_bMoving = m_bTraining = false;
			if (m_timer != null)
				m_timer.Dispose();
			m_timer = null;
			if (m_nShutterStep > 0)
				m_nShutter = 0;
		}

		private void Tick(object state)
		{
			lock (m_lock)
			{
				if (!m_bMoving)
					return;
				if (m_bTraining)
				{
					m_nAzimuth = (m_nAzimuth + 1) % m_nCircumference;
					Write("T");
					Write("P" + m_nAzimuth + "\r");
					if (--m_nTrainTicks == 0)
						Finish();
				}
				else if (m_nAzimuth != m_nTarget)
				{
					m_nAzimuth = ((m_nAzimuth + m_nStep) % m_nCircumference + m_nCircumference) % m_nCircumference;
					Write("P" + m_nAzimuth + "\r");
					if (m_nAzimuth == m_nTarget && m_nShutterGoal > 0)
						Write(m_nShutterGoal == 2 ? "O" : "C");
					else if (m_nAzimuth == m_nTarget)
						Finish();
				}
				else if (++m_nShutterStep < cnShutterSteps)
				{
					if (m_nShutterStep % 5 == 0)
						Write("S");
				}
				else
				{
					m_nShutterStep = 0;
					m_nShutter = m_nShutterGoal;
					Finish();
				}
			}
		}

		private void Finish()
		{
			Stop();
			SendStatus();
		}

		public string StatusPacket()
		{
			bool bAtHome = m_nHomeCCW <= m_nHomeCW
				? m_nAzimuth >= m_nHomeCCW && m_nAzimuth <= m_nHomeCW
				: m_nAzimuth >= m_nHomeCCW || m_nAzimuth <= m_nHomeCW;
			return string.Format("V4,{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},0,128,255,255,255,255,255,255,255,999,{10},0",
				m_nCircumference, m_nHome, m_nCoast, m_nAzimuth, m_nSlave, m_nShutter, m_nDSR,
				bAtHome ? 0 : 1, m_nHomeCCW, m_nHomeCW, m_nDeadZone);
		}

		private void SendStatus()
		{
			Write(StatusPacket() + "\r");
		}

		private void Write(string strText)
		{
			byte[] data = Encoding.ASCII.GetBytes(strText);
			m_out.Write(data, 0, data.Length);
			m_out.Flush();
		}
	}
}
