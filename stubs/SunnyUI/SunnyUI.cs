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
