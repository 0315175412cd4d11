// Stand-in for Prodige.Drawing, a third-party vector drawing library (a renderer) that no registry
// serves. Only the types and members the pictures and forms use, drawn plainly with System.Drawing:
// each shape is filled (solid colour, gradient, or its named style's fill) with a thin outline, and
// each element's Rotation, Scaling and TranslationY apply about its transformation reference.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Prodige.Drawing.Styles;

namespace Prodige.Drawing
{
	public struct Vector
	{
		public float X, Y;
		public Vector(float x, float y) { X = x; Y = y; }
	}

	public struct FSize
	{
		public float Width, Height;
		public FSize(float width, float height) { Width = width; Height = height; }
	}

	public struct Scaling
	{
		public float X, Y;
		public Scaling(double x, double y) { X = (float)x; Y = (float)y; }
	}

	public enum ShapeDrawAction { Fill, Stroke, FillStroke }
	public enum VerticalAlignment { Top, Middle, Bottom }
	public enum PointType { Line, Start, Bezier1, Bezier3, End }

	/// <summary>
	/// The point that an element rotates and scales about: the centre of its bounds unless set.
	/// </summary>
	public class TransformationReference
	{
		private readonly bool m_bCenterBottom;
		private readonly PointF? m_absolute;

		private TransformationReference(bool bCenterBottom, PointF? absolute)
		{
			m_bCenterBottom = bCenterBottom;
			m_absolute = absolute;
		}

		public static readonly TransformationReference Center = new TransformationReference(false, null);
		public static readonly TransformationReference CenterBottom = new TransformationReference(true, null);

		public static TransformationReference CreateAbsolute(float x, float y)
		{
			return new TransformationReference(false, new PointF(x, y));
		}

		public PointF PointIn(RectangleF bounds)
		{
			if (m_absolute.HasValue)
				return m_absolute.Value;
			return new PointF(bounds.X + bounds.Width / 2, m_bCenterBottom ? bounds.Bottom : bounds.Y + bounds.Height / 2);
		}
	}

	public class PathPoint
	{
		public float X, Y;
		public PointType Type;
		public bool CloseFigure;

		public PathPoint(float x, float y) : this(x, y, PointType.Line, false) { }
		public PathPoint(float x, float y, PointType type) : this(x, y, type, false) { }
		public PathPoint(float x, float y, PointType type, bool closeFigure)
		{
			X = x; Y = y; Type = type; CloseFigure = closeFigure;
		}
	}

	public abstract class Element
	{
		private float m_fRotation, m_fTranslationY;
		private Scaling m_scaling = new Scaling(1, 1);

		public string Name { get; set; }
		public Vector Location { get; set; }
		public FSize Size { get; set; }
		public string Style { get; set; }
		public Fill Fill { get; set; }
		public ShapeDrawAction DrawAction { get; set; }
		public TransformationReference TransformationReference { get; set; }
		public Group Parent { get; internal set; }

		public float Rotation
		{
			get { return m_fRotation; }
			set { m_fRotation = value; OnChanged(); }
		}

		public Scaling Scaling
		{
			get { return m_scaling; }
			set { m_scaling = value; OnChanged(); }
		}

		public float TranslationY
		{
			get { return m_fTranslationY; }
			set { m_fTranslationY = value; OnChanged(); }
		}

		protected Element()
		{
			DrawAction = ShapeDrawAction.FillStroke;
			TransformationReference = TransformationReference.Center;
		}

		/// <summary>
		/// Tells the enclosing pictures that the drawing changed.
		/// </summary>
		protected virtual void OnChanged()
		{
			if (Parent != null)
				Parent.OnChanged();
		}

		/// <summary>
		/// The element's bounds in its own coordinates, before its transform.
		/// </summary>
		public virtual RectangleF Bounds
		{
			get { return new RectangleF(Location.X, Location.Y, Size.Width, Size.Height); }
		}

		/// <summary>
		/// The bounds this element takes in its parent's coordinates, before its own transform.
		/// </summary>
		internal virtual RectangleF PlacedBounds
		{
			get { return Bounds; }
		}

		/// <summary>
		/// Maps the element's own coordinates into its parent's: TranslationY, then Rotation and
		/// Scaling about the transformation reference.
		/// </summary>
		public Matrix Transform()
		{
			Matrix m = Placement();
			PointF reference = TransformationReference.PointIn(Bounds);
			m.Translate(0, m_fTranslationY);
			Matrix own = new Matrix();
			own.Translate(reference.X, reference.Y);
			own.Rotate(m_fRotation);
			own.Scale(m_scaling.X, m_scaling.Y);
			own.Translate(-reference.X, -reference.Y);
			m.Multiply(own, MatrixOrder.Prepend);
			return m;
		}

