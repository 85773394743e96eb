/*
 * Panel that draws a one-pixel rectangle in BorderColor, black by default, on top of its normal
 * painting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VLAN_SET.control
{
    /// <summary>
    /// 带边框颜色的 Panel
    /// </summary>
    public class MyPanel : Panel
    {
        public Color BorderColor { get; set; } = Color.Black;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(BorderColor))
            {
                // Width - 1 and Height - 1 keep the right and bottom edges inside the panel,
                // because DrawRectangle covers width + 1 pixels.
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
