/*
 * Turns a window's current pixel size into scale factors and uses them to give scaled
 * top-left/bottom-right corner points for the title-bar buttons, the splash close button and a
 * vertical column of main tabs. The constructor stores the current size per instance but writes
 * the reference size into static fields, so the most recently constructed instance sets the
 * reference that every instance's RelativeX and RelativeY divide by. Splash points divide by their
 * own fixed reference, and the settings-tab points, the name strings, the identifiers and the tab
 * colours are fixed values that don't depend on any instance.
 */
using System;
using System.Drawing;
using System.Text;

namespace Setup
{
    /// <summary>
    /// 	This class is an interface between the actual project and the setup and it holds any information that the rest
    /// 	of the setup must have regarding specifics of your project.
    /// </summary>
    public class LabelSetup
    {
        #region Constructor

        /// <summary>
        /// Takes the window's present size and, optionally, the size its layout was designed at;
        /// every scaled point is a design coordinate multiplied by current size over design size on
        /// each axis.
        /// </summary>
        public LabelSetup(Size currentSize, Size? originalSize)
        {
            _sizeX = currentSize.Width;
            _sizeY = currentSize.Height;

            if (originalSize != null)
            {
                _originalSizeX = originalSize.Value.Width;
                _originalSizeY = originalSize.Value.Height;
            }
            else
            {
                // With no original size, the reference goes back to the 800x567 default, so a null
                // undoes any earlier constructor call that set a different reference.
                _originalSizeX = OriginalWidth;
                _originalSizeY = OriginalHeight;
            }
        }

        #endregion

        #region Dependent variables

        public static string LabelName
        {
            get { return "Soldavio"; }
        }

        public static string CompanyName
        {
            get { return "Soldavio"; }
        }

        public static string LabelNameNoSpace
        {
            get { return RemoveSpace(LabelName); }
        }

        public static string CompanyNameNoSpace
        {
            get { return RemoveSpace(CompanyName); }
        }

        /// <summary>
        /// Builds a new string that keeps only letters, digits, '_' and '-'; spaces and every other
        /// punctuation mark are dropped, so "A B.C" becomes "ABC", and an empty input gives an
        /// empty string.
        /// </summary>
        private static string RemoveSpace(string fromWhat)
        {
            var ret = new StringBuilder();
            foreach (var c in fromWhat)
            {
                if (char.IsLetter(c) || char.IsNumber(c) || c == '_' || c == '-')
                    ret.Append(c);
            }
            return ret.ToString();
        }

        #endregion

        #region Independent variables

        /// <summary>
        /// Design-time layout sizes: 800x567 is the default main reference and 403x247 is the fixed
        /// splash reference.
        /// </summary>
        private const float OriginalWidth = 800f, OriginalHeight = 567f;
        private const float SplashOriginalSizeX = 403f, SplashOriginalSizeY = 247f;

        /// <summary>
        /// These two fields are static but the constructor writes them, so creating a second
        /// instance changes the scale factors of the first.
        /// </summary>
        private static float _originalSizeX = OriginalWidth;
        private static float _originalSizeY = OriginalHeight;
        private float _sizeX, _sizeY;

        /// <summary>
        /// Horizontal scale factor, recomputed on each read; a reference width of zero makes it
        /// infinite or NaN, and Convert.ToInt32 then throws OverflowException in the point getters.
        /// </summary>
        public float RelativeX
        {
            get { return _sizeX / _originalSizeX; }
        }

        public float RelativeY
        {
            get { return _sizeY / _originalSizeY; }
        }

        /// <summary>
        /// The splash factors divide the same current size by the constant 403x247, so they ignore
        /// the originalSize passed to the constructor.
        /// </summary>
        public float SplashRelativeX
        {
            get { return _sizeX / SplashOriginalSizeX; }
        }

        public float SplashRelativeY
        {
            get { return _sizeY / SplashOriginalSizeY; }
        }

        #endregion

        #region General purpose resize

