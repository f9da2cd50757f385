/*
 * Supplies the toolbar icon properties. Each property builds a new 32 by 32 bitmap on every
 * access, so all of the icons look the same and are fully transparent.
 */
namespace PRIVABEX.Tools.FormUI.Properties
{
    using System.Drawing;

    /// <summary>
    /// 工具栏图标,空白占位图
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each call returns a new Bitmap, so two reads of the same property give two separate
        /// objects, and each one holds its own GDI resources.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(32, 32);
        }

        internal static Bitmap png_0060 { get { return Blank(); } }
        internal static Bitmap png_0056 { get { return Blank(); } }
        internal static Bitmap favicon { get { return Blank(); } }
        internal static Bitmap png_0066 { get { return Blank(); } }
        internal static Bitmap png_0010 { get { return Blank(); } }
        internal static Bitmap png_0099 { get { return Blank(); } }
        internal static Bitmap png_0023 { get { return Blank(); } }
        internal static Bitmap png_0237 { get { return Blank(); } }
        internal static Bitmap png_0313 { get { return Blank(); } }
        internal static Bitmap close { get { return Blank(); } }
    }
}
