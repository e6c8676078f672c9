using System.Collections.Generic;
using System.Drawing;

namespace IxreVio
{
    /// <summary>
    /// One clickable property row of the detail (XIMU) window: where it is drawn, which point
    /// attribute it edits (e.g. ".PVHHTP") with its short caption (e.g. "HH"), and whether the
    /// last click selected it.
    /// </summary>
    public class HotRect
    {
        public Rectangle m_rect;
        public string m_sproperty = "";
        public string m_spropertyname = "";
        public bool m_bselected = false;
    }

    /// <summary>
    /// The hot rows of one detail window, in drawing order.
    /// </summary>
    public class HotRectS : List<HotRect>
    {
    }
}
