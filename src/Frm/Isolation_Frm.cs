/*
 * Shows and edits one channel's isolation settings (an isolation flag, an 8-bit enable mask and a
 * learn flag) kept in a byte buffer that the parent Form1 fills and sends. Loading the form, or
 * pressing the fetch button, starts a worker thread that asks Form1 for the buffer and copies its
 * bytes into the radio buttons and eight toggle labels, marshalling each UI change through Invoke.
 * The save button writes the controls back into that same buffer, optionally copies this channel's
 * settings to every channel, and starts another thread that hands the buffer to Form1. A save is
 * refused until a fetch has completed, because the buffer only exists after one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using VLAN_SET.entity;

namespace VLAN_SET.Frm
{
    public class Isolation_Frm : Form
    {
        private Form1 form_parent_;//父窗体

        private Sunny.UI.UIMillisecondTimer u_timer;

        /// <summary>
        /// Zero-based channel index. It selects the two per-channel bytes at 6 + chl_*2 (mask) and
        /// 7 + chl_*2 (learn flag); for chl_ = 2 these are bytes 10 and 11.
        /// </summary>
        private int chl_ = -1;//配置通道

        /// <summary>
        /// The eight mask toggles, filled in Isolation_Frm_Load. Index i matches bit i of the mask
        /// byte, and each label's Text ("开"/"关") is the only record of that bit's state until the
        /// next save.
        /// </summary>
        private Sunny.UI.UILabel[] uil_masks = new Sunny.UI.UILabel[8];

        private bool is_get_info = false;//判断是否获取隔离信息

        /// <summary>
        /// Buffer filled by form_parent_.getIsolationConfigInfo and edited in place by
        /// ui_btn_confirm_Click, so a save sends back every byte the fetch returned, changed only
        /// where this form writes.
        /// </summary>
        private byte[] ref_bytes = null;

        public Isolation_Frm(int chl , Form1 form_parent)
        {
            InitializeComponent();
            this.Text = "通道"+(chl+1)+" 隔离配置";
            form_parent_=form_parent;
            chl_ = chl;//通道 0 开始
            // Centres the form horizontally over the parent and places it 150 px below the
            // parent's top edge; StartPosition is Manual, so this position is kept.
            this.Location = new System.Drawing.Point(form_parent.Location.X + (form_parent.Width - this.Width) / 2, form_parent.Location.Y + 150);
        }

        //获取隔离
        public void getIsolationConfigInfo()
        {
           

            try
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "获取隔离配置中...";
                    lb_status.ForeColor = Color.Gray;
                }));
                

                // Runs on the worker thread started by uibtn_get_info_Click, so the device round
                // trip does not block the UI.
                bool is_success = form_parent_.getIsolationConfigInfo(ref ref_bytes);

                if (!is_success)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        lb_status.Text = "获取隔离配置异常.";
                        lb_status.ForeColor = Color.Red;
                    }));
                    return;
                }

                // Byte 5 is compared with the one-based channel number; if it is smaller, the
                // fields for this channel are not read and is_get_info stays false.
                if(ref_bytes[5]<chl_+1)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        lb_status.Text = "该通道无法配置.";
                        lb_status.ForeColor = Color.Red;
                    }));
                    return;
                }

                //是否隔离
                if (ref_bytes[4] == 0x01)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        rb_iso_yes.Checked = true;
                    }));
                }
                else if (ref_bytes[4] == 0x00)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        rb_iso_no.Checked = true;
                    }));
                }


                //使能掩码
                for (int i = 0; i < uil_masks.Length; i++)
                {
                    // Invoke blocks until the delegate has run, so the captured loop variable i
                    // still holds this iteration's value. With an asynchronous call the delegates
                    // would read a later i.
                    this.Invoke(new EventHandler(delegate
                    {
                        uil_masks[i].BackColor = Color.LightGray;
                        uil_masks[i].ForeColor = Color.Black;
                        uil_masks[i].Text = "关";
                    }));
                }

                // Every label is reset to off first, so only the bits set here turn on; for a mask
                // byte of 0x05, labels 0 and 2 show "开".
                for (int i = 0; i < 8; i++)
                {
                    //1b 开启
                    if (((ref_bytes[6+(chl_*2)] >> i) & 1) == 1)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            uil_masks[i].BackColor = Color.FromArgb(80, 160, 255);
                            uil_masks[i].ForeColor = Color.White;
                            uil_masks[i].Text = "开";
                        }));
                    }
                }

                //是否学习
                if (ref_bytes[7 + (chl_ * 2)] == 0x01)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        rb_studio_yes.Checked = true;
                    }));
                }
                else if (ref_bytes[7 + (chl_ * 2)] == 0x00)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        rb_studio_no.Checked = true;
                    }));
                }

                // Set only after every field has been read, which is the condition
                // ui_btn_confirm_Click checks before writing into ref_bytes.
                is_get_info = true;
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "获取隔离配置完成.";
                    lb_status.ForeColor = Color.Blue;
                }));

            }
            catch(Exception)
            {
                this.Invoke(new EventHandler(delegate
                {
                    try
                    {
                        lb_status.Text = "获取隔离配置异常.";
                        lb_status.ForeColor = Color.Red;
                    }
                    catch(Exception)
                    {
                        
                    }
                }));
            }
        }


        //参数设置
        public void setIsolationConfigInfo()
        {
            this.Invoke(new EventHandler(delegate
            {
                lb_status.Text = "保存隔离配置中...";
                lb_status.ForeColor = Color.Gray;
            }));

            // Runs on the thread started by ui_btn_confirm_Click and sends the buffer exactly as
            // that handler left it.
            bool is_success = form_parent_.setIsolationConfigInfo(ref_bytes);


            if (is_success)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "保存隔离配置完成.";
                    lb_status.ForeColor = Color.Blue;
                    if (cb_use_all.Checked==true)
                    {
                        lb_status.Text = "保存隔离配置完成(已应用所有通道).";
                        lb_status.ForeColor = Color.Blue;
                    }
                }));
            }
            else
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "保存隔离配置失败.";
                    lb_status.ForeColor = Color.Red;
                }));
            }
        }


        List<long> timelist = new List<long>();

        /// <summary>
        /// Appends a timestamp on each tick (the interval is 1 ms). button1, which prints the
        /// count, is hidden.
        /// </summary>
        private void u_timer_Tick(object sender, EventArgs e)
        {
            timelist.Add(Util.GetCurrentTimestamp());
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Console.WriteLine(timelist.Count);
        }

        private void uiMillisecondTimer1_Tick(object sender, EventArgs e)
        {
        }

        private void Isolation_Frm_Load(object sender, EventArgs e)
        {
            lb_status.Text = "";

            // The array must be filled before the fetch starts, because getIsolationConfigInfo
            // indexes uil_masks on the worker thread.
            uil_masks[0] = uilb_mask_0;
            uil_masks[1] = uilb_mask_1;
            uil_masks[2] = uilb_mask_2;
            uil_masks[3] = uilb_mask_3;
            uil_masks[4] = uilb_mask_4;
            uil_masks[5] = uilb_mask_5;
            uil_masks[6] = uilb_mask_6;
            uil_masks[7] = uilb_mask_7;
            uibtn_get_info_Click(null, null);
        }

        private void ui_btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ui_btn_confirm_Click(object sender, EventArgs e)
        {
            // Without a completed fetch, ref_bytes may be null or belong to a channel that cannot
            // be configured.
            if(!is_get_info)
            {
                lb_status.Text = "未获取隔离信息,请重新获取.";
                lb_status.ForeColor = Color.Red;
                return;
            }

            //是否隔离
            ref_bytes[4] = 0x00;
            if (rb_iso_yes.Checked == true)
            {
                ref_bytes[4] = 0x01;
            }
     
            byte mask  = 0x00;
            //使能掩码
            for (int i = 0; i < uil_masks.Length; i++)
            {
                // The label text is the state; each label at index i is passed to Util.set_bit as
                // position i+1.
                if(uil_masks[i].Text.Equals("开"))
                {
                    mask = Util.set_bit(mask, i+1, true);
                }
            }
            ref_bytes[6 + chl_ * 2] = mask;

            //是否学习
            ref_bytes[7 + chl_ * 2] = 0x00;
            if (rb_studio_yes.Checked == true)
            {
                ref_bytes[7 + chl_ * 2] = 0x01;
            }
            //所有通道使用
            if (cb_use_all.Checked == true)
            {
                // Copies this channel's mask and learn bytes into the slots of every channel,
                // T1_QTY + NET_QTY in all, at 6 + i*2 and 7 + i*2. Byte 4 is shared and was
                // already written above.
                for (int i = 0; i < (UtilParam.T1_QTY + UtilParam.NET_QTY); i++)
                {
                    ref_bytes[6 + i*2] = ref_bytes[6 + chl_*2];
                    ref_bytes[7 + i*2] = ref_bytes[7 + chl_*2];
                }
            }
            // Byte 2 is overwritten with 0x57 on every save, after the fetch has filled the
            // buffer.
            ref_bytes[2] = 0x57;

            // The save runs off the UI thread; setIsolationConfigInfo reports its progress through
            // Invoke.
            Thread oThread = new Thread(new ThreadStart(setIsolationConfigInfo));
            oThread.Start();
        }

        private void uilb_mask_0_Click(object sender, EventArgs e)
        {
            // All eight mask labels share this handler, so the clicked label is taken from sender.
            // Clicking flips its text between "开" and "关" and changes its colours to match.
            Sunny.UI.UILabel mask_label = (Sunny.UI.UILabel)sender;

            if (mask_label.Text.Equals("开"))
            {
                mask_label.BackColor = Color.LightGray;
                mask_label.ForeColor = Color.Black;
                mask_label.Text = "关";
            }
            else
            { 
                mask_label.BackColor = Color.FromArgb(80, 160, 255);
                mask_label.ForeColor = Color.White;
                mask_label.Text = "开";
            }
        }

        private void uibtn_get_info_Click(object sender, EventArgs e)
        {
            // A new thread is started on every click, so two fetches can run at once and write the
            // same ref_bytes and controls.
            Thread oThread = new Thread(new ThreadStart(getIsolationConfigInfo));
            oThread.Start();
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
        /// Designer layout: both "否" radio buttons start checked and every mask label starts as
        /// "关", which is what the form shows until a fetch succeeds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Isolation_Frm));
            this.u_timer = new Sunny.UI.UIMillisecondTimer(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.uiMillisecondTimer1 = new Sunny.UI.UIMillisecondTimer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rb_iso_no = new System.Windows.Forms.RadioButton();
            this.rb_iso_yes = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rb_studio_no = new System.Windows.Forms.RadioButton();
            this.rb_studio_yes = new System.Windows.Forms.RadioButton();
            this.ui_btn_confirm = new Sunny.UI.UIButton();
            this.lb_status = new System.Windows.Forms.Label();
            this.uilb_mask_0 = new Sunny.UI.UILabel();
            this.uilb_mask_1 = new Sunny.UI.UILabel();
            this.uilb_mask_2 = new Sunny.UI.UILabel();
            this.uilb_mask_3 = new Sunny.UI.UILabel();
            this.uilb_mask_4 = new Sunny.UI.UILabel();
            this.uilb_mask_5 = new Sunny.UI.UILabel();
            this.uilb_mask_6 = new Sunny.UI.UILabel();
            this.uilb_mask_7 = new Sunny.UI.UILabel();
            this.uibtn_get_info = new Sunny.UI.UIButton();
            this.cb_use_all = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_timer
            // 
            this.u_timer.Interval = 1;
            this.u_timer.Tick += new System.EventHandler(this.u_timer_Tick);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(418, 295);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 33);
            this.button1.TabIndex = 0;
            this.button1.Text = "查看list";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // uiMillisecondTimer1
            // 
            this.uiMillisecondTimer1.Tick += new System.EventHandler(this.uiMillisecondTimer1_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "是否隔离：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rb_iso_no);
            this.panel1.Controls.Add(this.rb_iso_yes);
            this.panel1.Location = new System.Drawing.Point(81, 4);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(159, 23);
            this.panel1.TabIndex = 2;
            // 
            // rb_iso_no
            // 
            this.rb_iso_no.AutoSize = true;
            this.rb_iso_no.Checked = true;
            this.rb_iso_no.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rb_iso_no.Location = new System.Drawing.Point(59, 2);
            this.rb_iso_no.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rb_iso_no.Name = "rb_iso_no";
            this.rb_iso_no.Size = new System.Drawing.Size(38, 21);
            this.rb_iso_no.TabIndex = 0;
            this.rb_iso_no.TabStop = true;
            this.rb_iso_no.Text = "否";
            this.rb_iso_no.UseVisualStyleBackColor = true;
            // 
            // rb_iso_yes
            // 
            this.rb_iso_yes.AutoSize = true;
            this.rb_iso_yes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rb_iso_yes.Location = new System.Drawing.Point(12, 2);
            this.rb_iso_yes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rb_iso_yes.Name = "rb_iso_yes";
            this.rb_iso_yes.Size = new System.Drawing.Size(38, 21);
            this.rb_iso_yes.TabIndex = 0;
            this.rb_iso_yes.Text = "是";
            this.rb_iso_yes.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "使能掩码：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "是否学习：";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rb_studio_no);
            this.panel2.Controls.Add(this.rb_studio_yes);
            this.panel2.Location = new System.Drawing.Point(81, 87);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(159, 23);
            this.panel2.TabIndex = 2;
            // 
            // rb_studio_no
            // 
            this.rb_studio_no.AutoSize = true;
            this.rb_studio_no.Checked = true;
            this.rb_studio_no.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rb_studio_no.Location = new System.Drawing.Point(59, 2);
            this.rb_studio_no.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rb_studio_no.Name = "rb_studio_no";
            this.rb_studio_no.Size = new System.Drawing.Size(38, 21);
            this.rb_studio_no.TabIndex = 0;
            this.rb_studio_no.TabStop = true;
            this.rb_studio_no.Text = "否";
            this.rb_studio_no.UseVisualStyleBackColor = true;
            // 
            // rb_studio_yes
            // 
            this.rb_studio_yes.AutoSize = true;
            this.rb_studio_yes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rb_studio_yes.Location = new System.Drawing.Point(12, 2);
            this.rb_studio_yes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rb_studio_yes.Name = "rb_studio_yes";
            this.rb_studio_yes.Size = new System.Drawing.Size(38, 21);
            this.rb_studio_yes.TabIndex = 0;
            this.rb_studio_yes.Text = "是";
            this.rb_studio_yes.UseVisualStyleBackColor = true;
            // 
            // ui_btn_confirm
            // 
            this.ui_btn_confirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ui_btn_confirm.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.ui_btn_confirm.Location = new System.Drawing.Point(256, 128);
            this.ui_btn_confirm.MinimumSize = new System.Drawing.Size(1, 1);
            this.ui_btn_confirm.Name = "ui_btn_confirm";
            this.ui_btn_confirm.Size = new System.Drawing.Size(100, 29);
            this.ui_btn_confirm.TabIndex = 5;
            this.ui_btn_confirm.Text = "保存配置";
            this.ui_btn_confirm.TipsFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.ui_btn_confirm.Click += new System.EventHandler(this.ui_btn_confirm_Click);
            // 
            // lb_status
            // 
            this.lb_status.AutoSize = true;
            this.lb_status.Location = new System.Drawing.Point(21, 172);
            this.lb_status.Name = "lb_status";
            this.lb_status.Size = new System.Drawing.Size(43, 17);
            this.lb_status.TabIndex = 6;
            this.lb_status.Text = "label4";
            // 
            // uilb_mask_0
            // 
            this.uilb_mask_0.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_0.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_0.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_0.Location = new System.Drawing.Point(92, 45);
            this.uilb_mask_0.Name = "uilb_mask_0";
            this.uilb_mask_0.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_0.TabIndex = 7;
            this.uilb_mask_0.Text = "关";
            this.uilb_mask_0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_0.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uilb_mask_1
            // 
            this.uilb_mask_1.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_1.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_1.Location = new System.Drawing.Point(124, 45);
            this.uilb_mask_1.Name = "uilb_mask_1";
            this.uilb_mask_1.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_1.TabIndex = 7;
            this.uilb_mask_1.Text = "关";
            this.uilb_mask_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_1.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uilb_mask_2
            // 
            this.uilb_mask_2.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_2.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_2.Location = new System.Drawing.Point(156, 45);
            this.uilb_mask_2.Name = "uilb_mask_2";
            this.uilb_mask_2.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_2.TabIndex = 7;
            this.uilb_mask_2.Text = "关";
            this.uilb_mask_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_2.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uilb_mask_3
            // 
            this.uilb_mask_3.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_3.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_3.Location = new System.Drawing.Point(188, 45);
            this.uilb_mask_3.Name = "uilb_mask_3";
            this.uilb_mask_3.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_3.TabIndex = 7;
            this.uilb_mask_3.Text = "关";
            this.uilb_mask_3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_3.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uilb_mask_4
            // 
            this.uilb_mask_4.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_4.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_4.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_4.Location = new System.Drawing.Point(220, 45);
            this.uilb_mask_4.Name = "uilb_mask_4";
            this.uilb_mask_4.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_4.TabIndex = 7;
            this.uilb_mask_4.Text = "关";
            this.uilb_mask_4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_4.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uilb_mask_5
            // 
            this.uilb_mask_5.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_5.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_5.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_5.Location = new System.Drawing.Point(252, 45);
            this.uilb_mask_5.Name = "uilb_mask_5";
            this.uilb_mask_5.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_5.TabIndex = 7;
            this.uilb_mask_5.Text = "关";
            this.uilb_mask_5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_5.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uilb_mask_6
            // 
            this.uilb_mask_6.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_6.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_6.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_6.Location = new System.Drawing.Point(284, 45);
            this.uilb_mask_6.Name = "uilb_mask_6";
            this.uilb_mask_6.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_6.TabIndex = 7;
            this.uilb_mask_6.Text = "关";
            this.uilb_mask_6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_6.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uilb_mask_7
            // 
            this.uilb_mask_7.BackColor = System.Drawing.Color.LightGray;
            this.uilb_mask_7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uilb_mask_7.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uilb_mask_7.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.uilb_mask_7.Location = new System.Drawing.Point(316, 45);
            this.uilb_mask_7.Name = "uilb_mask_7";
            this.uilb_mask_7.Size = new System.Drawing.Size(25, 25);
            this.uilb_mask_7.TabIndex = 7;
            this.uilb_mask_7.Text = "关";
            this.uilb_mask_7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.uilb_mask_7.Click += new System.EventHandler(this.uilb_mask_0_Click);
            // 
            // uibtn_get_info
            // 
            this.uibtn_get_info.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uibtn_get_info.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uibtn_get_info.Location = new System.Drawing.Point(39, 128);
            this.uibtn_get_info.MinimumSize = new System.Drawing.Size(1, 1);
            this.uibtn_get_info.Name = "uibtn_get_info";
            this.uibtn_get_info.Size = new System.Drawing.Size(100, 29);
            this.uibtn_get_info.TabIndex = 5;
            this.uibtn_get_info.Text = "获取配置";
            this.uibtn_get_info.TipsFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.uibtn_get_info.Click += new System.EventHandler(this.uibtn_get_info_Click);
            // 
            // cb_use_all
            // 
            this.cb_use_all.AutoSize = true;
            this.cb_use_all.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cb_use_all.Location = new System.Drawing.Point(149, 136);
            this.cb_use_all.Name = "cb_use_all";
            this.cb_use_all.Size = new System.Drawing.Size(111, 21);
            this.cb_use_all.TabIndex = 8;
            this.cb_use_all.Text = "应用到所有通道";
            this.cb_use_all.UseVisualStyleBackColor = true;
            // 
            // Isolation_Frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.ClientSize = new System.Drawing.Size(401, 197);
            this.Controls.Add(this.ui_btn_confirm);
            this.Controls.Add(this.cb_use_all);
            this.Controls.Add(this.uilb_mask_7);
            this.Controls.Add(this.uilb_mask_6);
            this.Controls.Add(this.uilb_mask_5);
            this.Controls.Add(this.uilb_mask_4);
            this.Controls.Add(this.uilb_mask_3);
            this.Controls.Add(this.uilb_mask_2);
            this.Controls.Add(this.uilb_mask_1);
            this.Controls.Add(this.uilb_mask_0);
            this.Controls.Add(this.lb_status);
            this.Controls.Add(this.uibtn_get_info);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Isolation_Frm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "隔离配置";
            this.Load += new System.EventHandler(this.Isolation_Frm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private Sunny.UI.UIMillisecondTimer uiMillisecondTimer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rb_iso_no;
        private System.Windows.Forms.RadioButton rb_iso_yes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rb_studio_no;
        private System.Windows.Forms.RadioButton rb_studio_yes;
        private Sunny.UI.UIButton ui_btn_confirm;
        private System.Windows.Forms.Label lb_status;
        /// <summary>
        /// These eight labels are gathered into uil_masks in Isolation_Frm_Load, in this order, so
        /// their numeric suffix is the mask bit they control.
        /// </summary>
        private Sunny.UI.UILabel uilb_mask_0;
        private Sunny.UI.UILabel uilb_mask_1;
        private Sunny.UI.UILabel uilb_mask_2;
        private Sunny.UI.UILabel uilb_mask_3;
        private Sunny.UI.UILabel uilb_mask_4;
        private Sunny.UI.UILabel uilb_mask_5;
        private Sunny.UI.UILabel uilb_mask_6;
        private Sunny.UI.UILabel uilb_mask_7;
        private Sunny.UI.UIButton uibtn_get_info;
        private System.Windows.Forms.CheckBox cb_use_all;
    }
}
