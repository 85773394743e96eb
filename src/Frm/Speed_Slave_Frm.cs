/*
 * Dialog that edits one port's speed and master/slave mode. Both combo boxes are preloaded from
 * the parent's Info_Set_arr entry. On save, the choice goes to the device on a worker thread
 * through the parent's byte overload of set_speed_slave. Only when that call returns 1 does the UI
 * thread call the string overload for the display, store the codes into Info_Set_arr and close the
 * dialog. UtilParam.is_working is a busy flag shared with the parent: it is set here before the
 * thread starts and cleared here on success.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace VLAN_SET.Frm
{
    /// <summary>
    /// 端口速率/主从配置: 速率 百兆=1 千兆=2, 主从 Slave=0 Master=1 Auto=2
    /// </summary>
    public class Speed_Slave_Frm : Form
    {
        private Form1 form_parent_;//父窗体
        private int port_index_;//配置端口,从0开始
        private ComboBox cm_speed;
        private ComboBox cm_slave;
        private Button btn_save;

        public Speed_Slave_Frm(int port_index, Form1 form_parent)
        {
            form_parent_ = form_parent;
            port_index_ = port_index;
            this.Text = "CH" + (port_index + 1) + " 速率/主从配置";
            this.ClientSize = new Size(260, 130);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            cm_speed = add_row("速率：", 18, new object[] { "百兆", "千兆" });
            cm_slave = add_row("主从：", 53, new object[] { "Slave", "Master", "Auto" });

            btn_save = new Button();
            btn_save.Text = "保存";
            btn_save.Location = new Point(90, 92);
            btn_save.Click += btn_save_Click;
            this.Controls.Add(btn_save);

            entity.Info_Set info = form_parent.Info_Set_arr[port_index];
            // Speed code 2 selects 千兆 (index 1); any other stored code, including 0, shows 百兆
            // (index 0).
            cm_speed.SelectedIndex = info.speed == 2 ? 1 : 0;
            // Modes 0 to 2 map directly to Slave, Master and Auto; a stored value above 2 shows
            // Slave.
            cm_slave.SelectedIndex = info.ms_status <= 2 ? info.ms_status : 0;
        }

        /// <summary>
        /// Adds a label and a drop-down-only combo box at the given top offset and returns the
        /// combo. The label sits 4 px lower so its text lines up with the combo's text.
        /// </summary>
        private ComboBox add_row(string text, int top, object[] items)
        {
            Label lb_row = new Label();
            lb_row.Text = text;
            lb_row.Location = new Point(20, top + 4);
            lb_row.Size = new Size(60, 20);
            this.Controls.Add(lb_row);
            ComboBox cm_row = new ComboBox();
            cm_row.DropDownStyle = ComboBoxStyle.DropDownList;
            cm_row.Items.AddRange(items);
            cm_row.Location = new Point(90, top);
            this.Controls.Add(cm_row);
            return cm_row;
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // Both checks run on the UI thread before anything is sent. With no connection, or
            // with another request in progress, the method only writes a status and leaves the
            // flag as it was.
            if (UtilParam.CONSTATUS == 0)
            {
                form_parent_.write_lb_status_delegate("连接未打开.", Color.Red);
                return;
            }
            if (UtilParam.is_working == 1)
            {
                form_parent_.write_lb_status_delegate("工作中,请稍后再试.", Color.Gray);
                return;
            }
            UtilParam.is_working = 1;
            // Index to device code: speed index 0 or 1 is sent as 1 or 2, and the mode index is
            // sent unchanged, so Master is 1.
            byte speed = (byte)(cm_speed.SelectedIndex + 1);
            byte slave = (byte)cm_slave.SelectedIndex;
            // The display texts are read here on the UI thread because the worker thread must not
            // read the combo boxes.
            string speed_str = cm_speed.Text;
            string slave_str = cm_slave.Text;
            Thread thread = new Thread(new ThreadStart(delegate
            {
                //失败时 set_speed_slave 已写状态并清除 is_working
                if (form_parent_.set_speed_slave((byte)port_index_, speed, slave) == 1)
                {
                    // Invoke blocks the worker until the display update, the array write and Close
                    // have finished. The status and busy flag below therefore change only after
                    // the parent holds the new values.
                    form_parent_.Invoke(new EventHandler(delegate
                    {
                        form_parent_.set_speed_slave((byte)port_index_, speed_str, slave_str);
                        form_parent_.Info_Set_arr[port_index_].speed = speed;
                        form_parent_.Info_Set_arr[port_index_].ms_status = slave;
                        this.Close();
                    }));
                    form_parent_.write_lb_status_delegate("设置完成.", Color.Blue);
                    UtilParam.is_working = 0;
                }
            }));
            thread.Start();
        }
    }
}
