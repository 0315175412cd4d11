namespace GaldeVel
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using Prodige.Drawing;
    using Prodige.Drawing.Styles;

    public class PictureHomeDome : Picture
    {
        #region Elements

        private Rectangle RearCover;
        private Rectangle Shutter;
        private Path Dome;
        private Path DomeSupportRing;
        private Group groupDomeRotation;

        #endregion

        #region Initialization

        public PictureHomeDome()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.RearCover = new Rectangle();
            this.Shutter = new Rectangle();
            this.Dome = new Path();
            this.DomeSupportRing = new Path();
            this.groupDomeRotation = new Group();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // RearCover
            // 
            this.RearCover.Location = new Vector(356.0696F, 320F);
            this.RearCover.Size = new FSize(87.89063F, 80.00006F);
            this.RearCover.Style = "DomeGelCoat";

            // 
            // Shutter
            // 
            this.Shutter.Location = new Vector(359.5853F, 200F);
            this.Shutter.Size = new FSize(80.46875F, 120.9325F);
            this.Shutter.Style = "DomeGelCoat";
            this.Shutter.TransformationReference = TransformationReference.CenterBottom;            // 
            // Dome
            // 
            this.Dome.PathPoints.AddRange(new Prodige.Drawing.PathPoint[] {
                new PathPoint(500F, 300F, Prodige.Drawing.PointType.Start),
                new PathPoint(500F, 355.2285F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(455.2285F, 400F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(400F, 400F),
                new PathPoint(344.7715F, 400F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(300F, 355.2285F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(300F, 300F),
                new PathPoint(300F, 263.488F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(320.3978F, 225.7919F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(359.8978F, 208.2919F),
                new PathPoint(359.9759F, 321.7137F),
                new PathPoint(439.6634F, 321.7137F),
                new PathPoint(439.8978F, 208.2919F),
                new PathPoint(453.6478F, 214.5419F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(500F, 239.3768F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(500F, 300F, Prodige.Drawing.PointType.End, true)});
            this.Dome.Style = "DomeGelCoat";
            // 
            // DomeSupportRing
            // 
            this.DomeSupportRing.PathPoints.AddRange(new Prodige.Drawing.PathPoint[] {
                new PathPoint(500F, 300F, Prodige.Drawing.PointType.Start),
                new PathPoint(500F, 355.2285F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(455.2285F, 400F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(400F, 400F),
                new PathPoint(344.7715F, 400F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(300F, 355.2285F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(300F, 300F),
                new PathPoint(300F, 244.7715F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(344.7715F, 200F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(400F, 200F),
                new PathPoint(455.2285F, 200F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(500F, 244.7715F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(500F, 300F, Prodige.Drawing.PointType.End, true),
                new PathPoint(490F, 300F, Prodige.Drawing.PointType.Start),
                new PathPoint(490F, 349.7056F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(449.7056F, 390F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(400F, 390F),
                new PathPoint(350.2943F, 390F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(310F, 349.7056F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(310F, 300F),
                new PathPoint(310F, 250.2944F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(350.2943F, 210F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(400F, 210F),
                new PathPoint(449.7056F, 210F, Prodige.Drawing.PointType.Bezier3),
                new PathPoint(490F, 250.2944F, Prodige.Drawing.PointType.Bezier1),
                new PathPoint(490F, 300F, Prodige.Drawing.PointType.End, true)});
            this.DomeSupportRing.Style = "DomeGelCoat";

            // 
            // groupDomeRotation
            // 
            this.groupDomeRotation.Elements.AddRange(new Prodige.Drawing.Element[] {
                this.DomeSupportRing,
                this.Dome,
                this.Shutter,
                this.RearCover});
            // 
            // this
            // 
            this.Elements.AddRange(new Prodige.Drawing.Element[] {
                this.groupDomeRotation});

            // 
            // Stylesheet
            // 
            LinearGradientFill DomeGelCoatFill = new LinearGradientFill(0, 0, 100, 100, FillBoundsType.ObjectBoundingBox, GradientType.Horizontal);
            DomeGelCoatFill.Angle = 270F;
            DomeGelCoatFill.AngleType = GradientAngleType.Absolute;
            DomeGelCoatFill.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            DomeGelCoatFill.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Styles.Add(new Prodige.Drawing.Styles.Style("DomeGelCoat", null, DomeGelCoatFill, null, new RenderAppearance(SmoothingMode.AntiAlias)));

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        #region Class properties and private data
 
        /// <summary>
        /// Rotation of the dome in the window
        /// When the rotation is 0 the dome is shown at azimuth 0deg
        /// </summary>
        public float DomeAzimuth
        {
            get { return this.Rotation;  }
            set { this.Rotation = value % 360;  }
        }

        private int m_nShutterPercentOpen = 0 ;
        public int ShutterPercentOpen
        {
            get { return m_nShutterPercentOpen; }
            set
            {
                if ((value > 100) || (value < 0))
                {
                    throw new ArgumentOutOfRangeException("ShutterPercentOpen", value, "The shutter opening must be expressed as an integer percentage in the range 0% to 100%.");
                }
                m_nShutterPercentOpen = value ;

                // Resize the shutter vertically.
                double FPercentageOpen = m_nShutterPercentOpen / 100.0 ;
                double FVerticalScaleFactor = (Math.PI / 2) * FPercentageOpen;
                double FCos = Math.Cos(FVerticalScaleFactor);
                this.Shutter.Scaling = new Scaling(1.0, FCos);

            }
        }

   
        #endregion
        }
}
