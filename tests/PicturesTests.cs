/*
 * Checks the dome and telescope pictures by reading the scaling, translation and rotation of their
 * named drawing elements through reflection. It also checks the scope test form, whose slave timer
 * steps the dome picture toward the telescope's azimuth.
 */
using System;
using System.Windows.Forms;
using GaldeVel;
using Prodige.Drawing;
using Xunit;

namespace Tests
{
	public class PicturesTests
	{
		private static Prodige.Drawing.Element Part(object picture, string strName)
		{
			return Driver.Field<Prodige.Drawing.Element>(picture, strName);
		}

		[Fact]
		public void TheDomeShutterOpensByCosineAndRefusesPercentagesOutOfRange()
		{
			PictureHomeDome dome = new PictureHomeDome();
			// Values outside 0 to 100 throw.
			Assert.Throws<ArgumentOutOfRangeException>(() => dome.ShutterPercentOpen = 101);
			Assert.Throws<ArgumentOutOfRangeException>(() => dome.ShutterPercentOpen = -1);
			dome.ShutterPercentOpen = 50;
			Assert.Equal(50, dome.ShutterPercentOpen);
			// At 50 percent the shutter's Y scaling is cos(π/4), about 0.70711, to five places.
			Assert.Equal(Math.Cos(Math.PI / 4), Part(dome, "Shutter").Scaling.Y, 5);
			dome.DomeAzimuth = 370;
			// An azimuth of 370 reads back as 10, wrapped past 360.
			Assert.Equal(10f, dome.DomeAzimuth);
		}

		[Fact]
		public void TheTelescopeAltitudeScalesTubeAndCellsAndItsAzimuthRotatesIt()
		{
			PictureAltAzScopeGraphic scope = new PictureAltAzScopeGraphic();
			scope.Altitude = 30;
			// At altitude 30 the tube scales by cos 30° ≈ 0.86603, and both cells scale by 0.5.
			Assert.Equal(Math.Cos(Math.PI / 6), Part(scope, "rectangleTube").Scaling.Y, 5);
			Assert.Equal(0.5, Part(scope, "groupFrontCell").Scaling.Y, 5);
			Assert.Equal(0.5, Part(scope, "pieRearCell").Scaling.Y, 5);
			// The front cell shifts by −200·cos 30°, about −173.205, to three places.
			Assert.Equal(-200 * Math.Cos(Math.PI / 6), Part(scope, "groupFrontCell").TranslationY, 3);
			scope.Azimuth = 120;
			Assert.Equal(120f, Part(scope, "groupAltAzScope").Rotation);
		}

		[Fact]
		public void FormScopeTestSlavesTheDomeOneDegreeATickTowardTheTelescope()
		{
			using (FormScopeTest form = new FormScopeTest())
			{
				form.Show();
				TrackBar trackAzimuth = Driver.Field<TrackBar>(form, "trackAzimuth");
				CheckBox checkSlave = Driver.Field<CheckBox>(form, "checkSlave");
				Timer timer = Driver.Field<Timer>(form, "timerDomeSlave");
				ScopeAndDome picture = Driver.Field<ScopeAndDome>(form, "pictureScopeAndDome");
				picture.pictureHomeDome.DomeAzimuth = 7.5f;
				trackAzimuth.Value = 10;
				Driver.Handle(form, "trackAzimuth_Scroll");
				Assert.Equal(10.0, picture.pictureAltAzScope.Azimuth);
				checkSlave.Checked = true;
				Assert.True(timer.Enabled);
				Driver.Handle(form, "timerDomeSlave_Tick");
				Driver.Handle(form, "timerDomeSlave_Tick");
				// Two ticks move the dome from 7.5 to 8.5 to 9.5, one degree each.
				Assert.Equal(9.5f, picture.pictureHomeDome.DomeAzimuth);
				Driver.Handle(form, "timerDomeSlave_Tick");
				// With only half a degree left, the third tick leaves the dome at 9.5 and turns
				// the timer off.
				Assert.Equal(9.5f, picture.pictureHomeDome.DomeAzimuth);
				Assert.False(timer.Enabled);
			}
		}
	}
}
