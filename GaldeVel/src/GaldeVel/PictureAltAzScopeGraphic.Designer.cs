namespace GaldeVel
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using Prodige.Drawing;
    using Prodige.Drawing.Styles;

    public class PictureAltAzScopeGraphic : Picture
    {
        #region Elements

        private Ellipse ellipseObjective;
        private Rectangle rectangleTube;
        private Pie pieRearCell;
        private Rectangle rectangleEastFork;
        private Ellipse ellipse1;
        private Ellipse ellipse2;
        private Group groupFrontCell;
        private Group groupAltAzScope;
        private Rectangle rectangleWestFork;

        #endregion

        #region Initialization

        public PictureAltAzScopeGraphic()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ellipseObjective = new Ellipse();
            this.rectangleTube = new Rectangle();
            this.pieRearCell = new Pie();
            this.rectangleEastFork = new Rectangle();
            this.rectangleWestFork = new Rectangle();
            this.ellipse1 = new Ellipse();
            this.ellipse2 = new Ellipse();
            this.groupFrontCell = new Group();
            this.groupAltAzScope = new Group();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

            // 
            // ellipseObjective
            // 
            this.ellipseObjective.DrawAction = Prodige.Drawing.ShapeDrawAction.FillStroke;
            LinearGradientFill fill1 = new LinearGradientFill(GradientType.ForwardDiagonal);
            fill1.Angle = 45F;
            fill1.AngleType = GradientAngleType.Standard;
            fill1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(85)))), ((int)(((byte)(211)))));
            fill1.Focus = 0.5F;
            fill1.FocusScale = 0.25F;
            fill1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ellipseObjective.Fill = fill1;
            this.ellipseObjective.Location = new Vector(310F, 310F);
            this.ellipseObjective.Name = "ellipseObjective";
            this.ellipseObjective.Size = new FSize(180F, 180F);
            // 
            // rectangleTube
            // 
            this.rectangleTube.DrawAction = Prodige.Drawing.ShapeDrawAction.FillStroke;
            LinearGradientFill fill2 = new LinearGradientFill(GradientType.Vertical);
            fill2.Angle = 0F;
            fill2.AngleType = GradientAngleType.Standard;
            fill2.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            fill2.Focus = 0.5F;
            fill2.FocusScale = 0.25F;
            fill2.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(139)))));
            this.rectangleTube.Fill = fill2;
            this.rectangleTube.Location = new Vector(300F, 200F);
            this.rectangleTube.Name = "rectangleTube";
            this.rectangleTube.Size = new FSize(200F, 400F);
            // 
            // pieRearCell
            // 
            this.pieRearCell.DrawAction = Prodige.Drawing.ShapeDrawAction.FillStroke;
            LinearGradientFill fill3 = new LinearGradientFill(GradientType.Vertical);
            fill3.Angle = 0F;
            fill3.AngleType = GradientAngleType.Standard;
            fill3.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            fill3.Focus = 0.5F;
            fill3.FocusScale = 0.25F;
            fill3.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(139)))));
            this.pieRearCell.Fill = fill3;
            this.pieRearCell.Location = new Vector(300F, 300F);
            this.pieRearCell.Name = "pieRearCell";
            this.pieRearCell.Size = new FSize(200F, 200F);
            this.pieRearCell.StartAngle = 0F;
            this.pieRearCell.SweepAngle = 180F;
            // 
            // rectangleEastFork
            // 
            LinearGradientFill fill4 = new LinearGradientFill(GradientType.Vertical);
            fill4.Angle = 90F;
            fill4.AngleType = GradientAngleType.Absolute;
            fill4.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            fill4.FocusScale = 0.5F;
            fill4.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rectangleEastFork.Fill = fill4;
            this.rectangleEastFork.Location = new Vector(250F, 350F);
            this.rectangleEastFork.Name = "rectangleEastFork";
            this.rectangleEastFork.Size = new FSize(40F, 100F);
            // 
            // rectangleWestFork
            // 
            LinearGradientFill fill5 = new LinearGradientFill(GradientType.Vertical);
            fill5.Angle = 90F;
            fill5.AngleType = GradientAngleType.Absolute;
            fill5.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            fill5.FocusScale = 0.5F;
            fill5.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rectangleWestFork.Fill = fill5;
            this.rectangleWestFork.Location = new Vector(510F, 350F);
            this.rectangleWestFork.Name = "rectangleWestFork";
            this.rectangleWestFork.Size = new FSize(40F, 100F);
            // 
            // ellipse1
            // 
            this.ellipse1.Fill = new SolidFill(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))));
            this.ellipse1.Location = new Vector(380F, 380F);
            this.ellipse1.Name = "ellipse1";
            this.ellipse1.Size = new FSize(40F, 40F);
            // 
            // ellipse2
            // 
            this.ellipse2.Fill = new SolidFill(System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))));
            this.ellipse2.Location = new Vector(300F, 300F);
            this.ellipse2.Name = "ellipse2";
            this.ellipse2.Size = new FSize(200F, 200F);
            // 
            // groupFrontCell
            // 
            this.groupFrontCell.Elements.AddRange(new Prodige.Drawing.Element[] {
            this.ellipse2,
            this.ellipseObjective,
            this.ellipse1});
            this.groupFrontCell.Name = "groupFrontCell";
            // 
            // groupAltAzScope
            // 
            this.groupAltAzScope.Elements.AddRange(new Prodige.Drawing.Element[] {
            this.pieRearCell,
            this.rectangleTube,
            this.rectangleEastFork,
            this.rectangleWestFork,
            this.groupFrontCell});
            this.groupAltAzScope.Name = "groupAltAzScope";
            // 
            // this
            // 
            this.Elements.AddRange(new Prodige.Drawing.Element[] {
            this.groupAltAzScope});
            this.Name = "PictureAltAzScopeGraphic";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        #region class Properties and Data

        private double m_dAzimuth = 0.0;
        public double m_dAltitude = 0.0 ;    // telescope altitude.

        public double Altitude
        {
            get { return m_dAltitude; }
            set {
                    m_dAltitude = value ;
                    float FAlpha = (float)(Math.PI / 180.0) * (float)value;
                    float CosinusAlpha = (float)Math.Cos(FAlpha);

                    float TubeHeight = this.rectangleTube.Size.Height;
                    float HalfTubeHeight = TubeHeight/2;
                    this.rectangleTube.Scaling = new Scaling(1.0f, CosinusAlpha);

                    float SinusAlpha = (float)Math.Sin(FAlpha);
                    this.groupFrontCell.Scaling = new Scaling(1.0f, SinusAlpha);
                    this.groupFrontCell.TranslationY = -(HalfTubeHeight * CosinusAlpha);

                    this.pieRearCell.Scaling = new Scaling(1.0f, SinusAlpha);
                    this.pieRearCell.TranslationY = (HalfTubeHeight * CosinusAlpha);

                }
        }

        public double Azimuth
        {
            get { return m_dAzimuth; }
            set {
                    m_dAzimuth = value ;
                    // Rotate the telescope drawing.
                    groupAltAzScope.Rotation = (float)value;
            }

        }
        #endregion
    }
}
