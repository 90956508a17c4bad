// Stand-in for the host program's resource assembly (CalroVex.ThermalResources.Properties.Resources):
// the images the plug-in shows, as blank transparent placeholders (16x16; 24x24 or 32x32 where the
// name says so), each made on first use and kept.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace CalroVex.ThermalResources.Properties
{
    public static partial class Resources
    {
        /// <summary>The placeholder images made so far, by member name.</summary>
        private static readonly Dictionary<string, Bitmap> blankImages = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Gets the blank transparent image of the calling member, making it on first use.
        /// </summary>
        /// <param name="size">width and height in pixels</param>
        /// <param name="name">the member's name (filled in by the compiler)</param>
        /// <returns>the member's placeholder image</returns>
        private static Bitmap Blank(int size = 16, [CallerMemberName] string name = "")
        {
            lock (blankImages)
            {
                // Each property gives the same cached transparent Bitmap on every read, shared by
                // all callers and kept for the process; the host's generated resources class reads
                // images through a ResourceManager, which builds a new Bitmap with the real
                // picture on each read.
                if (!blankImages.TryGetValue(name, out Bitmap image))
                {
                    image = new Bitmap(size, size, PixelFormat.Format32bppArgb);
                    blankImages[name] = image;
                }
                return image;
            }
        }

        #region Ribbon

        public static Bitmap media_stop_red3 => Blank();
        public static Bitmap gear_stop => Blank();
        public static Bitmap stopandGo => Blank();
        public static Bitmap media_stop_red => Blank();
        public static Bitmap Lid => Blank();
        public static Bitmap TouchScreen => Blank();
        public static Bitmap gear_view => Blank();
        public static Bitmap form_green2 => Blank();
        public static Bitmap Objects => Blank();

        #endregion

        #region Instrument: status bar, documents and panes

        public static Bitmap nav_plain_green => Blank();
        public static Bitmap nav_plain_red => Blank();
        public static Bitmap warning1 => Blank();
        public static Bitmap designview1 => Blank();
        public static Bitmap runningview => Blank();
        public static Bitmap General16 => Blank();
        public static Bitmap General24 => Blank(24);
        public static Bitmap AutoSampler16 => Blank();
        public static Bitmap auto_24 => Blank(24);
        public static Bitmap RunningMethodSmallImage => Blank();
        public static Bitmap RunningMethodLargeImage => Blank(32);

        #endregion

        #region Calibration documents and tabs

        public static Bitmap toolbox16 => Blank();
        public static Bitmap toolbox => Blank(24);
        public static Bitmap environmental_small => Blank();
        public static Bitmap environmental_large => Blank(32);
        public static Bitmap NavigationActive => Blank();
        public static Bitmap document_plain_new => Blank();
        public static Bitmap funnel_edit => Blank();
        public static Bitmap navigate_right2 => Blank();
        public static Bitmap navigate_left2 => Blank();
        public static Bitmap subtitleactive => Blank();
        public static Bitmap subtitleinactive => Blank();
        public static Bitmap nav_plain_blue => Blank();
        public static Bitmap nav_plain_blue_inactive => Blank();
        public static Bitmap check => Blank();

        #endregion

        #region Procedure template

        public static Bitmap branch_element_new => Blank();
        public static Bitmap folder_out1 => Blank();

        #endregion

        #region Options and control panels

        public static Bitmap AutoSamplerImage => Blank();
        public static Bitmap CoolerImage => Blank();
        public static Bitmap GlobalSettingsImage => Blank();
        public static Bitmap Computer => Blank();
        public static Bitmap Lid16 => Blank();
        public static Bitmap Reset => Blank();
        public static Bitmap Park => Blank();
        public static Bitmap s2 => Blank();
        public static Bitmap r2 => Blank();
        public static Bitmap form_green => Blank();
        public static Bitmap shutter => Blank();

        #endregion
    }
}
