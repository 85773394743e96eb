/*
 * Lays out one channel button for each of the T1_QTY + NET_QTY ports, eight to a row, and sizes
 * the window to fit them. Each button's Name carries the zero-based index and its Text the
 * one-based label, and every Click goes straight to the parent's handler.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VLAN_SET.Frm
{
    /// <summary>
    /// 隔离配置: 每个通道一个按钮,由主窗口的 Button_iso_temp_Click 打开该通道的 Isolation_Frm,同一时间只开一个
    /// </summary>
    public class Isolation_All_Frm : Form
    {
        public Isolation_All_Frm(Form1 form_parent)
        {
            this.Text = "隔离配置";
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            int qty = UtilParam.T1_QTY + UtilParam.NET_QTY;
            for (int i = 0; i < qty; i++)
            {
                Button btn_chl = new Button();
                btn_chl.Name = "btn_iso_" + i;
                btn_chl.Text = "CH" + (i + 1);
                btn_chl.Size = new Size(70, 28);
                // Index i goes to column i % 8 and row i / 8; e.g. i = 10 lands in column 2, row
                // 1, at point (168, 48).
                btn_chl.Location = new Point(12 + (i % 8) * 78, 12 + (i / 8) * 36);
                btn_chl.Cursor = Cursors.Hand;
                btn_chl.Click += form_parent.Button_iso_temp_Click;
                this.Controls.Add(btn_chl);
            }
            // Row count is qty / 8 rounded up: for 24 channels (24+7)/8 = 3 rows, giving a client
            // size of 636 by 12 + 3*36 + 6 = 126.
            this.ClientSize = new Size(12 + 8 * 78, 12 + ((qty + 7) / 8) * 36 + 6);
        }
    }
}
