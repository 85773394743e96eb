namespace VLAN_SET
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.设备ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.调试ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_debug_show = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.使用手册ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_about = new System.Windows.Forms.ToolStripMenuItem();
            this.my_all = new VLAN_SET.control.MyPanel();
            this.txt_slaveId = new System.Windows.Forms.TextBox();
            this.btn_upg = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.p_content = new System.Windows.Forms.Panel();
            this.p_chart = new System.Windows.Forms.Panel();
            this.myPanel2 = new VLAN_SET.control.MyPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.myPanel1 = new VLAN_SET.control.MyPanel();
            this.lb_change_title = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.p_menu = new System.Windows.Forms.Panel();
            this.btn_vlan_set = new System.Windows.Forms.Button();
            this.btn_open_Isolation_set = new System.Windows.Forms.Button();
            this.txt_hide = new System.Windows.Forms.TextBox();
            this.cb_isall_use_g1 = new System.Windows.Forms.CheckBox();
            this.btn_test = new System.Windows.Forms.Button();
            this.lb_slaveId = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lb_model = new System.Windows.Forms.Label();
            this.lb_version = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_status = new System.Windows.Forms.Label();
            this.pictureBox_reflash = new System.Windows.Forms.PictureBox();
            this.lb_com = new System.Windows.Forms.Label();
            this.cm_serialport = new System.Windows.Forms.ComboBox();
            this.btn_con = new System.Windows.Forms.Button();
            this.btn_get_info = new System.Windows.Forms.Button();
            this.btn_default = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.my_all.SuspendLayout();
            this.panel1.SuspendLayout();
            this.p_content.SuspendLayout();
            this.p_chart.SuspendLayout();
            this.myPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.myPanel1.SuspendLayout();
            this.p_menu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_reflash)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(227)))), ((int)(((byte)(250)))));
            this.menuStrip1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.设备ToolStripMenuItem,
            this.调试ToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1094, 29);
            this.menuStrip1.TabIndex = 150;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 设备ToolStripMenuItem
            // 
            this.设备ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.设备ToolStripMenuItem.Name = "设备ToolStripMenuItem";
            this.设备ToolStripMenuItem.Size = new System.Drawing.Size(54, 25);
            this.设备ToolStripMenuItem.Text = "设备";
            // 
            // 调试ToolStripMenuItem
            // 
            this.调试ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_debug_show});
            this.调试ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.调试ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
            this.调试ToolStripMenuItem.Name = "调试ToolStripMenuItem";
            this.调试ToolStripMenuItem.Size = new System.Drawing.Size(54, 25);
            this.调试ToolStripMenuItem.Text = "调试";
            this.调试ToolStripMenuItem.Visible = false;
            // 
            // tsm_debug_show
            // 
            this.tsm_debug_show.ForeColor = System.Drawing.Color.Black;
            this.tsm_debug_show.Name = "tsm_debug_show";
            this.tsm_debug_show.Size = new System.Drawing.Size(144, 26);
            this.tsm_debug_show.Text = "显示调试";
            this.tsm_debug_show.Click += new System.EventHandler(this.tsm_debug_show_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.使用手册ToolStripMenuItem,
            this.tsm_about});
            this.帮助ToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(54, 25);
            this.帮助ToolStripMenuItem.Text = "帮助";
            // 
            // 使用手册ToolStripMenuItem
            // 
            this.使用手册ToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.使用手册ToolStripMenuItem.Name = "使用手册ToolStripMenuItem";
            this.使用手册ToolStripMenuItem.Size = new System.Drawing.Size(144, 26);
            this.使用手册ToolStripMenuItem.Text = "使用手册";
            this.使用手册ToolStripMenuItem.Visible = false;
            // 
            // tsm_about
            // 
            this.tsm_about.Name = "tsm_about";
            this.tsm_about.Size = new System.Drawing.Size(144, 26);
            this.tsm_about.Text = "关于";
            this.tsm_about.Click += new System.EventHandler(this.tsm_about_Click);
            // 
            // my_all
            // 
            this.my_all.BorderColor = System.Drawing.SystemColors.ButtonHighlight;
            this.my_all.Controls.Add(this.txt_slaveId);
            this.my_all.Controls.Add(this.btn_upg);
            this.my_all.Controls.Add(this.panel1);
            this.my_all.Controls.Add(this.txt_hide);
            this.my_all.Controls.Add(this.cb_isall_use_g1);
            this.my_all.Controls.Add(this.btn_test);
            this.my_all.Controls.Add(this.lb_slaveId);
            this.my_all.Controls.Add(this.label8);
            this.my_all.Controls.Add(this.lb_model);
            this.my_all.Controls.Add(this.lb_version);
            this.my_all.Controls.Add(this.label49);
            this.my_all.Controls.Add(this.label2);
            this.my_all.Controls.Add(this.lb_status);
            this.my_all.Controls.Add(this.pictureBox_reflash);
            this.my_all.Controls.Add(this.lb_com);
            this.my_all.Controls.Add(this.cm_serialport);
            this.my_all.Controls.Add(this.btn_con);
            this.my_all.Controls.Add(this.btn_get_info);
            this.my_all.Controls.Add(this.btn_default);
            this.my_all.Controls.Add(this.btn_save);
            this.my_all.Location = new System.Drawing.Point(0, 29);
            this.my_all.Name = "my_all";
            this.my_all.Size = new System.Drawing.Size(1089, 503);
            this.my_all.TabIndex = 149;
            this.my_all.Paint += new System.Windows.Forms.PaintEventHandler(this.my_all_Paint);
            // 
            // txt_slaveId
            // 
            this.txt_slaveId.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.txt_slaveId.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_slaveId.Location = new System.Drawing.Point(497, 5);
            this.txt_slaveId.Margin = new System.Windows.Forms.Padding(0);
            this.txt_slaveId.MaxLength = 3;
            this.txt_slaveId.Name = "txt_slaveId";
            this.txt_slaveId.Size = new System.Drawing.Size(100, 26);
            this.txt_slaveId.TabIndex = 154;
            this.txt_slaveId.Text = "...";
            this.txt_slaveId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_slaveId_KeyPress);
            // 
            // btn_upg
            // 
            this.btn_upg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_upg.Location = new System.Drawing.Point(866, 428);
            this.btn_upg.Name = "btn_upg";
            this.btn_upg.Size = new System.Drawing.Size(92, 28);
            this.btn_upg.TabIndex = 150;
            this.btn_upg.Text = "固件升级";
            this.btn_upg.UseVisualStyleBackColor = true;
            this.btn_upg.Click += new System.EventHandler(this.btn_upg_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.p_content);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.p_menu);
            this.panel1.Location = new System.Drawing.Point(7, 37);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1074, 353);
            this.panel1.TabIndex = 149;
            // 
            // p_content
            // 
            this.p_content.AutoScroll = true;
            this.p_content.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.p_content.Controls.Add(this.p_chart);
            this.p_content.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_content.Location = new System.Drawing.Point(119, -3);
            this.p_content.Name = "p_content";
            this.p_content.Size = new System.Drawing.Size(955, 356);
            this.p_content.TabIndex = 149;
            this.p_content.Resize += new System.EventHandler(this.p_content_Resize);
            // 
            // p_chart
            // 
            this.p_chart.AutoScroll = true;
            this.p_chart.Controls.Add(this.myPanel2);
            this.p_chart.Controls.Add(this.myPanel1);
            this.p_chart.Location = new System.Drawing.Point(6, 5);
            this.p_chart.Name = "p_chart";
            this.p_chart.Size = new System.Drawing.Size(946, 337);
            this.p_chart.TabIndex = 146;
            // 
            // myPanel2
            // 
            this.myPanel2.BorderColor = System.Drawing.Color.LightGray;
            this.myPanel2.Controls.Add(this.panel2);
            this.myPanel2.Controls.Add(this.textBox3);
            this.myPanel2.Controls.Add(this.textBox2);
            this.myPanel2.Controls.Add(this.label7);
            this.myPanel2.Controls.Add(this.textBox1);
            this.myPanel2.Controls.Add(this.comboBox1);
            this.myPanel2.Location = new System.Drawing.Point(3, 33);
            this.myPanel2.Name = "myPanel2";
            this.myPanel2.Size = new System.Drawing.Size(917, 31);
            this.myPanel2.TabIndex = 2;
            this.myPanel2.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Location = new System.Drawing.Point(764, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(140, 23);
            this.panel2.TabIndex = 6;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(38, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(49, 17);
            this.label10.TabIndex = 4;
            this.label10.Text = "Master";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Gainsboro;
            this.button1.Font = new System.Drawing.Font("微软雅黑", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(96, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(39, 20);
            this.button1.TabIndex = 5;
            this.button1.Text = "配置";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1, 3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 17);
            this.label9.TabIndex = 3;
            this.label9.Text = "10G";
            // 
            // textBox3
            // 
            this.textBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.textBox3.Location = new System.Drawing.Point(490, 4);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(219, 23);
            this.textBox3.TabIndex = 2;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(349, 4);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(68, 23);
            this.textBox2.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "G1";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(232, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(68, 23);
            this.textBox1.TabIndex = 2;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(84, 4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(95, 25);
            this.comboBox1.TabIndex = 1;
            // 
            // myPanel1
            // 
            this.myPanel1.BorderColor = System.Drawing.Color.LightGray;
            this.myPanel1.Controls.Add(this.lb_change_title);
            this.myPanel1.Controls.Add(this.label6);
            this.myPanel1.Controls.Add(this.label5);
            this.myPanel1.Controls.Add(this.label1);
            this.myPanel1.Controls.Add(this.label4);
            this.myPanel1.Controls.Add(this.label3);
            this.myPanel1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myPanel1.Location = new System.Drawing.Point(3, 7);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(917, 27);
            this.myPanel1.TabIndex = 2;
            // 
            // lb_change_title
            // 
            this.lb_change_title.AutoSize = true;
            this.lb_change_title.Location = new System.Drawing.Point(797, 6);
            this.lb_change_title.Name = "lb_change_title";
            this.lb_change_title.Size = new System.Drawing.Size(62, 17);
            this.lb_change_title.TabIndex = 0;
            this.lb_change_title.Text = "速率/主从";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(487, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 17);
            this.label6.TabIndex = 0;
            this.label6.Text = "vlan tag";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(346, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 17);
            this.label5.TabIndex = 0;
            this.label5.Text = "vlan untag";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "端口";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(245, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "PVID";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(96, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "VLAN模式";
            // 
            // splitter1
            // 
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(113, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 353);
            this.splitter1.TabIndex = 148;
            this.splitter1.TabStop = false;
            // 
            // p_menu
            // 
            this.p_menu.Controls.Add(this.btn_vlan_set);
            this.p_menu.Controls.Add(this.btn_open_Isolation_set);
            this.p_menu.Dock = System.Windows.Forms.DockStyle.Left;
            this.p_menu.Location = new System.Drawing.Point(0, 0);
            this.p_menu.Name = "p_menu";
            this.p_menu.Size = new System.Drawing.Size(113, 353);
            this.p_menu.TabIndex = 147;
            // 
            // btn_vlan_set
            // 
            this.btn_vlan_set.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_vlan_set.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_vlan_set.Location = new System.Drawing.Point(6, 8);
            this.btn_vlan_set.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_vlan_set.Name = "btn_vlan_set";
            this.btn_vlan_set.Size = new System.Drawing.Size(100, 30);
            this.btn_vlan_set.TabIndex = 0;
            this.btn_vlan_set.Text = "VLAN配置";
            this.btn_vlan_set.UseVisualStyleBackColor = false;
            this.btn_vlan_set.Click += new System.EventHandler(this.btn_vlan_set_Click);
            // 
            // btn_open_Isolation_set
            // 
            this.btn_open_Isolation_set.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_open_Isolation_set.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_open_Isolation_set.Location = new System.Drawing.Point(6, 54);
            this.btn_open_Isolation_set.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_open_Isolation_set.Name = "btn_open_Isolation_set";
            this.btn_open_Isolation_set.Size = new System.Drawing.Size(100, 30);
            this.btn_open_Isolation_set.TabIndex = 0;
            this.btn_open_Isolation_set.Text = "隔离配置";
            this.btn_open_Isolation_set.UseVisualStyleBackColor = false;
            this.btn_open_Isolation_set.Click += new System.EventHandler(this.btn_open_Isolation_set_Click);
            // 
            // txt_hide
            // 
            this.txt_hide.Location = new System.Drawing.Point(89, 394);
            this.txt_hide.Name = "txt_hide";
            this.txt_hide.Size = new System.Drawing.Size(37, 23);
            this.txt_hide.TabIndex = 148;
            this.txt_hide.Visible = false;
            // 
            // cb_isall_use_g1
            // 
            this.cb_isall_use_g1.AutoSize = true;
            this.cb_isall_use_g1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cb_isall_use_g1.Location = new System.Drawing.Point(140, 396);
            this.cb_isall_use_g1.Name = "cb_isall_use_g1";
            this.cb_isall_use_g1.Size = new System.Drawing.Size(179, 21);
            this.cb_isall_use_g1.TabIndex = 147;
            this.cb_isall_use_g1.Text = "全部端口采用 CH1 端口设置";
            this.cb_isall_use_g1.UseVisualStyleBackColor = true;
            // 
            // btn_test
            // 
            this.btn_test.Location = new System.Drawing.Point(979, 428);
            this.btn_test.Name = "btn_test";
            this.btn_test.Size = new System.Drawing.Size(92, 28);
            this.btn_test.TabIndex = 145;
            this.btn_test.Text = "调试记录";
            this.btn_test.UseVisualStyleBackColor = true;
            this.btn_test.Visible = false;
            this.btn_test.Click += new System.EventHandler(this.btn_test_Click);
            // 
            // lb_slaveId
            // 
            this.lb_slaveId.AutoSize = true;
            this.lb_slaveId.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_slaveId.Location = new System.Drawing.Point(694, 6);
            this.lb_slaveId.Name = "lb_slaveId";
            this.lb_slaveId.Size = new System.Drawing.Size(50, 20);
            this.lb_slaveId.TabIndex = 143;
            this.lb_slaveId.Text = "label3";
            this.lb_slaveId.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(437, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 19);
            this.label8.TabIndex = 141;
            this.label8.Text = "从站ID：";
            // 
            // lb_model
            // 
            this.lb_model.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lb_model.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_model.Location = new System.Drawing.Point(93, 7);
            this.lb_model.Name = "lb_model";
            this.lb_model.Size = new System.Drawing.Size(141, 24);
            this.lb_model.TabIndex = 143;
            this.lb_model.Text = "label3";
            // 
            // lb_version
            // 
            this.lb_version.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lb_version.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_version.Location = new System.Drawing.Point(288, 7);
            this.lb_version.Name = "lb_version";
            this.lb_version.Size = new System.Drawing.Size(141, 24);
            this.lb_version.TabIndex = 143;
            this.lb_version.Text = "label3";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label49.Location = new System.Drawing.Point(240, 7);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(51, 19);
            this.label49.TabIndex = 141;
            this.label49.Text = "版本：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(19, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 19);
            this.label2.TabIndex = 142;
            this.label2.Text = "设备型号：";
            // 
            // lb_status
            // 
            this.lb_status.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_status.Location = new System.Drawing.Point(23, 456);
            this.lb_status.Name = "lb_status";
            this.lb_status.Size = new System.Drawing.Size(1055, 26);
            this.lb_status.TabIndex = 140;
            this.lb_status.Text = "lb_status";
            this.lb_status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_status.Click += new System.EventHandler(this.lb_status_Click);
            // 
            // pictureBox_reflash
            // 
            this.pictureBox_reflash.BackgroundImage = global::VLAN_SET.Properties.Resources.刷新;
            this.pictureBox_reflash.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox_reflash.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_reflash.Location = new System.Drawing.Point(296, 433);
            this.pictureBox_reflash.Name = "pictureBox_reflash";
            this.pictureBox_reflash.Size = new System.Drawing.Size(18, 17);
            this.pictureBox_reflash.TabIndex = 139;
            this.pictureBox_reflash.TabStop = false;
            this.pictureBox_reflash.Click += new System.EventHandler(this.pictureBox_reflash_Click);
            // 
            // lb_com
            // 
            this.lb_com.AutoSize = true;
            this.lb_com.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_com.Location = new System.Drawing.Point(138, 431);
            this.lb_com.Name = "lb_com";
            this.lb_com.Size = new System.Drawing.Size(47, 17);
            this.lb_com.TabIndex = 138;
            this.lb_com.Text = "串口号:";
            // 
            // cm_serialport
            // 
            this.cm_serialport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cm_serialport.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cm_serialport.FormattingEnabled = true;
            this.cm_serialport.Location = new System.Drawing.Point(193, 428);
            this.cm_serialport.Name = "cm_serialport";
            this.cm_serialport.Size = new System.Drawing.Size(101, 25);
            this.cm_serialport.TabIndex = 137;
            this.cm_serialport.Text = "CMD5";
            this.cm_serialport.Click += new System.EventHandler(this.cm_serialport_Click);
            // 
            // btn_con
            // 
            this.btn_con.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_con.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_con.Location = new System.Drawing.Point(330, 427);
            this.btn_con.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_con.Name = "btn_con";
            this.btn_con.Size = new System.Drawing.Size(92, 28);
            this.btn_con.TabIndex = 0;
            this.btn_con.Text = "连接";
            this.btn_con.UseVisualStyleBackColor = false;
            this.btn_con.Click += new System.EventHandler(this.btn_con_Click);
            // 
            // btn_get_info
            // 
            this.btn_get_info.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_get_info.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_get_info.Location = new System.Drawing.Point(465, 427);
            this.btn_get_info.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_get_info.Name = "btn_get_info";
            this.btn_get_info.Size = new System.Drawing.Size(92, 28);
            this.btn_get_info.TabIndex = 0;
            this.btn_get_info.Text = "获取配置";
            this.btn_get_info.UseVisualStyleBackColor = false;
            this.btn_get_info.Click += new System.EventHandler(this.btn_get_info_Click);
            // 
            // btn_default
            // 
            this.btn_default.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_default.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_default.Location = new System.Drawing.Point(735, 427);
            this.btn_default.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_default.Name = "btn_default";
            this.btn_default.Size = new System.Drawing.Size(92, 28);
            this.btn_default.TabIndex = 0;
            this.btn_default.Text = "恢复出厂";
            this.btn_default.UseVisualStyleBackColor = false;
            this.btn_default.Click += new System.EventHandler(this.btn_default_Click);
            // 
            // btn_save
            // 
            this.btn_save.BackColor = System.Drawing.Color.Gainsboro;
            this.btn_save.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_save.Location = new System.Drawing.Point(600, 427);
            this.btn_save.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(92, 28);
            this.btn_save.TabIndex = 0;
            this.btn_save.Text = "保存";
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(1094, 514);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.my_all);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "seltevan 交换机配置软件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.my_all.ResumeLayout(false);
            this.my_all.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.p_content.ResumeLayout(false);
            this.p_chart.ResumeLayout(false);
            this.myPanel2.ResumeLayout(false);
            this.myPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.myPanel1.ResumeLayout(false);
            this.myPanel1.PerformLayout();
            this.p_menu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_reflash)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btn_vlan_set;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_get_info;
        private System.Windows.Forms.PictureBox pictureBox_reflash;
        private System.Windows.Forms.Label lb_com;
        private System.Windows.Forms.ComboBox cm_serialport;
        private System.Windows.Forms.Label lb_status;
        private System.Windows.Forms.Button btn_con;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_test;
        private System.Windows.Forms.Panel p_chart;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private control.MyPanel myPanel1;
        private control.MyPanel myPanel2;
        private System.Windows.Forms.Button btn_default;
        private System.Windows.Forms.CheckBox cb_isall_use_g1;
        private System.Windows.Forms.TextBox txt_hide;
        private control.MyPanel my_all;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 设备ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 使用手册ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 调试ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsm_debug_show;
        private System.Windows.Forms.ToolStripMenuItem tsm_about;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel p_menu;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel p_content;
        private System.Windows.Forms.Label lb_change_title;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_upg;
        private System.Windows.Forms.Button btn_open_Isolation_set;
        private System.Windows.Forms.Label lb_slaveId;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lb_version;
        private System.Windows.Forms.Label lb_model;
        private System.Windows.Forms.TextBox txt_slaveId;
    }
}