		internal virtual Matrix Placement()
		{
			return new Matrix();
		}

		public void Draw(Graphics g)
		{
			if (Math.Abs(m_scaling.X) < 1e-6 || Math.Abs(m_scaling.Y) < 1e-6)
				return;
			GraphicsState state = g.Save();
			using (Matrix m = Transform())
				g.MultiplyTransform(m);
			DrawContent(g);
			g.Restore(state);
		}

		protected abstract void DrawContent(Graphics g);

		/// <summary>
		/// The element's fill, or else the fill of its named style in the enclosing pictures.
		/// </summary>
		protected Fill ResolveFill()
		{
			if (Fill != null || Style == null)
				return Fill;
			for (Group group = Parent; group != null; group = group.Parent)
			{
				Picture picture = group as Picture;
				if (picture != null)
					foreach (Style style in picture.Styles)
						if (style.Name == Style)
							return style.Fill;
			}
			return null;
		}

		protected void FillAndStroke(Graphics g, GraphicsPath path)
		{
			Fill fill = ResolveFill();
			RectangleF bounds = path.GetBounds();
			if (fill != null && bounds.Width > 0 && bounds.Height > 0)
				using (Brush brush = fill.CreateBrush(bounds))
					g.FillPath(brush, path);
			using (Pen pen = new Pen(Color.Black, 0))
				g.DrawPath(pen, path);
		}
	}

	public abstract class Shape : Element
	{
		protected abstract void AddTo(GraphicsPath path);

		protected override void DrawContent(Graphics g)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				AddTo(path);
				FillAndStroke(g, path);
			}
		}
	}

	public class Rectangle : Shape
	{
		protected override void AddTo(GraphicsPath path) { path.AddRectangle(Bounds); }
	}

	public class Ellipse : Shape
	{
		protected override void AddTo(GraphicsPath path) { path.AddEllipse(Bounds); }
	}

	public class Pie : Shape
	{
		public float StartAngle { get; set; }
		public float SweepAngle { get; set; }
		protected override void AddTo(GraphicsPath path) { path.AddPie(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height, StartAngle, SweepAngle); }
	}

	/// <summary>
	/// Figures of lines and cubic Béziers: a Start point opens a figure, a Bezier3 and a Bezier1
	/// point are the two control points of a curve to the point after them, a flagged point closes
	/// the figure.
	/// </summary>
	public class Path : Shape
	{
		public readonly List<PathPoint> PathPoints = new List<PathPoint>();

		public override RectangleF Bounds
		{
			get
			{
				using (GraphicsPath path = new GraphicsPath())
				{
					AddTo(path);
					return path.GetBounds();
				}
			}
		}

		protected override void AddTo(GraphicsPath path)
		{
			PointF current = PointF.Empty;
			for (int i = 0; i < PathPoints.Count; i++)
			{
				PathPoint p = PathPoints[i];
				PointF point = new PointF(p.X, p.Y);
				if (p.Type == PointType.Start)
					path.StartFigure();
				else if (p.Type == PointType.Bezier3 && i + 2 < PathPoints.Count)
				{
					PathPoint c2 = PathPoints[i + 1], end = PathPoints[i + 2];
					point = new PointF(end.X, end.Y);
					path.AddBezier(current, new PointF(p.X, p.Y), new PointF(c2.X, c2.Y), point);
					i += 2;
					p = end;
				}
				else
					path.AddLine(current, point);
				current = point;
				if (p.CloseFigure)
					path.CloseFigure();
			}
		}
	}

	public class ElementCollection : List<Element>
	{
		private readonly Group m_owner;
		internal ElementCollection(Group owner) { m_owner = owner; }

		public new void Add(Element element)
		{
			element.Parent = m_owner;
			base.Add(element);
		}

		public new void AddRange(IEnumerable<Element> elements)
		{
			foreach (Element element in elements)
				Add(element);
		}
	}

	public class Group : Element
	{
		public readonly ElementCollection Elements;

		public Group() { Elements = new ElementCollection(this); }

		/// <summary>
		/// The union of the children's placed bounds.
		/// </summary>
		public override RectangleF Bounds
		{
			get
			{
				RectangleF bounds = RectangleF.Empty;
				foreach (Element element in Elements)
					bounds = bounds.IsEmpty ? element.PlacedBounds : RectangleF.Union(bounds, element.PlacedBounds);
				return bounds;
			}
		}

		protected override void DrawContent(Graphics g)
		{
			foreach (Element element in Elements)
				element.Draw(g);
		}
	}

	/// <summary>
	/// A drawing: elements and the styles they name. Placed inside another picture it is drawn in
	/// the rectangle that its Location and Size give (its own size when Size is not set).
	/// </summary>
	public class Picture : Group, ISupportInitialize
	{
		public readonly List<Style> Styles = new List<Style>();

		/// <summary>
		/// Raised when an element's transform changes.
		/// </summary>
		public event EventHandler Changed;

		protected override void OnChanged()
		{
			base.OnChanged();
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		internal override RectangleF PlacedBounds
		{
			get
			{
				RectangleF own = Bounds;
				return new RectangleF(Location.X, Location.Y,
					Size.Width > 0 ? Size.Width : own.Width, Size.Height > 0 ? Size.Height : own.Height);
			}
		}

		internal override Matrix Placement()
		{
			Matrix m = new Matrix();
			if (Parent == null)
				return m;
			RectangleF own = Bounds, placed = PlacedBounds;
			m.Translate(placed.X, placed.Y);
			if (own.Width > 0 && own.Height > 0)
				m.Scale(placed.Width / own.Width, placed.Height / own.Height);
			m.Translate(-own.X, -own.Y);
			return m;
		}

		public void BeginInit() { }
		public void EndInit() { OnChanged(); }
	}

	/// <summary>
	/// A control that paints its picture scaled to fit, and again whenever the picture changes.
	/// </summary>
	public class Canvas : ScrollableControl
	{
		private Picture m_picture;

		public Canvas()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			AutoSizePicture = true;
		}

		public bool AutoSizePicture { get; set; }
		public Size AutoSizePadding { get; set; }
		public VerticalAlignment PictureVerticalAlignment { get; set; }

		public Picture Picture
		{
			get { return m_picture; }
			set
			{
				if (m_picture != null)
					m_picture.Changed -= Picture_Changed;
				m_picture = value;
				if (m_picture != null)
					m_picture.Changed += Picture_Changed;
				Invalidate();
			}
		}

		private void Picture_Changed(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_picture == null)
				return;
			RectangleF bounds = m_picture.Bounds;
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;
			float fScale = 1;
			if (AutoSizePicture)
				fScale = Math.Max(0.01f, Math.Min((ClientSize.Width - 2 * AutoSizePadding.Width) / bounds.Width,
					(ClientSize.Height - 2 * AutoSizePadding.Height) / bounds.Height));
			float fFreeY = ClientSize.Height - bounds.Height * fScale;
			float fTop = PictureVerticalAlignment == VerticalAlignment.Top ? AutoSizePadding.Height
				: PictureVerticalAlignment == VerticalAlignment.Bottom ? fFreeY - AutoSizePadding.Height : fFreeY / 2;
			Graphics g = e.Graphics;
			// Mono's libgdiplus moves a clip along with later transforms: paint unclipped.
			g.ResetClip();
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TranslateTransform((ClientSize.Width - bounds.Width * fScale) / 2, fTop);
			g.ScaleTransform(fScale, fScale);
			g.TranslateTransform(-bounds.X, -bounds.Y);
			m_picture.Draw(g);
		}
	}
}

