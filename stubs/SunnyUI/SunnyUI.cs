// Stand-in for the SunnyUI control library (Sunny.UI), which the package registry here does not
// serve: only the controls and members Isolation_Frm uses, on plain WinForms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIButton : Button
    {
        public Font TipsFont { get; set; }

        // Drawn flat with the text on one line, so the designer's 12pt text fits its 29-pixel height.
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Enabled ? Color.FromArgb(80, 160, 255) : Color.LightGray);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Color.White,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }

    public class UILabel : Label
    {
    }

    public class UIMillisecondTimer : Timer
    {
        public UIMillisecondTimer(IContainer container) : base(container)
        {
        }
    }
}