        /// <summary>
        /// Convert.ToInt32 on a float rounds to the nearest integer, with ties going to even: at a
        /// current width of 1000 against 800, RelativeX is 1.25, so x = 725 * 1.25 = 906.25, which
        /// becomes 906.
        /// </summary>
        public Point MinimizeButtonPosTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 725), Convert.ToInt32(RelativeY * 0));
            }
        }

        public Point MinimizeButtonPosBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 750), Convert.ToInt32(RelativeY * 20));
            }
        }

        public Point CloseButtonPosTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 750), Convert.ToInt32(RelativeY * 0));
            }
        }

        /// <summary>
        /// The close button spans x 750 to 795 in design units, starting where the minimize button
        /// ends; at 1.25 scale its right edge is 993.75, which rounds to 994.
        /// </summary>
        public Point CloseButtonPosBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 795), Convert.ToInt32(RelativeY * 20));
            }
        }

        /// <summary>
        /// Placed near the top-right of the 403x247 splash layout, 20x20 design units in size
        /// before scaling.
        /// </summary>
        public Point SplashCloseButtonPosTl
        {
            get
            {
                return new Point(Convert.ToInt32(SplashRelativeX * 376), Convert.ToInt32(SplashRelativeY * 5));
            }
        }

        public Point SplashCloseButtonPosBr
        {
            get
            {
                return new Point(Convert.ToInt32(SplashRelativeX * 396), Convert.ToInt32(SplashRelativeY * 25));
            }
        }

        #endregion

        #region MAIN TABS

        /// <summary>
        /// The main tabs share the x range 1 to 129 and stack downward, each top edge one unit
        /// below the previous tab's bottom edge (78-152, 153-227, and so on down to 524).
        /// </summary>
        public Point MainTabHomeTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 1), Convert.ToInt32(RelativeY * 78));
            }
        }

        public Point MainTabHomeBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 129), Convert.ToInt32(RelativeY * 152));
            }
        }

        public Point MainTabScanTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 1), Convert.ToInt32(RelativeY * 153));
            }
        }

        public Point MainTabScanBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 129), Convert.ToInt32(RelativeY * 227));
            }
        }

        public Point MainTabDefragTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 1), Convert.ToInt32(RelativeY * 228));
            }
        }

        public Point MainTabDefragBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 129), Convert.ToInt32(RelativeY * 300));
            }
        }

        public Point MainTabBackupTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 1), Convert.ToInt32(RelativeY * 301));
            }
        }

        public Point MainTabBackupBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 129), Convert.ToInt32(RelativeY * 375));
            }
        }

        public Point MainTabSettingsTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 1), Convert.ToInt32(RelativeY * 376));
            }
        }

        public Point MainTabSettingsBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 129), Convert.ToInt32(RelativeY * 450));
            }
        }

        public Point MainTabRegisterTl
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 1), Convert.ToInt32(RelativeY * 451));
            }
        }

        public Point MainTabRegisterBr
        {
            get
            {
                return new Point(Convert.ToInt32(RelativeX * 129), Convert.ToInt32(RelativeY * 524));
            }
        }

        #endregion

        #region Settings tabs

        /// <summary>
        /// The settings-tab points are static and unscaled, so they stay at these pixel positions
        /// whatever size the instance was built with.
        /// </summary>
        public static Point SettingsTabGeneralTl
        {
            get { return new Point(18, 155); }
        }

        public static Point SettingsTabGeneralBr
        {
            get { return new Point(176, 187); }
        }

        public static Point SettingsTabLogTl
        {
            get { return new Point(184, 155); }
        }

        public static Point SettingsTabLogBr
        {
            get { return new Point(343, 187); }
        }

        public static Point SettingsTabSchedulerTl
        {
            get { return new Point(350, 155); }
        }

        public static Point SettingsTabSchedulerBr
        {
            get { return new Point(508, 187); }
        }

        public static int LabelId
        {
            get { return 50; }
        }

        public static int MasterId
        {
            get { return 1; }
        }

        /// <summary>
        /// The selected colour is the darker of the pair; the settings tabs use the same two RGB
        /// values as these tabs.
        /// </summary>
        public static Color MidTabsColorSelected
        {
            get { return Color.FromArgb(49, 102, 152); }
        }

        public static Color MidTabsColor
        {
            get { return Color.FromArgb(118, 165, 211); }
        }

        public static Color SettingsTabsColorSelected
        {
            get { return Color.FromArgb(49, 102, 152); }
        }

        public static Color SettingsTabsColor
        {
            get { return Color.FromArgb(118, 165, 211); }
        }

        #endregion
    }
}
