/*
 * Builds a fixed-size About dialog entirely in code: one centred label shows the parent form's
 * caption, and one OK button closes the dialog. The button is also the AcceptButton, so Enter
 * closes the dialog as well. Nothing is read back from the dialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VLAN_SET.Frm
{
    /// <summary>
    /// 关于
    /// </summary>
    public class About_Frm : Form
    {
        private Label lb_title;
        private Button btn_ok;

        public About_Frm(Form1 form_parent)
        {
            this.Text = "关于";
            this.ClientSize = new Size(360, 130);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            lb_title = new Label();
            // The caption is copied once, at construction, so a later change to the parent's title
            // does not show here.
            lb_title.Text = form_parent.Text;//程序名称及版本号
            lb_title.TextAlign = ContentAlignment.MiddleCenter;
            lb_title.Location = new Point(10, 20);
            lb_title.Size = new Size(340, 40);
            this.Controls.Add(lb_title);

            btn_ok = new Button();
            btn_ok.Text = "确定";
            btn_ok.Location = new Point(140, 80);
            btn_ok.Click += (s, e) => this.Close();
            this.Controls.Add(btn_ok);
            this.AcceptButton = btn_ok;
        }
    }
}
