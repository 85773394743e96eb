namespace VLAN_SET
{
    partial class Upg_frm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Upg_frm));
            this.progressBar_upg = new System.Windows.Forms.ProgressBar();
            this.btn_stop = new System.Windows.Forms.Button();
            this.btn_upg = new System.Windows.Forms.Button();
            this.btn_brower = new System.Windows.Forms.Button();
            this.txt_file = new System.Windows.Forms.TextBox();
            this.lb_upg_statu = new System.Windows.Forms.Label();
            this.lb_sel_file = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gb_uart_set = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cm_stopbit_set = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cm_databit_set = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cm_p_set = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cm_serialport = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_page_size = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_baudupg = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cb_fix_baud = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txt_hank_dtime = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txt_focus = new System.Windows.Forms.TextBox();
            this.gb_uart_set.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar_upg
            // 
            this.progressBar_upg.Location = new System.Drawing.Point(13, 176);
            this.progressBar_upg.Name = "progressBar_upg";
            this.progressBar_upg.Size = new System.Drawing.Size(427, 23);
            this.progressBar_upg.TabIndex = 12;
            // 
            // btn_stop
            // 
            this.btn_stop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_stop.Enabled = false;
            this.btn_stop.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_stop.Location = new System.Drawing.Point(276, 137);
            this.btn_stop.Name = "btn_stop";
            this.btn_stop.Size = new System.Drawing.Size(96, 27);
            this.btn_stop.TabIndex = 10;
            this.btn_stop.Text = "停止";
            this.btn_stop.UseVisualStyleBackColor = true;
            this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
            // 
            // btn_upg
            // 
            this.btn_upg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_upg.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_upg.Location = new System.Drawing.Point(127, 137);
            this.btn_upg.Name = "btn_upg";
            this.btn_upg.Size = new System.Drawing.Size(96, 27);
            this.btn_upg.TabIndex = 11;
            this.btn_upg.Text = "升级";
            this.btn_upg.UseVisualStyleBackColor = true;
            this.btn_upg.Click += new System.EventHandler(this.btn_upg_Click);
            // 
            // btn_brower
            // 
            this.btn_brower.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_brower.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_brower.Location = new System.Drawing.Point(378, 25);
            this.btn_brower.Name = "btn_brower";
            this.btn_brower.Size = new System.Drawing.Size(65, 66);
            this.btn_brower.TabIndex = 8;
            this.btn_brower.Text = "浏览";
            this.btn_brower.UseVisualStyleBackColor = true;
            this.btn_brower.Click += new System.EventHandler(this.btn_brower_Click);
            // 
            // txt_file
            // 
            this.txt_file.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_file.Location = new System.Drawing.Point(85, 7);
            this.txt_file.Multiline = true;
            this.txt_file.Name = "txt_file";
            this.txt_file.ReadOnly = true;
            this.txt_file.Size = new System.Drawing.Size(287, 122);
            this.txt_file.TabIndex = 7;
            // 
            // lb_upg_statu
            // 
            this.lb_upg_statu.AutoSize = true;
            this.lb_upg_statu.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_upg_statu.Location = new System.Drawing.Point(15, 211);
            this.lb_upg_statu.Name = "lb_upg_statu";
            this.lb_upg_statu.Size = new System.Drawing.Size(0, 20);
            this.lb_upg_statu.TabIndex = 5;
            // 
            // lb_sel_file
            // 
            this.lb_sel_file.AutoSize = true;
            this.lb_sel_file.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_sel_file.Location = new System.Drawing.Point(5, 14);
            this.lb_sel_file.Name = "lb_sel_file";
            this.lb_sel_file.Size = new System.Drawing.Size(79, 20);
            this.lb_sel_file.TabIndex = 6;
            this.lb_sel_file.Text = "选择文件：";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(142)))), ((int)(((byte)(185)))));
            this.panel1.Location = new System.Drawing.Point(-2, -8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(524, 10);
            this.panel1.TabIndex = 29;
            // 
            // gb_uart_set
            // 
            this.gb_uart_set.Controls.Add(this.label5);
            this.gb_uart_set.Controls.Add(this.cm_stopbit_set);
            this.gb_uart_set.Controls.Add(this.label4);
            this.gb_uart_set.Controls.Add(this.cm_databit_set);
            this.gb_uart_set.Controls.Add(this.label3);
            this.gb_uart_set.Controls.Add(this.cm_p_set);
            this.gb_uart_set.Controls.Add(this.label2);
            this.gb_uart_set.Controls.Add(this.cm_serialport);
            this.gb_uart_set.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gb_uart_set.Location = new System.Drawing.Point(572, 30);
            this.gb_uart_set.Name = "gb_uart_set";
            this.gb_uart_set.Size = new System.Drawing.Size(449, 106);
            this.gb_uart_set.TabIndex = 33;
            this.gb_uart_set.TabStop = false;
            this.gb_uart_set.Text = "串口参数";
            this.gb_uart_set.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(310, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 20);
            this.label5.TabIndex = 6;
            this.label5.Text = "停止位：";
            // 
            // cm_stopbit_set
            // 
            this.cm_stopbit_set.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cm_stopbit_set.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cm_stopbit_set.FormattingEnabled = true;
            this.cm_stopbit_set.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.cm_stopbit_set.Location = new System.Drawing.Point(314, 45);
            this.cm_stopbit_set.Name = "cm_stopbit_set";
            this.cm_stopbit_set.Size = new System.Drawing.Size(75, 25);
            this.cm_stopbit_set.TabIndex = 32;
            this.cm_stopbit_set.Text = "1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(224, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 20);
            this.label4.TabIndex = 6;
            this.label4.Text = "数据位：";
            // 
            // cm_databit_set
            // 
            this.cm_databit_set.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cm_databit_set.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cm_databit_set.FormattingEnabled = true;
            this.cm_databit_set.Items.AddRange(new object[] {
            "7",
            "8"});
            this.cm_databit_set.Location = new System.Drawing.Point(228, 45);
            this.cm_databit_set.Name = "cm_databit_set";
            this.cm_databit_set.Size = new System.Drawing.Size(75, 25);
            this.cm_databit_set.TabIndex = 32;
            this.cm_databit_set.Text = "8";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(138, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 20);
            this.label3.TabIndex = 6;
            this.label3.Text = "校验位：";
            // 
            // cm_p_set
            // 
            this.cm_p_set.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cm_p_set.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cm_p_set.FormattingEnabled = true;
            this.cm_p_set.Items.AddRange(new object[] {
            "NONE",
            "ODD",
            "EVEN"});
            this.cm_p_set.Location = new System.Drawing.Point(142, 45);
            this.cm_p_set.Name = "cm_p_set";
            this.cm_p_set.Size = new System.Drawing.Size(75, 25);
            this.cm_p_set.TabIndex = 32;
            this.cm_p_set.Text = "NONE";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(53, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 20);
            this.label2.TabIndex = 6;
            this.label2.Text = "串口号：";
            // 
            // cm_serialport
            // 
            this.cm_serialport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cm_serialport.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cm_serialport.FormattingEnabled = true;
            this.cm_serialport.Location = new System.Drawing.Point(57, 45);
            this.cm_serialport.Name = "cm_serialport";
            this.cm_serialport.Size = new System.Drawing.Size(75, 25);
            this.cm_serialport.TabIndex = 32;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(580, 292);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 20);
            this.label6.TabIndex = 34;
            this.label6.Text = "每包大小：";
            this.label6.Visible = false;
            // 
            // txt_page_size
            // 
            this.txt_page_size.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_page_size.Location = new System.Drawing.Point(660, 291);
            this.txt_page_size.Name = "txt_page_size";
            this.txt_page_size.Size = new System.Drawing.Size(60, 26);
            this.txt_page_size.TabIndex = 35;
            this.txt_page_size.Text = "128";
            this.txt_page_size.Visible = false;
            this.txt_page_size.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_page_size_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(727, 298);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 12);
            this.label7.TabIndex = 36;
            this.label7.Text = "默认128";
            this.label7.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(780, 292);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 20);
            this.label8.TabIndex = 34;
            this.label8.Text = "升级波特率：";
            this.label8.Visible = false;
            // 
            // txt_baudupg
            // 
            this.txt_baudupg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.txt_baudupg.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_baudupg.Location = new System.Drawing.Point(860, 291);
            this.txt_baudupg.Name = "txt_baudupg";
            this.txt_baudupg.Size = new System.Drawing.Size(87, 26);
            this.txt_baudupg.TabIndex = 35;
            this.txt_baudupg.Text = "115200";
            this.txt_baudupg.Visible = false;
            this.txt_baudupg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_baudupg_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(956, 298);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 36;
            this.label9.Text = "默认115200";
            this.label9.Visible = false;
            // 
            // cb_fix_baud
            // 
            this.cb_fix_baud.AutoSize = true;
            this.cb_fix_baud.Checked = true;
            this.cb_fix_baud.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_fix_baud.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cb_fix_baud.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_fix_baud.Location = new System.Drawing.Point(581, 323);
            this.cb_fix_baud.Name = "cb_fix_baud";
            this.cb_fix_baud.Size = new System.Drawing.Size(98, 24);
            this.cb_fix_baud.TabIndex = 37;
            this.cb_fix_baud.Text = "固定波特率";
            this.cb_fix_baud.UseVisualStyleBackColor = true;
            this.cb_fix_baud.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(794, 325);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 20);
            this.label10.TabIndex = 34;
            this.label10.Text = "握手延时：";
            this.label10.Visible = false;
            // 
            // txt_hank_dtime
            // 
            this.txt_hank_dtime.Cursor = System.Windows.Forms.Cursors.Hand;
            this.txt_hank_dtime.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_hank_dtime.Location = new System.Drawing.Point(860, 324);
            this.txt_hank_dtime.Name = "txt_hank_dtime";
            this.txt_hank_dtime.Size = new System.Drawing.Size(87, 26);
            this.txt_hank_dtime.TabIndex = 35;
            this.txt_hank_dtime.Text = "200";
            this.txt_hank_dtime.Visible = false;
            this.txt_hank_dtime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_hank_dtime_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(955, 331);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 34;
            this.label11.Text = "ms 默认200";
            this.label11.Visible = false;
            // 
            // txt_focus
            // 
            this.txt_focus.Location = new System.Drawing.Point(385, 223);
            this.txt_focus.Name = "txt_focus";
            this.txt_focus.Size = new System.Drawing.Size(25, 21);
            this.txt_focus.TabIndex = 38;
            this.txt_focus.Visible = false;
            // 
            // Upg_frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(454, 241);
            this.Controls.Add(this.txt_focus);
            this.Controls.Add(this.cb_fix_baud);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txt_hank_dtime);
            this.Controls.Add(this.txt_baudupg);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txt_page_size);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.gb_uart_set);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar_upg);
            this.Controls.Add(this.btn_stop);
            this.Controls.Add(this.btn_upg);
            this.Controls.Add(this.btn_brower);
            this.Controls.Add(this.txt_file);
            this.Controls.Add(this.lb_upg_statu);
            this.Controls.Add(this.lb_sel_file);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Upg_frm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "固件升级";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Upg_frm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Upg_frm_FormClosed);
            this.gb_uart_set.ResumeLayout(false);
            this.gb_uart_set.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ProgressBar progressBar_upg;
        private System.Windows.Forms.Button btn_stop;
        private System.Windows.Forms.Button btn_upg;
        private System.Windows.Forms.Button btn_brower;
        private System.Windows.Forms.TextBox txt_file;
        private System.Windows.Forms.Label lb_upg_statu;
        private System.Windows.Forms.Label lb_sel_file;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox gb_uart_set;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cm_stopbit_set;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cm_databit_set;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cm_p_set;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cm_serialport;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txt_page_size;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_baudupg;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox cb_fix_baud;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txt_hank_dtime;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txt_focus;
    }
}
