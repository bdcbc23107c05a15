/*
 * Owner-drawn menu item base for the Object Explorer menu. Derived classes supply the text, the
 * optional image and the rule for which nodes the item applies to. OnMeasure sizes the item and
 * OnDraw paints it, and both measure the text through GDI with the system menu font, so the
 * painted text fits the measured width. Each GDI helper takes the Graphics device context and
 * gives it back before returning, so ordinary Graphics drawing can follow it. ToolStripImage
 * builds a 16x16 copy of ItemImage on first use and keeps it.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.Menu
{
    public abstract class ExplorerMenuItemBase
    {
        /// <summary>
        /// Cached result of ToolStripImage; it stays null until ItemImage first returns an image.
        /// </summary>
        private Bitmap m_ToolStripImage;
        /// <summary>
        /// Background mode passed to SetBkMode, so text is drawn without painting its own
        /// background.
        /// </summary>
        private const int c_Transparent = 1;
        /// <summary>
        /// Index passed to GetSysColor for text on an item that is not selected.
        /// </summary>
        private const int c_ColorMenutext = 7;
        /// <summary>
        /// Index passed to GetSysColor for text on a selected item.
        /// </summary>
        private const int c_ColorHighlighttext = 14;

        public abstract string ItemText { get; }
        /// <summary>
        /// Decides whether this item is offered for the given Object Explorer node.
        /// </summary>
        public abstract bool AppliesTo(ObjectExplorer.IObjectExplorerNode oeNode);

        /// <summary>
        /// Filled in by GetTextExtentPoint32: cx is the text width and cy its height, in that
        /// order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        private struct TextSize
        {
            public int cx;
            public int cy;
        }

        [DllImport("Gdi32.dll", EntryPoint = "TextOutA")]
        private static extern int TextOut(int hdc, int nXStart, int nYStart, string lpString, int cbString);
        
        [DllImport("Gdi32.dll", EntryPoint = "SetBkMode")]
        private static extern int SetBkMode(int hdc, int iBkMode);

        [DllImport("Gdi32.dll", EntryPoint = "SetTextColor")]
        private static extern int SetTextColor(int hdc, int crColor);

        [DllImport("User32.dll", EntryPoint = "GetSysColor")]
        private static extern int GetSysColor(int nIndex);

        [DllImport("Gdi32.dll", EntryPoint = "GetTextExtentPoint32A")]
        private static extern int GetTextExtentPoint32(int hdc, string lpString, int cbString, out TextSize lpSize);

        [DllImport("Gdi32.dll", EntryPoint = "SelectObject")]
        private static extern int SelectObject(int hdc, int hgdiobj);

        [DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern int DeleteObject(int hObject);

        /// <summary>
        /// Selects the menu font into the device context before measuring, so the width matches
        /// what DrawMenuText will paint; the font is deselected and deleted and the context released
        /// even if a call throws.
        /// </summary>
        private static Size MeasureMenuText(string text, Graphics graphics)
        {
            var hDC = graphics.GetHdc();
            var hFont = SystemInformation.MenuFont.ToHfont();
            // Starts at zero so the variable is definitely assigned when the finally block runs.
            var hOldFont = 0;
            try
            {
                hOldFont = SelectObject(hDC.ToInt32(), hFont.ToInt32());
                TextSize size;
                GetTextExtentPoint32(hDC.ToInt32(), text, text.Length, out size);
                return new Size(size.cx, size.cy);
            }
            finally
            {
                SelectObject(hDC.ToInt32(), hOldFont);
                DeleteObject(hFont.ToInt32());
                graphics.ReleaseHdc();
            }
        }

        /// <summary>
        /// Draws with the same font and GDI path as MeasureMenuText, so the text lands inside the
        /// measured area. The font and device context are restored and released in finally, as in
        /// MeasureMenuText.
        /// </summary>
        private static void DrawMenuText(string text, PointF location, Graphics graphics, bool highlighted)
        {
            var hDC = graphics.GetHdc();
            var hFont = SystemInformation.MenuFont.ToHfont();
            var hOldFont = 0;
            try
            {
                var color = GetSysColor(highlighted ? c_ColorHighlighttext : c_ColorMenutext);

                hOldFont = SelectObject(hDC.ToInt32(), hFont.ToInt32());
                // A transparent mode lets the background that OnDraw has already filled show
                // through behind the glyphs.
                SetBkMode(hDC.ToInt32(), c_Transparent);
                SetTextColor(hDC.ToInt32(), color);
                // The location is truncated to whole pixels. For example, Y = 3.5 is drawn at 3.
                TextOut(hDC.ToInt32(), (int)location.X, (int)location.Y, text, text.Length);
            }
            finally
            {
                SelectObject(hDC.ToInt32(), hOldFont);
                DeleteObject(hFont.ToInt32());
                graphics.ReleaseHdc();
            }
        }

        public virtual void OnMeasure(object sender, MeasureItemEventArgs e)
        {
            // The height is fixed at one less than the system menu height, whatever the text is.
            e.ItemHeight = SystemInformation.MenuHeight - 1;

            // measure the text with the menu font, as standard menu items do
            using (Image image = new Bitmap(10, 10))
            using (Graphics graphics = Graphics.FromImage(image))
            {
                SizeF size = MeasureMenuText(ItemText, graphics);
                // The width is truncated to an int, and the measured height is discarded.
                e.ItemWidth = (int)size.Width;
            }
        }


        public virtual void OnDraw(object sender, DrawItemEventArgs e)
        {
            Brush backgroundBrush = SystemBrushes.Menu;

            // Highlight menu background if item is selected
            if ((e.State & DrawItemState.Selected) != 0)
            {
                // Use the menu highlight colour if visual styles are available
                if (Application.RenderWithVisualStyles)
                {
                    backgroundBrush = SystemBrushes.MenuHighlight;
                }
                else
                {
                    backgroundBrush = SystemBrushes.Highlight;
                }
            }
            // The whole item rectangle is filled first, so text and image are painted over a clean
            // background.
            e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
            e.DrawFocusRectangle();
            
            // make sure space between icon and text is same as for standard menu items
            SizeF size = MeasureMenuText(ItemText, e.Graphics);
            // Text starts past the check-mark column plus 4 pixels. For example, with Bounds.X 0
            // and MenuCheckSize.Width 16, the text begins at x = 20.
            RectangleF textArea = new RectangleF(e.Bounds.X + SystemInformation.MenuCheckSize.Width + 4, e.Bounds.Y, size.Width, size.Height);

            // centre text within viable area (required when grouping menu items)
            textArea.Y = (textArea.Y + ((e.Bounds.Height - size.Height) / 2));

            DrawMenuText(ItemText, textArea.Location, e.Graphics, (((e.State & DrawItemState.Selected) != 0)));
            
            if (ItemImage != null)
            {
                // The icon top sits a fixed 5 pixels below the item top, whatever the icon height.
                int y = e.Bounds.Location.Y + 5;
                // make sure icon has a one pixel border rather than being up against the left edge (as with standard menu items)
                e.Graphics.DrawImage(ItemImage, e.Bounds.Location.X + 1, y);
            }
        }

        /// <summary>
        /// The default of null means OnDraw draws no icon and ToolStripImage stays null.
        /// </summary>
        public virtual Image ItemImage
        {
            get { return null;}
        }

        public virtual Image ToolStripImage
        {
            get
            {
                // The image is built once and then reused, so later changes to ItemImage don't
                // reach the cached copy.
                if (m_ToolStripImage == null && ItemImage != null )
                {
                    m_ToolStripImage = new Bitmap(16,16);
                    using(Graphics graphics = Graphics.FromImage(m_ToolStripImage))
                    {
                        // Centres the image in the 16x16 canvas. For example, a 12x12 image is
                        // drawn at (2, 2); an image larger than 16 gets a negative offset and is
                        // clipped.
                        int x = (16 - ItemImage.Width) / 2;
                        int y = (16 - ItemImage.Height) / 2;
                        graphics.DrawImage(ItemImage, x,y, ItemImage.Width,ItemImage.Height);
                    }
                }
                return m_ToolStripImage;
            }
        }
        
    }
}
