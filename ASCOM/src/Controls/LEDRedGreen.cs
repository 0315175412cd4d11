using System;
using System.Drawing;
using System.Windows.Forms;

namespace ASCOM.Controls
{
	/// <summary>
	/// A round lamp with a label beside it. Red, Green or both (yellow) give its colour; while the
	/// control is Enabled it lights following its Cadence, and while it is not it shows dark.
	/// </summary>
	public class LEDRedGreen : System.Windows.Forms.UserControl
	{
		private const int cnSlots = 64;
		private bool m_bRed = false;
		private bool m_bGreen = true;
		private CadencePattern m_eCadence = CadencePattern.OnSteady;
		private string m_strLabelText = "";
		private int m_nSlot = 0;
		private Timer timerCadence;

		public LEDRedGreen()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.timerCadence = new Timer();
			this.timerCadence.Interval = 125;
			this.timerCadence.Tick += new EventHandler(this.timerCadence_Tick);
			this.timerCadence.Start();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timerCadence.Dispose();
			base.Dispose(disposing);
		}

		public bool Red
		{
			get { return m_bRed; }
			set { m_bRed = value; Invalidate(); }
		}

		public bool Green
		{
			get { return m_bGreen; }
			set { m_bGreen = value; Invalidate(); }
		}

		public CadencePattern Cadence
		{
			get { return m_eCadence; }
			set { m_eCadence = value; Invalidate(); }
		}

		public string LabelText
		{
			get { return m_strLabelText; }
			set { m_strLabelText = value; Invalidate(); }
		}

		/// <summary>
		/// The time slot of the cadence that the lamp shows now, 0 to 63.
		/// </summary>
		public int Slot
		{
			get { return m_nSlot; }
			set
			{
				bool bWasLit = Lit;
				m_nSlot = value % cnSlots;
				if (Lit != bWasLit)
					Invalidate();
			}
		}

		/// <summary>
		/// True while the lamp is lit: the control is Enabled and the cadence sets the current slot.
		/// </summary>
		public bool Lit
		{
			get { return Enabled && (((ulong)m_eCadence >> (cnSlots - 1 - m_nSlot)) & 1UL) != 0; }
		}

		private void timerCadence_Tick(object sender, EventArgs e)
		{
			Slot = m_nSlot + 1;
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			int nDiameter = Math.Max(4, Math.Min(Height, 16) - 2);
			Rectangle rectLamp = new Rectangle(1, (Height - nDiameter) / 2, nDiameter, nDiameter);
			Color colorLit = Color.FromArgb(m_bRed ? 255 : 0, m_bGreen ? 255 : 0, 0);
			using (Brush brush = new SolidBrush(Lit ? colorLit : Color.FromArgb(64, 64, 64)))
				g.FillEllipse(brush, rectLamp);
			g.DrawEllipse(Pens.Black, rectLamp);
			using (Brush brushText = new SolidBrush(ForeColor))
				g.DrawString(m_strLabelText, Font, brushText, rectLamp.Right + 4, (Height - Font.Height) / 2);
		}
	}
}
