/*
 * Builds a picture holding an alt-az telescope graphic, pointed at altitude 45 and azimuth 0, and
 * a fully open home dome.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Prodige.Drawing;


namespace GaldeVel
{
	public class ScopeAndDome : Prodige.Drawing.Picture
	{
		public GaldeVel.PictureAltAzScopeGraphic pictureAltAzScope;
		
        public GaldeVel.PictureHomeDome pictureHomeDome;

		public ScopeAndDome()
		{
			InitializeComponent();
		}


		private void InitializeComponent() {
            this.pictureAltAzScope = new GaldeVel.PictureAltAzScopeGraphic();
            this.pictureHomeDome = new GaldeVel.PictureHomeDome();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAltAzScope)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHomeDome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pictureAltAzScope
            // 
            this.pictureAltAzScope.Altitude = 45;
            this.pictureAltAzScope.Azimuth = 0;
            this.pictureAltAzScope.Location = new Prodige.Drawing.Vector(370F, 289.2391F);
            this.pictureAltAzScope.Name = "pictureAltAzScope";
            this.pictureAltAzScope.Size = new Prodige.Drawing.FSize(93F, 131.5219F);
            // 
            // pictureHomeDome
            // 
            this.pictureHomeDome.DomeAzimuth = 0F;
            this.pictureHomeDome.Location = new Prodige.Drawing.Vector(317F, 255F);
            this.pictureHomeDome.Name = "pictureHomeDome";
            this.pictureHomeDome.ShutterPercentOpen = 100;
			
            // 
            // ScopeAndDome
            // 
            this.Elements.AddRange(new Prodige.Drawing.Element[] {
            this.pictureAltAzScope,
            this.pictureHomeDome});
            this.Name = "ScopeAndDome";
            ((System.ComponentModel.ISupportInitialize)(this.pictureAltAzScope)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHomeDome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
	}
}
