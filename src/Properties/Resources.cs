/*
 * Serves every image as a static read-only property whose getter calls one helper, so all
 * properties yield the same kind of image and none is read from a file or resource stream. Callers
 * get a new object on each read.
 */
namespace IxreVio.Properties
{
    using System.Drawing;

    /// <summary>
    /// The program's images. The image files are not part of the sources, so each one is a
    /// blank placeholder.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each call makes a new 16 by 16 bitmap in the default 32-bit ARGB format with every pixel
        /// zero, which draws as fully transparent.
        /// </summary>
        private static Bitmap Blank()
        {
            // The caller owns the returned bitmap; since it is IDisposable, each read that is
            // never disposed holds a GDI+ image until finalization.
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Add_Enter, Add_Focus and Add_Normal return equal content, so a control swapping among
        /// them shows no visible change.
        /// </summary>
        internal static Bitmap Add_Enter { get { return Blank(); } }
        internal static Bitmap Add_Focus { get { return Blank(); } }
        internal static Bitmap Add_Normal { get { return Blank(); } }
        internal static Bitmap By_Enter { get { return Blank(); } }
        internal static Bitmap By_Focus { get { return Blank(); } }
        internal static Bitmap By_Normal { get { return Blank(); } }
        /// <summary>
        /// The Climbing_BK_ names differ only in their number suffix; all five return the same
        /// blank bitmap, whatever size a caller expects.
        /// </summary>
        internal static Bitmap Climbing_BK_100 { get { return Blank(); } }
        internal static Bitmap Climbing_BK_50 { get { return Blank(); } }
        internal static Bitmap Climbing_BK_60 { get { return Blank(); } }
        internal static Bitmap Climbing_BK_80 { get { return Blank(); } }
        internal static Bitmap Climbing_BK_90 { get { return Blank(); } }
        /// <summary>
        /// FrmGDELeft and FrmGDERight are identical too; a caller that scales them to fill an area
        /// gets a transparent area.
        /// </summary>
        internal static Bitmap FrmGDELeft { get { return Blank(); } }
        internal static Bitmap FrmGDERight { get { return Blank(); } }
        /// <summary>
        /// Each read of a Trend_Page_Buton property makes a new object, so comparing two reads by
        /// reference is false even for the same name.
        /// </summary>
        internal static Bitmap Trend_Page_Buton2 { get { return Blank(); } }
        internal static Bitmap Trend_Page_Buton3 { get { return Blank(); } }
        internal static Bitmap Trend_Page_Buton4 { get { return Blank(); } }
        internal static Bitmap Trend_Page_Buton5 { get { return Blank(); } }
        internal static Bitmap Trend_Page_Buton6 { get { return Blank(); } }
        internal static Bitmap Trend_Page_Buton7 { get { return Blank(); } }
        internal static Bitmap Trend_Page_Buton8 { get { return Blank(); } }
        /// <summary>
        /// The help images are 16 by 16 like the rest, so a layout sized from their Width or Height
        /// gets 16 pixels.
        /// </summary>
        internal static Bitmap Trend_Page_Help { get { return Blank(); } }
        internal static Bitmap Trend_page_Buton1 { get { return Blank(); } }
        internal static Bitmap Trends_Page_Buttom { get { return Blank(); } }
        internal static Bitmap Trends_Page_Help_Low_Title { get { return Blank(); } }
        internal static Bitmap Trends_Page_Help_Title { get { return Blank(); } }
        /// <summary>
        /// Names that begin with a digit carry a leading underscore because a C# identifier cannot
        /// start with a digit.
        /// </summary>
        internal static Bitmap _10m_Enter { get { return Blank(); } }
        internal static Bitmap _10m_Focus { get { return Blank(); } }
        internal static Bitmap _10m_Normal { get { return Blank(); } }
        internal static Bitmap _12h_Enter { get { return Blank(); } }
        internal static Bitmap _12h_Focus { get { return Blank(); } }
        internal static Bitmap _12h_Normal { get { return Blank(); } }
        internal static Bitmap _1d_Enter { get { return Blank(); } }
        internal static Bitmap _1d_Focus { get { return Blank(); } }
        internal static Bitmap _1d_Normal { get { return Blank(); } }
        internal static Bitmap _1h_Enter { get { return Blank(); } }
        internal static Bitmap _1h_Focus { get { return Blank(); } }
        internal static Bitmap _1h_Normal { get { return Blank(); } }
        internal static Bitmap _1m_Enter { get { return Blank(); } }
        internal static Bitmap _1m_Focus { get { return Blank(); } }
        /// <summary>
        /// _1m_Focus1 is a separate property from _1m_Focus but returns the same blank content.
        /// </summary>
        internal static Bitmap _1m_Focus1 { get { return Blank(); } }
        internal static Bitmap _1m_Normal { get { return Blank(); } }
        internal static Bitmap _1w_Enter { get { return Blank(); } }
        internal static Bitmap _1w_Normal { get { return Blank(); } }
        internal static Bitmap _2d_Enter { get { return Blank(); } }
        internal static Bitmap _2d_Focus { get { return Blank(); } }
        internal static Bitmap _2d_Normal { get { return Blank(); } }
        internal static Bitmap _30m_Enter { get { return Blank(); } }
        internal static Bitmap _30m_Focus { get { return Blank(); } }
        internal static Bitmap _30m_Normal { get { return Blank(); } }
        internal static Bitmap _4h_Enter { get { return Blank(); } }
        internal static Bitmap _4h_Focus { get { return Blank(); } }
        internal static Bitmap _4h_Normal { get { return Blank(); } }
        internal static Bitmap _5m_Enter { get { return Blank(); } }
        internal static Bitmap _5m_Focus { get { return Blank(); } }
        internal static Bitmap _5m_Normal { get { return Blank(); } }
        /// <summary>
        /// The l, ll, r, rr and rrr groups follow the same three-suffix pattern and return the same
        /// blank content.
        /// </summary>
        internal static Bitmap l_Enter { get { return Blank(); } }
        internal static Bitmap l_Focus { get { return Blank(); } }
        internal static Bitmap l_Normal { get { return Blank(); } }
        internal static Bitmap ll_Enter { get { return Blank(); } }
        internal static Bitmap ll_Focus { get { return Blank(); } }
        internal static Bitmap ll_Normal { get { return Blank(); } }
        /// <summary>
        /// overview and pfbkg are plain properties like the others; drawing either as a background
        /// leaves what is behind it visible.
        /// </summary>
        internal static Bitmap overview { get { return Blank(); } }
        internal static Bitmap pfbkg { get { return Blank(); } }
        internal static Bitmap r_Enter { get { return Blank(); } }
        internal static Bitmap r_Focus { get { return Blank(); } }
        internal static Bitmap r_Normal { get { return Blank(); } }
        internal static Bitmap rr_Enter { get { return Blank(); } }
        internal static Bitmap rr_Focus { get { return Blank(); } }
        internal static Bitmap rr_Normal { get { return Blank(); } }
        internal static Bitmap rrr_Enter { get { return Blank(); } }
        internal static Bitmap rrr_Focus { get { return Blank(); } }
        internal static Bitmap rrr_Normal { get { return Blank(); } }
        /// <summary>
        /// C# allows these Chinese identifiers, so they are read like any other property.
        /// </summary>
        internal static Bitmap 山 { get { return Blank(); } }
        internal static Bitmap 按钮 { get { return Blank(); } }
        internal static Bitmap 按钮1 { get { return Blank(); } }
    }
}
