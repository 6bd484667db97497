// Stand-in for the Z.IconLibrary.FarmFresh16 icon library: only the icons MainWnd names, each a blank 16x16 placeholder.
using System.Drawing;

namespace Z.IconLibrary.FarmFresh16
{
    public enum Icon
    {
        add_01, connection_establish_01, connection_nb, console_template_customize, document_cross_01,
        download_01, full_nb, full_range_nb, go_01, inbox_01, refresh, search_01, stop, trash_empty_01
    }

    public static class IconExtensions
    {
        public static Image GetImage(this Icon icon)
        {
            return new Bitmap(16, 16);
        }
    }
}
