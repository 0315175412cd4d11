// Stand-in for JH.CommBase, the third-party serial communications library that PortEnumerator and
// DigitalDomeWorks derive from (no registry serves it). Only the members they call: the port is
// opened as a file and its line set through libc, so it works on a real port and on a
// pseudo-terminal alike (Mono's SerialPort cannot open a pseudo-terminal).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace JH.CommBase
{
	/// <summary>
	/// Raised when a port cannot be opened or its line cannot be set.
	/// </summary>
	public class CommPortException : ApplicationException
	{
		public CommPortException(string message) : base(message) { }
		public CommPortException(string message, Exception inner) : base(message, inner) { }
	}

	public abstract class CommBase : IDisposable
	{
		/// <summary>
		/// The port and its line; a derived class hands its own through CommSettings().
		/// </summary>
		public class CommBaseSettings
		{
			public string port = "COM1:";
			public int baudRate = 2400;
		}

		[DllImport("libc", SetLastError = true)] static extern int tcgetattr(IntPtr fd, byte[] termios);
		[DllImport("libc", SetLastError = true)] static extern int tcsetattr(IntPtr fd, int action, byte[] termios);
		[DllImport("libc")] static extern void cfmakeraw(byte[] termios);
		[DllImport("libc", SetLastError = true)] static extern int cfsetspeed(byte[] termios, uint speed);
		[DllImport("libc", SetLastError = true)] static extern IntPtr read(IntPtr fd, byte[] buffer, IntPtr count);
		[DllImport("libc", SetLastError = true)] static extern IntPtr write(IntPtr fd, byte[] buffer, IntPtr count);

		private const int cnVTime = 17 + 5, cnVMin = 17 + 6;
		private FileStream m_stream;
		private IntPtr m_fd;
		private Thread m_reader;
		private volatile bool m_bRunning;

		protected abstract CommBaseSettings CommSettings();

		/// <summary>
		/// Called on the reader thread for each byte that arrives.
		/// </summary>
		protected virtual void OnRxChar(byte ch) { }

		public bool Online
		{
			get { return m_stream != null; }
		}

		/// <summary>
		/// Opens the port named in the settings at their baud rate, 8 data bits, no parity, 1 stop
		/// bit, raw, and starts the reader thread.
		/// </summary>
		public void Open()
		{
			if (Online)
				return;
			CommBaseSettings settings = CommSettings();
			try
			{
				m_stream = new FileStream(settings.port, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
				m_fd = m_stream.SafeFileHandle.DangerousGetHandle();
				byte[] termios = new byte[256];
				if (tcgetattr(m_fd, termios) != 0)
					throw new IOException(settings.port + " is not a serial port");
				cfmakeraw(termios);
				termios[cnVMin] = 0;
				termios[cnVTime] = 1;
				if (cfsetspeed(termios, BaudCode(settings.baudRate)) != 0 || tcsetattr(m_fd, 0, termios) != 0)
					throw new IOException("Cannot set the line of " + settings.port);
			}
			catch (Exception e)
			{
				Close();
				throw new CommPortException(string.Format("Cannot open {0}: {1}", settings.port, e.Message), e);
			}
			m_bRunning = true;
			m_reader = new Thread(ReadLoop);
			m_reader.IsBackground = true;
			m_reader.Start();
		}

		private static uint BaudCode(int nBaud)
		{
			switch (nBaud)
			{
				case 1200: return 9;
				case 2400: return 11;
				case 4800: return 12;
				case 9600: return 13;
				case 19200: return 14;
				case 38400: return 15;
				default: throw new ArgumentException("Unsupported baud rate " + nBaud);
			}
		}

		public void Close()
		{
			m_bRunning = false;
			if (m_reader != null && m_reader != Thread.CurrentThread)
				m_reader.Join();
			m_reader = null;
			if (m_stream != null)
				m_stream.Dispose();
			m_stream = null;
		}

		public void Send(byte[] data)
		{
			if (!Online)
				throw new CommPortException("The port is not open");
			if ((long)write(m_fd, data, (IntPtr)data.Length) != data.Length)
				throw new CommPortException("Write failed");
		}

		private void ReadLoop()
		{
			byte[] buffer = new byte[64];
			while (m_bRunning)
			{
				long n = (long)read(m_fd, buffer, (IntPtr)buffer.Length);
				if (n < 0)
					Thread.Sleep(100);
				for (int i = 0; i < n && m_bRunning; i++)
					OnRxChar(buffer[i]);
			}
		}

		public virtual void Dispose()
		{
			Close();
		}
	}
}