namespace Prodige.Drawing.Styles
{
	public enum GradientType { Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal }
	public enum GradientAngleType { Standard, Absolute }
	public enum FillBoundsType { ObjectBoundingBox }

	public abstract class Fill
	{
		public abstract Brush CreateBrush(RectangleF bounds);
	}

	public class SolidFill : Fill
	{
		public Color Color;
		public SolidFill(Color color) { Color = color; }
		public override Brush CreateBrush(RectangleF bounds) { return new SolidBrush(Color); }
	}

	/// <summary>
	/// A gradient from StartColor to EndColor at Angle degrees.
	/// </summary>
	public class LinearGradientFill : Fill
	{
		public Color StartColor = Color.White;
		public Color EndColor = Color.Black;
		public float Angle;
		public GradientAngleType AngleType;
		public float Focus;
		public float FocusScale;

		public LinearGradientFill(GradientType type)
		{
			Angle = type == GradientType.Vertical ? 90 : type == GradientType.ForwardDiagonal ? 45 : type == GradientType.BackwardDiagonal ? 135 : 0;
		}

		public LinearGradientFill(float x1, float y1, float x2, float y2, FillBoundsType boundsType, GradientType type) : this(type) { }

		public override Brush CreateBrush(RectangleF bounds)
		{
			return new LinearGradientBrush(bounds, StartColor, EndColor, Angle);
		}
	}

	public class RenderAppearance
	{
		public SmoothingMode SmoothingMode;
		public RenderAppearance(SmoothingMode smoothingMode) { SmoothingMode = smoothingMode; }
	}

	/// <summary>
	/// A named style; elements name it in their Style property to take its fill.
	/// </summary>
	public class Style
	{
		public string Name;
		public Fill Fill;
		public RenderAppearance Appearance;

		public Style(string name, object stroke, Fill fill, object text, RenderAppearance appearance)
		{
			Name = name;
			Fill = fill;
			Appearance = appearance;
		}
	}
}
