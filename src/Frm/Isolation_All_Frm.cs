using System;
using System.Drawing;
using System.Windows.Forms;

namespace VLAN_SET.Frm
{
    /// <summary>
    /// 隔离配置: 每个通道一个按钮,打开该通道的 Isolation_Frm,同一时间只开一个
    /// </summary>
    public class Isolation_All_Frm : Form
    {
        private Form1 form_parent_;//父窗体
        private Isolation_Frm isolation_Frm = null;

        public Isolation_All_Frm(Form1 form_parent)
        {
            form_parent_ = form_parent;
            this.Text = "隔离配置";
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            int qty = UtilParam.T1_QTY + UtilParam.NET_QTY;
            for (int i = 0; i < qty; i++)
            {
                Button btn_chl = new Button();
                btn_chl.Name = "btn_chl_" + i;
                btn_chl.Text = "CH" + (i + 1);
                btn_chl.Size = new Size(70, 28);
                btn_chl.Location = new Point(12 + (i % 8) * 78, 12 + (i / 8) * 36);
                btn_chl.Cursor = Cursors.Hand;
                btn_chl.Click += btn_chl_Click;
                this.Controls.Add(btn_chl);
            }
            this.ClientSize = new Size(12 + 8 * 78, 12 + ((qty + 7) / 8) * 36 + 6);
        }

        private void btn_chl_Click(object sender, EventArgs e)
        {
            int chl = Convert.ToInt32(((Button)sender).Name.Replace("btn_chl_", ""));
            if (isolation_Frm != null)
            {
                isolation_Frm.Close();
            }
            isolation_Frm = new Isolation_Frm(chl, form_parent_);
            isolation_Frm.Owner = form_parent_;
            isolation_Frm.Show();
        }
    }
}
