/*
 * Checks the pixel regions LabelSetup gives for known window sizes, and its static scaling base. A
 * non-null original size replaces the base for every instance, including instances built earlier,
 * while null resets it.
 */
using System;
using System.Drawing;
using Setup;
using Xunit;

namespace Tests
{
    // The scaling base is static, so all tests that build a LabelSetup stay in this one class.
    public class LabelSetupTests
    {
        [Fact]
        public void RegionsScaleToTheWindowOnTheDesignSize()
        {
            var setup = new LabelSetup(new Size(1000, 567), null);

            Assert.Equal(new Point(938, 0), setup.CloseButtonPosTl);
            Assert.Equal(new Point(994, 20), setup.CloseButtonPosBr);
            Assert.Equal(new Point(1, 451), setup.MainTabRegisterTl);
            Assert.Equal(new Point(161, 524), setup.MainTabRegisterBr);
        }

        [Fact]
        public void OriginalSizeBecomesTheBaseForEveryInstanceUntilReset()
        {
            var earlier = new LabelSetup(new Size(1000, 567), null);
            new LabelSetup(new Size(500, 500), new Size(500, 500));
            // The earlier instance now reads 1500 instead of 938, so regions are computed on each
            // read from the current base.
            Assert.Equal(new Point(1500, 0), earlier.CloseButtonPosTl);

            new LabelSetup(new Size(500, 500), null);
            Assert.Equal(new Point(938, 0), earlier.CloseButtonPosTl);
        }

        [Fact]
        public void SplashCloseButtonScalesOnTheSplashBase()
        {
            var splash = new LabelSetup(new Size(806, 494), new Size(1, 1));

            // Even with a 1x1 base, the splash button lands at the same place an 806x494 window
            // would give unscaled.
            Assert.Equal(new Point(752, 10), splash.SplashCloseButtonPosTl);
            Assert.Equal(new Point(792, 50), splash.SplashCloseButtonPosBr);
        }

        [Fact]
        public void ZeroOriginalWidthOverflows()
        {
            var setup = new LabelSetup(new Size(1000, 567), new Size(0, 567));

            // The overflow surfaces on reading the property, not when the object is constructed.
            Assert.Throws<OverflowException>(() => setup.MinimizeButtonPosTl);
        }
    }
}
