namespace AnemometerApplication.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's images, read from Resources.resx. The art is missing: the files under
    /// src/Resources are blank placeholders.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("AnemometerApplication.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Icon _8907 => (Icon)ResourceManager.GetObject("_8907", Culture);
        internal static Bitmap start => (Bitmap)ResourceManager.GetObject("start", Culture);
        internal static Bitmap start_gray => (Bitmap)ResourceManager.GetObject("start_gray", Culture);
        internal static Bitmap stop => (Bitmap)ResourceManager.GetObject("stop", Culture);
        internal static Bitmap stop_gray => (Bitmap)ResourceManager.GetObject("stop_gray", Culture);
        internal static Bitmap import => (Bitmap)ResourceManager.GetObject("import", Culture);
        internal static Bitmap import_gray => (Bitmap)ResourceManager.GetObject("import_gray", Culture);
        internal static Bitmap export => (Bitmap)ResourceManager.GetObject("export", Culture);
        internal static Bitmap export_gray => (Bitmap)ResourceManager.GetObject("export_gray", Culture);
        internal static Bitmap config => (Bitmap)ResourceManager.GetObject("config", Culture);
        internal static Bitmap config_gary => (Bitmap)ResourceManager.GetObject("config_gary", Culture);
        internal static Bitmap open => (Bitmap)ResourceManager.GetObject("open", Culture);
        internal static Bitmap open_gray => (Bitmap)ResourceManager.GetObject("open_gray", Culture);
        internal static Bitmap save => (Bitmap)ResourceManager.GetObject("save", Culture);
        internal static Bitmap save_gray => (Bitmap)ResourceManager.GetObject("save_gray", Culture);
        internal static Bitmap quit => (Bitmap)ResourceManager.GetObject("quit", Culture);
        internal static Bitmap clear => (Bitmap)ResourceManager.GetObject("clear", Culture);
        internal static Bitmap close => (Bitmap)ResourceManager.GetObject("close", Culture);
        internal static Bitmap Cover => (Bitmap)ResourceManager.GetObject("Cover", Culture);
        internal static Bitmap monitor => (Bitmap)ResourceManager.GetObject("monitor", Culture);
        internal static Bitmap download => (Bitmap)ResourceManager.GetObject("download", Culture);
        internal static Bitmap Erase => (Bitmap)ResourceManager.GetObject("Erase", Culture);
        internal static Bitmap choose => (Bitmap)ResourceManager.GetObject("choose", Culture);
    }
}
