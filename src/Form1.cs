/*
 * Configures a switch over a serial port. con_dev opens the port at 115200 baud, 8 data bits, no
 * parity and 1 stop bit. Thread_usb_recv copies every incoming byte into usb_recv_frame and adds
 * the count to UtilParam.REV_LEN. Each request method writes a fixed frame, polls REV_LEN until it
 * equals the expected reply length or UtilParam.TIME_OUT iterations pass, resets the counters,
 * then checks header, trailer and sometimes a CRC. Button handlers check UtilParam.CONSTATUS and
 * UtilParam.is_working, set is_working to 1 and start a worker thread; mode_ picks that worker's
 * status texts. Info_Set_arr holds each port's values, Info_Set_Old_arr a snapshot used to roll
 * them back, and 32 generated rows show the first T1_QTY + NET_QTY ports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VLAN_SET.entity;
using VLAN_SET.Frm;
using VLAN_SET.tool;

namespace VLAN_SET
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The debug window. add_debug_rec only queues records while it exists and is not disposed,
        /// and showDebug is the only place that creates it.
        /// </summary>
        private Debug_Rec_Show_Frm debug_Rec_Show = null;
        //当前界面的宽度，高度
        float X, Y;
        /// <summary>
        /// Started once in Form1_Load and never stopped; it loops for the life of the process.
        /// </summary>
        Thread recv_thread;
        /// <summary>
        /// Upgrade window opened modally by btn_upg_Click; opening it also sets
        /// UtilParam.upg_status to 1, which pauses the receive loop.
        /// </summary>
        Upg_frm upg_Frm = null;

        /// <summary>
        /// At most one per-port isolation window is kept; Button_iso_temp_Click closes the previous
        /// one before creating another, and btn_open_Isolation_set_Click does the same with
        /// isolation_All_Frm.
        /// </summary>
        private Isolation_Frm isolation_Frm = null;
        private Isolation_All_Frm isolation_All_Frm = null;

        /// <summary>
        /// Records the original geometry of every descendant control in its Tag as
        /// "width:height:left:top:fontsize", recursing into containers. setControls reads these
        /// Tags on every resize, so it must run after all controls exist; a control added later has
        /// a null Tag and con.Tag.ToString() would throw.
        /// </summary>
        private void setTag(Control cons)
        {
            //递归控件
            foreach (Control con in cons.Controls)
            {
                // For example txt_slaveId, 100 wide, 26 high, at left 497 and top 5 with a 10.5 pt
                // font, gets the Tag "100:26:497:5:10.5".
                con.Tag = con.Width + ":" + con.Height + ":" + con.Left + ":" + con.Top + ":" + con.Font.Size;
                if (con.Controls.Count > 0)
                    setTag(con);
            }
        }

        /// <summary>
        /// Subscribed in Form1_Load after the original size is stored in X and Y. Every resize
        /// rescales all controls from their Tag values, so repeated resizes do not compound
        /// rounding errors.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Minimized windows are skipped, so the ratio is only taken from a normal or maximized
            // size.
            if (this.WindowState != FormWindowState.Minimized)
            {

                //显示其他隐藏
                my_all.Visible = false;
                //计算当前高度和原始高度之比
                float newx = (this.Width) / X;
                // The ratios are against the size captured at load. A form loaded 1110 wide and
                // resized to 1665 gives newx = 1.5; height is scaled separately, so the aspect can
                // change.
                float newy = (this.Height) / Y;
                //递归控件
                setControls(newx, newy, this);
                //显示其他隐藏        
                my_all.Visible = true;
                //设置焦点到隐藏输入框
                txt_hide.Focus();
                // Focus goes to the hidden text box so that no visible input box is left focused
                // after the layout change.
                txt_hide.Select();
            }
        }

        /// <summary>
        /// Sets each control's size, position and font from its stored original values multiplied
        /// by the ratios, then recurses into its children with the same ratios. Fractions are
        /// truncated by the int casts.
        /// </summary>
        private void setControls(float newx, float newy, Control cons)
        {
            //根据窗体缩放的比例确定控件的值
            int selectIndex = 0;
            foreach (Control con in cons.Controls)
            {
                //获取控件的Tag属性值，并分割后放进字符串数组
                string[] mytag = con.Tag.ToString().Split(new char[] { ':' });
                //根据窗体缩放比例确定控件的值
                float a = Convert.ToSingle(mytag[0]) * newx;
                // Worked example: Tag "100:26:497:5:10.5" with newx 1.5 and newy 1.2 gives width
                // 150, height 31 (31.2 truncated), left 745 (745.5 truncated), top 6 and a 12.6 pt
                // font.
                con.Width = (int)a;
                a = Convert.ToSingle(mytag[1]) * newy;
                con.Height = (int)(a);
                a = Convert.ToSingle(mytag[2]) * newx;
                con.Left = (int)(a);
                a = Convert.ToSingle(mytag[3]) * newy;
                con.Top = (int)(a);
                // The font size follows the vertical ratio only, so a form stretched only
                // horizontally keeps its original text size.
                float currentSize = Convert.ToSingle(mytag[4]) * newy;
                con.Font = new System.Drawing.Font(con.Font.Name, currentSize, con.Font.Style, con.Font.Unit);
                // A new Font is assigned above; the ComboBox's index is then set to -1 and
                // restored so the same item is selected again. The selected value itself does not
                // change.
                if (con.GetType().Name.Equals("ComboBox"))
                {
                    ComboBox conB = (ComboBox)con;
                    selectIndex = conB.SelectedIndex;
                    conB.SelectedIndex = -1;
                    conB.SelectedIndex = selectIndex;
                }

                // Children are scaled from their own Tags, which hold positions relative to their
                // own parent, so the same ratios apply at every level.
                if (con.Controls.Count > 0)
                {
                    //递归
                    setControls(newx, newy, con);
                }
            }
        }



        /// <summary>
        /// One slot per possible port, index 0 to 31, filled by init_control_rows. The row label
        /// shows index + 1, so slot 0 is CH1. get_set_info_m rejects devices reporting more than 32
        /// ports because of this size.
        /// </summary>
        Panel[] panels_arr = new Panel[32];
        ComboBox[] vlanMode_comboBoxes_arr = new ComboBox[32];
        TextBox[] pvid_textBoxes_arr = new TextBox[32];
        TextBox[] vlan_untag_textBoxes_arr = new TextBox[32];
        TextBox[] vlan_tag_textBoxes_arr = new TextBox[32];

        /// <summary>
        /// Per-row isolation buttons; they are created hidden and get_set_info_m hides them again
        /// after each port is read.
        /// </summary>
        Button[] buttons_iso = new Button[32];

        /// <summary>
        /// Per-row speed/master-slave panels with their two labels. get_set_info_m shows a panel
        /// only on devices where UtilParam.IS_24_DEV is true and the port index is at least
        /// UtilParam.T1_QTY.
        /// </summary>
        Panel[] p_speed_slave_arr = new Panel[32];
        Label[] lb_speed_arr = new Label[32];
        Label[] lb_slave_arr = new Label[32];

        /// <summary>
        /// Current settings per port. get_vlan_info replaces a port's entry with a new object on
        /// every successful read, and btn_save_Click overwrites the fields with the values typed in
        /// the rows before they are sent.
        /// </summary>
        public Info_Set[] Info_Set_arr = new Info_Set[32];
        /// <summary>
        /// Snapshot taken by btn_save_Click before the typed values overwrite Info_Set_arr;
        /// recovery_data copies it back when validation or a write fails.
        /// </summary>
        public Info_Set[] Info_Set_Old_arr = new Info_Set[32];

        /// <summary>
        /// Byte count from the most recent BytesToRead; written by the receive thread and by
        /// clear_sport_buf.
        /// </summary>
        private int usb_recv_len = 0;
        /// <summary>
        /// Next write position in usb_recv_frame. Every request method sets it back to 0 after its
        /// wait, so the next reply lands at index 0, where the header checks look.
        /// </summary>
        private int usb_recv_index = 0;

        //读取的接收区
        byte[] usb_recv_frame = new byte[UtilParam.USB_RECV_FRAME_MAX_LEN];
        //从串口缓冲区读取出来的数据
        byte[] usb_recv_frame_temp = new byte[UtilParam.USB_RECV_FRAME_MAX_LEN_ONCE];

        /// <summary>
        /// Fills the serial port list, creates the settings file on first run, then reads it as
        /// "key:value" lines. If any line was read, it rebuilds the port list and selects the saved
        /// port, and restores UtilParam.upg_file_url.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            // The title gets the version string from UtilParam.VER appended.
            this.Text = this.Text + UtilParam.VER;
            lb_model.Text = "...";
            lb_version.Text = "...";
            lb_slaveId.Text = "...";
            // This first fill is replaced below whenever the settings file has at least one line.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            foreach (string item in ports)//列出所有可用的串口
            {
                cm_serialport.Items.Add(item);
            }
            if (ports.Length != 0)
            {
                if (cm_serialport.Items.Count > 0)
                {
                    cm_serialport.SelectedIndex = 0;
                }
            }
            else
            {
                // With no ports present, the text preset in the designer is cleared, so con_dev
                // would try to open a port with an empty name.
                cm_serialport.Text = "";
            }

            // An empty file is created if none exists, so the reader below always finds the file
            // and an empty file just skips the restore step.
            string cfg_file_url = UtilParam.Local_Connection_Information_Folder_URL;
            if (!File.Exists(cfg_file_url))
            {
                FileStream fs1 = new FileStream(cfg_file_url, FileMode.Create, FileAccess.Write);
                fs1.Flush();
                fs1.Close();
            }

            string syscfg_str = "";
            Dictionary<string, string> strDic = new Dictionary<string, string>();
            StreamReader sr = null;
            try
            {
                // Each line is split at its first colon. "cm_serialport:COM3" gives key
                // "cm_serialport" and value "COM3", and "upg_file_url:C:\fw.bin" keeps "C:\fw.bin"
                // whole because only the first colon splits. A line without a colon makes
                // Substring(0, -1) throw, and a repeated key makes Add throw; either way reading
                // stops, keeping the pairs already added.
                sr = new StreamReader(cfg_file_url, Encoding.UTF8);
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // syscfg_str keeps the last line read; it is used only to tell whether the
                    // file had any lines.
                    syscfg_str = line.ToString();
                    strDic.Add(syscfg_str.Substring(0, syscfg_str.IndexOf(":")), syscfg_str.Substring(syscfg_str.IndexOf(":") + 1, syscfg_str.Length - syscfg_str.IndexOf(":") - 1));
                }
            }
            catch (Exception)
            {
                // Read errors only write a marker to the console; the form continues with whatever
                // pairs were collected.
                Console.WriteLine("2");
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
            try
            {
                // syscfg_str is empty only when no line was read, so an empty settings file leaves
                // the default port selection in place.
                if (!syscfg_str.Equals(""))
                {
                    // If the key is missing, comboboxserialportvalue is null, no port name equals
                    // it, and nothing is selected below.
                    strDic.TryGetValue("cm_serialport", out string comboboxserialportvalue);

                    try
                    {
                        // The upgrade path is only replaced when the key exists, so a file without
                        // it keeps UtilParam.upg_file_url unchanged.
                        strDic.TryGetValue("upg_file_url", out string upg_fileurlvalue);
                        if (upg_fileurlvalue != null)
                        {
                            UtilParam.upg_file_url = upg_fileurlvalue;

                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (cm_serialport != null)
                    {
                        // The port list is read again here rather than reusing the earlier array.
                        ports = System.IO.Ports.SerialPort.GetPortNames();
                        int port_no = 0;
                        int current_selectindex = 0;
                        cm_serialport.Items.Clear();
                        foreach (string item in ports)//列出所有可用的串口
                        {
                            // port_no counts from 1, so current_selectindex is one above the list
                            // index, and 0 means the saved port is not present. With COM1 and COM3
                            // listed and COM3 saved, it is 2 and SelectedIndex becomes 1. A
                            // missing port gives -1, which leaves nothing selected.
                            port_no++;
                            cm_serialport.Items.Add(item);
                            if (item.Equals(comboboxserialportvalue))
                            {
                                current_selectindex = port_no;
                            }
                        }

                        if (ports.Length != 0)
                        {
                            cm_serialport.SelectedIndex = current_selectindex - 1;

                        }
                        else
                        {
                            cm_serialport.Text = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error during the restore is shown in red in the status label; the form still
                // opens.
                lb_status.Text = "读取配置文件出错，请检查！ " + ex.Message;
                lb_status.ForeColor = System.Drawing.Color.Red;
            }

        }

        /// <summary>
        /// Order matters here. The receive thread starts first and idles until a port is open. The
        /// 32 rows are then created, the Resize handler is attached, the original size is stored in
        /// X and Y, and setTag stores every control's geometry, so no resize can run against
        /// controls that have no Tag yet.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //开启双缓冲
            this.DoubleBuffered = true;
            // Clears the placeholder text that the designer gave the status label.
            lb_status.Text = "";
            //创建串口接收读取线程
            recv_thread = new Thread(new ThreadStart(Thread_usb_recv));
            // The thread runs before any connection exists; while UtilParam.serialPort is null or
            // closed it just sleeps 1 ms per loop.
            recv_thread.Start();
            // init_control_rows must run before setTag so the 32 generated rows get Tag values too.
            init_control_rows();
            this.Resize += new EventHandler(Form1_Resize);
            //调整大小
            X = this.Width;
            Y = this.Height;
            //设置控件
            setTag(this);
            // The menu strip is drawn by a custom renderer, and the hand cursor is set on the
            // strip itself.
            menuStrip1.Renderer = new CustomProfessionalRenderer();
            menuStrip1.Cursor = System.Windows.Forms.Cursors.Hand;
            // Owner is the drop-down holding each item, so these lines give the Help and Debug
            // drop-downs a hand cursor.
            使用手册ToolStripMenuItem.Owner.Cursor = System.Windows.Forms.Cursors.Hand;
            tsm_debug_show.Owner.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Receive loop shared by all requests. It appends whatever bytes the port holds to
        /// usb_recv_frame at usb_recv_index and adds the count to UtilParam.REV_LEN, which the
        /// request methods poll. A 34-byte reply arriving as 20 then 14 bytes makes REV_LEN 20 and
        /// then 34, ending get_set_info_m's wait. If more bytes arrive than a request expects,
        /// REV_LEN passes the target, so the wait runs to its timeout and the length check fails.
        /// </summary>
        public void Thread_usb_recv()
        {
            while (true)
            {
                // While the upgrade window is open it sets upg_status to 1, and this loop leaves
                // the port alone, checking again every 100 ms.
                if (UtilParam.upg_status == 1)//正在串口升级
                {
                    Thread.Sleep(100);
                    continue;
                }
                try
                {
                    if (UtilParam.serialPort != null)
                    {
                        if (UtilParam.serialPort.IsOpen)
                        {
                            usb_recv_len = UtilParam.serialPort.BytesToRead;//得到接收到的数据长度
                            if (usb_recv_len > 0)
                            {
                                //一次性读取缓冲区中的数据
                                usb_recv_frame_temp = new byte[UtilParam.USB_RECV_FRAME_MAX_LEN_ONCE];
                                // usb_recv_len must not exceed
                                // UtilParam.USB_RECV_FRAME_MAX_LEN_ONCE, the temporary buffer's
                                // size; a larger count makes Read throw, and the catch below turns
                                // that into a 1 ms sleep.
                                UtilParam.serialPort.Read(usb_recv_frame_temp, 0, usb_recv_len);
                                //接收下来的数据存储在接收区
                                for (int i = 0; i < usb_recv_len; i++)
                                {
                                    // Because the index keeps advancing across reads, a reply
                                    // split over several reads is joined in order. Only the
                                    // request methods reset it to 0.
                                    usb_recv_frame[usb_recv_index++] = usb_recv_frame_temp[i];
                                }
                                // REV_LEN is the only signal the request methods wait on; they
                                // compare it for equality with their expected reply length.
                                UtilParam.REV_LEN += usb_recv_len;
                            }
                            else
                            {
                                // Short sleeps in the idle branches keep the loop from spinning at
                                // full CPU when no data is waiting.
                                Thread.Sleep(1);
                            }
                        }
                        else
                        {
                            Thread.Sleep(1);
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
                catch (Exception ex)
                {
                    // Any error, such as the port closing during a read, is ignored and the loop
                    // tries again after 1 ms.
                    Thread.Sleep(1);
                }


            }
        }


        /// <summary>
        /// Queues a timestamped, coloured debug line on UtilParam.queue_debug, but only while the
        /// debug window is open. Lines produced while it is closed are dropped, not kept for later.
        /// </summary>
        public void add_debug_rec(string rtime, string content, Color colorby)
        {

            if (debug_Rec_Show != null && !debug_Rec_Show.IsDisposed)
            {
                Debug_rec debug_rec = new Debug_rec();
                debug_rec.RTime = rtime;
                debug_rec.Content = content;
                debug_rec.color_by = colorby;
                UtilParam.queue_debug.Enqueue(debug_rec);

            }

        }

        /// <summary>
        /// Worker threads use this to update the status label; Invoke runs the change on the UI
        /// thread and blocks the caller until it is done.
        /// </summary>
        public void write_lb_status_delegate(string value, Color color)
        {
            this.Invoke(new EventHandler(delegate
            {
                lb_status.Text = value;
                lb_status.ForeColor = color;
            }));

        }

        /// <summary>
        /// 连接
        /// </summary>
        public void con_dev()
        {
            // Does nothing unless UtilParam.CONSTATUS is 0. It opens the port named in the combo
            // box with fixed settings. CONSTATUS becomes 1 only after Open succeeds, so any
            // failure leaves it 0 and restores the button and combo box.
            try
            {
                if (UtilParam.CONSTATUS == 0)
                {

                    // A new SerialPort object is created on every connect, and the fixed settings
                    // are stored in UtilParam alongside it.
                    UtilParam.serialPort = new System.IO.Ports.SerialPort(cm_serialport.Text);
                    UtilParam.CUR_UART = cm_serialport.Text.Trim();
                    UtilParam.CUR_BAUD = 115200;
                    UtilParam.CUR_PARITY = "NONE";
                    UtilParam.CUR_DATABITS = "8";
                    UtilParam.CUR_STOPBITS = "1";
                    UtilParam.serialPort.BaudRate = UtilParam.CUR_BAUD;
                    // The CUR_* strings are assigned just above, so in these chains only the
                    // "NONE", "1" and "8" branches run.
                    if (UtilParam.CUR_PARITY.Equals("NONE"))
                    {
                        UtilParam.serialPort.Parity = System.IO.Ports.Parity.None;
                    }
                    else if (UtilParam.CUR_PARITY.Equals("ODD"))
                    {
                        UtilParam.serialPort.Parity = System.IO.Ports.Parity.Odd;
                    }
                    else if (UtilParam.CUR_PARITY.Equals("EVEN"))
                    {
                        UtilParam.serialPort.Parity = System.IO.Ports.Parity.Even;
                    }
                    if (UtilParam.CUR_STOPBITS.Equals("1"))
                    {
                        UtilParam.serialPort.StopBits = System.IO.Ports.StopBits.One;
                    }
                    else if (UtilParam.CUR_STOPBITS.Equals("1.5"))
                    {
                        UtilParam.serialPort.StopBits = System.IO.Ports.StopBits.OnePointFive;
                    }
                    else if (UtilParam.CUR_STOPBITS.Equals("2"))
                    {
                        UtilParam.serialPort.StopBits = System.IO.Ports.StopBits.Two;
                    }
                    if (UtilParam.CUR_DATABITS.Equals("7"))
                    {
                        UtilParam.serialPort.DataBits = 7;
                    }
                    else if (UtilParam.CUR_DATABITS.Equals("8"))
                    {
                        UtilParam.serialPort.DataBits = 8;
                    }
                    else if (UtilParam.CUR_DATABITS.Equals("9"))
                    {
                        UtilParam.serialPort.DataBits = 9;
                    }
                    UtilParam.serialPort.Handshake = System.IO.Ports.Handshake.None;
                    // RTS is raised when the port opens, with no handshaking.
                    UtilParam.serialPort.RtsEnable = true;
                    UtilParam.serialPort.Open();
                    btn_con.BackColor = System.Drawing.Color.GreenYellow;
                    btn_con.Text = "断开连接";
                    pictureBox_reflash.Enabled = false;
                    cm_serialport.Enabled = false;
                    // Bytes that were waiting before the connection are discarded, so they cannot
                    // be mistaken for the first reply.
                    UtilParam.serialPort.DiscardInBuffer();
                    UtilParam.CONSTATUS = 1;
                }
            }
            catch (Exception ex)
            {
                // On failure the port is closed if it was created, the UI returns to the
                // disconnected state, and the error text goes to the status label.
                if (UtilParam.serialPort != null)
                {
                    UtilParam.serialPort.Close();
                }
                btn_con.BackColor = System.Drawing.Color.Gainsboro;
                btn_con.Text = "开始连接";
                cm_serialport.Enabled = true;
                pictureBox_reflash.Enabled = true;
                UtilParam.CONSTATUS = 0;
                write_lb_status_delegate("连接异常" + ex.Message, System.Drawing.Color.Red);
            }
        }
        /// <summary>
        /// Empties the port's input by reading in chunks until BytesToRead reports 0, then discards
        /// anything left in the driver buffer. It writes the shared usb_recv_len field as it goes
        /// and ignores all errors.
        /// </summary>
        public void clear_sport_buf()
        {
            try
            {
                while ((usb_recv_len = UtilParam.serialPort.BytesToRead) != 0)
                {
                    byte[] RecBuffer = new byte[usb_recv_len];
                    UtilParam.serialPort.Read(RecBuffer, 0, usb_recv_len);
                    RecBuffer = null;
                }
                UtilParam.serialPort.DiscardInBuffer();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Device information worker. It sends the info request and checks the 34-byte reply. It
        /// parses model, firmware version and port counts, then reads every port (or only the saved
        /// ports when mode_ is 1), and finally reads the slave ID. mode_ -1 keeps status output
        /// quiet after connecting, 0 is a plain read, 1 follows a save and 2 follows a factory
        /// reset. UtilParam.is_working is set back to 0 on every exit.
        /// </summary>
        public void get_set_info_m()
        {
            try
            {
                // The request frame is a four-byte header, two zero payload bytes and the two-byte
                // trailer 0x45 0x2E that every reply must also end with.
                byte[] bytes = new byte[8];
                bytes[0] = 0x68;
                bytes[1] = 0x3A;
                bytes[2] = 0x52;
                bytes[3] = 0x09;
                bytes[4] = 0x00;
                bytes[5] = 0x00;
                bytes[6] = 0x45;
                bytes[7] = 0x2E;

                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "获取信息Tx:" + hex_send_str, System.Drawing.Color.Black);

                // mode_ -1 suppresses the progress text; init_get_info uses it for the automatic
                // read after connecting.
                if (mode_ != -1)
                {
                    write_lb_status_delegate("获取中...", System.Drawing.Color.Gray);
                }

                // 34 bytes = 4 header + 16 model + 4 version text + 4 version bytes + 2 port
                // counts + 2 CRC + 2 trailer; the CRC sits at indexes 30 and 31.
                int rec_len_target = 34;
                int times = 0;
                while (true)
                {
                    // The wait ends only on an exact match, so a longer reply is not noticed until
                    // TIME_OUT iterations of Util.delayUs(1) have passed.
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "获取信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                // The received length is saved, then the counter, write index and port buffer are
                // cleared before any check, so the next request starts from an empty frame even
                // when this one fails.
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                // No bytes and a wrong length both report a timeout; they differ only in that a
                // wrong length is logged before the status is written.
                if (read_len == 0)//没有收到设备的回传值
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                // Example: a reply that stops after 20 bytes leaves read_len 20, which fails this
                // test.
                if (read_len != rec_len_target)
                {
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    if (mode_ != -1)
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x52
                    || usb_recv_frame[3] != 0x09)
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                // With the length and header accepted, the last two bytes must be the trailer;
                // read_len equals 34 here, so these are indexes 32 and 33.
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                //计算crc
                byte[] temp = new byte[rec_len_target - 4];
                // The CRC covers the first 30 bytes (rec_len_target - 4). Its two result bytes
                // must match indexes 30 and 31 in that order.
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = usb_recv_frame[i];
                }
                byte[] crcbyt = CRC.CRC16(temp);
                if (crcbyt[0] != usb_recv_frame[rec_len_target - 4] || crcbyt[1] != usb_recv_frame[rec_len_target - 3])
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("CRC校验失败.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "CRC校验失败.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                // The model name occupies indexes 4 to 19 and ends at the first zero byte; a name
                // using all 16 bytes has no terminator and is taken whole.
                byte[] model_byt_temp = new byte[16];
                for (int i = 0; i < model_byt_temp.Length; i++)
                {
                    model_byt_temp[i] = usb_recv_frame[4 + i];
                }
                int len_get = 0;
                // Example: model bytes 'A', 'B', '1', 0, ... give len_get 3 and the name "AB1".
                for (int i = 0; i < model_byt_temp.Length; i++)
                {
                    if (model_byt_temp[i] == 0)
                    {
                        break;
                    }
                    len_get++;
                }
                byte[] model_byt = new byte[len_get];
                for (int i = 0; i < model_byt.Length; i++)
                {
                    model_byt[i] = model_byt_temp[i];
                }
                // A fixed prefix is added in front of the decoded name before it is shown.
                string model_str = "ZALDETEC-" + System.Text.Encoding.ASCII.GetString(model_byt);
                this.Invoke(new EventHandler(delegate
                {
                    lb_model.Text = model_str;
                }));
                // Isolation support is decided from the model text alone; UtilParam.IS_ISO stays
                // as set here until the next info read, and btn_open_Isolation_set_Click refuses
                // when it is false.
                if (model_str.IndexOf("6502") != -1)
                {
                    UtilParam.IS_ISO = true;
                }
                else
                {
                    UtilParam.IS_ISO = false;
                }



                // The column title is reset to its designer text on each read.
                this.Invoke(new EventHandler(delegate
                {
                    lb_change_title.Text = "速率/主从";
                }));


                //获取此设备的固件版本
                byte[] firmware_version_byt_temp = new byte[4];
                // The version is the text at indexes 20 to 23, cut at the first zero, followed by
                // the hex rendering of indexes 24 to 27 in parentheses. Text bytes "V1.0" give
                // "V1.0(" + hex + ")".
                for (int i = 0; i < firmware_version_byt_temp.Length; i++)
                {
                    firmware_version_byt_temp[i] = usb_recv_frame[20 + i];
                }
                len_get = 0;
                for (int i = 0; i < firmware_version_byt_temp.Length; i++)
                {
                    if (firmware_version_byt_temp[i] == 0)
                    {
                        break;
                    }
                    len_get++;
                }
                byte[] firmware_version_byt = new byte[len_get];
                for (int i = 0; i < firmware_version_byt.Length; i++)
                {
                    firmware_version_byt[i] = firmware_version_byt_temp[i];
                }
                byte[] firmware_version_byt_temp2 = new byte[4];
                for (int i = 0; i < firmware_version_byt_temp2.Length; i++)
                {
                    firmware_version_byt_temp2[i] = usb_recv_frame[24 + i];
                }
                string ver_str = System.Text.Encoding.ASCII.GetString(firmware_version_byt) + "(" + Util.ByteToHexStr(firmware_version_byt_temp2, firmware_version_byt_temp2.Length) + ")";
                this.Invoke(new EventHandler(delegate
                {
                    lb_version.Text = ver_str;
                }));

                // Port counts come from indexes 28 and 29. The sum decides how many rows are read.
                // Above 8 the device counts as IS_24_DEV: 8 + 16 = 24 sets it, 4 + 4 = 8 does not.
                UtilParam.T1_QTY = usb_recv_frame[28];
                UtilParam.NET_QTY = usb_recv_frame[29];
                UtilParam.IS_24_DEV = false;
                if ((UtilParam.T1_QTY + UtilParam.NET_QTY) > 8)
                {
                    UtilParam.IS_24_DEV = true;
                }


                // After a save (mode_ 1) only the ports in save_Info_set_list are read back, so
                // the other rows keep what they showed.
                if (mode_ == 1)
                {
                    for (int i = 0; i < save_Info_set_list.Count; i++)
                    {
                        // update_index is read from the saved entry before get_vlan_info replaces
                        // Info_Set_arr[port_index] with a new object.
                        int port_index = save_Info_set_list[i].update_index;
                        int result_flag = get_vlan_info(port_index);
                        if (result_flag == 0)
                        {
                            // If one port fails, every row is hidden along with that port's speed
                            // panel; the user has to read the device again to see the rows.
                            for (int j = 0; j < panels_arr.Length; j++)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    panels_arr[j].Visible = false;
                                    p_speed_slave_arr[port_index].Visible = false;
                                }));
                            }
                            UtilParam.is_working = 0;
                            return;
                        }
                        // Setting SelectedIndex from code does not raise SelectionChangeCommitted,
                        // so the handler is called directly to set which boxes are enabled for the
                        // mode just read.
                        this.Invoke(new EventHandler(delegate
                        {
                            vlan_mode_SelectionChangeCommitted(vlanMode_comboBoxes_arr[port_index], null);
                            panels_arr[port_index].Visible = true;
                        }));

                        this.Invoke(new EventHandler(delegate
                        {
                            buttons_iso[port_index].Visible = false;
                        }));


                        // On IS_24_DEV devices the speed/master-slave panel appears only from
                        // index T1_QTY on; with T1_QTY 8, CH9 and later get it.
                        if (UtilParam.IS_24_DEV)
                        {
                            if (port_index >= UtilParam.T1_QTY)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    p_speed_slave_arr[port_index].Visible = true;
                                }));
                            }
                        }
                    }
                }
                else
                {

                    // All 32 rows are hidden first, so a device with fewer ports than an earlier
                    // one leaves no stale rows visible.
                    for (int i = 0; i < panels_arr.Length; i++)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            panels_arr[i].Visible = false;
                            p_speed_slave_arr[i].Visible = false;
                        }));
                    }
                    // More than 32 ports cannot fit the fixed 32-slot arrays, so the read stops
                    // here.
                    if ((UtilParam.T1_QTY + UtilParam.NET_QTY) > 32)
                    {
                        write_lb_status_delegate("端口数量过大.", System.Drawing.Color.Red);
                        UtilParam.is_working = 0;
                        return;
                    }
                    // Ports are read one at a time, each a full request and wait, in index order
                    // from 0.
                    for (int i = 0; i < (UtilParam.T1_QTY + UtilParam.NET_QTY); i++)
                    {
                        int result_flag = get_vlan_info(i);
                        // A failure hides all rows; unlike the mode_ 1 branch, the speed panels
                        // keep their current visibility.
                        if (result_flag == 0)
                        {
                            for (int j = 0; j < panels_arr.Length; j++)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    panels_arr[j].Visible = false;
                                }));
                            }
                            UtilParam.is_working = 0;
                            return;
                        }
                        this.Invoke(new EventHandler(delegate
                        {
                            vlan_mode_SelectionChangeCommitted(vlanMode_comboBoxes_arr[i], null);


                            panels_arr[i].Visible = true;
                        }));


                        this.Invoke(new EventHandler(delegate
                        {
                            buttons_iso[i].Visible = false;
                        }));



                        if (UtilParam.IS_24_DEV)
                        {
                            if (i >= UtilParam.T1_QTY)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    p_speed_slave_arr[i].Visible = true;
                                }));
                            }
                        }
                    }
                }

                // The slave ID box is reset to "..." before reading, so a failed read leaves text
                // that Convert.ToByte rejects and a later save stops with an ID error.
                this.Invoke(new EventHandler(delegate
                {
                    txt_slaveId.Text = "...";
                }));
                bool get_flag = getSlaveId();
                if (!get_flag)//失败
                {
                    write_lb_status_delegate("读取从站ID失败.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "读取从站ID失败.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }

                // The closing message depends on which action started this read; any other mode_
                // value ends without a final message.
                if (mode_ == 0 || mode_ == -1)
                {
                    write_lb_status_delegate("获取数据完成.", System.Drawing.Color.Blue);
                }
                else if (mode_ == 1)
                {
                    write_lb_status_delegate("设置完成.", System.Drawing.Color.Blue);
                }
                else if (mode_ == 2)
                {
                    write_lb_status_delegate("恢复出厂完成.", System.Drawing.Color.Blue);
                }
                UtilParam.is_working = 0;
                return;

            }
            catch (Exception ex)
            {
                // Any error shows a generic failure message; the code below then clears
                // is_working.
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "获取失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                add_debug_rec(Util.getTime(), "获取失败，异常中断.", System.Drawing.Color.Red);

            }
            // Reached only after the catch block, because every path inside the try returns.
            UtilParam.is_working = 0;
            return;
        }
        /// <summary>
        /// Sends the 7-byte slave ID request and expects a 7-byte reply with the same header. No
        /// CRC is checked. The ID is the byte just before the trailer, index 4. A reply whose byte
        /// 4 is 5 puts "5" in txt_slaveId. Returns false on any failure.
        /// </summary>
        public bool getSlaveId()
        {
            bool result_flag;
            try
            {
                byte[] bytes = new byte[7];
                bytes[0] = 0x68;
                bytes[1] = 0x3A;
                bytes[2] = 0x52;
                bytes[3] = 0x11;
                bytes[4] = 0x00;
                bytes[5] = 0x45;
                bytes[6] = 0x2E;
                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "获取信息Tx:" + hex_send_str, System.Drawing.Color.Black);

                if (mode_ != -1)
                {
                    write_lb_status_delegate("获取中...", System.Drawing.Color.Gray);
                }

                int rec_len_target = 7;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "获取信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    // is_working is cleared here too, though get_set_info_m also clears it after a
                    // false result.
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }
                if (read_len != rec_len_target)
                {
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    if (mode_ != -1)
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x52
                    || usb_recv_frame[3] != 0x11)
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }

                // read_len is 7 at this point, so read_len - 3 is index 4.
                int slaveId = usb_recv_frame[read_len - 3];

                this.Invoke(new EventHandler(delegate
                {
                    txt_slaveId.Text = slaveId + "";

                }));
                result_flag = true;

            }
            catch (Exception ex)
            {
                result_flag = false;

            }
            return result_flag;
        }

        /// <summary>
        /// Differs from getSlaveId's request only in byte 2 and in carrying the new ID in byte 4.
        /// The box is then set from the ID echoed in the reply, so it shows what the device
        /// reported rather than what was typed.
        /// </summary>
        public bool setSlaveId(byte slaveid)
        {
            bool result_flag;
            try
            {
                byte[] bytes = new byte[7];
                bytes[0] = 0x68;
                bytes[1] = 0x3A;
                bytes[2] = 0x57;
                bytes[3] = 0x11;
                bytes[4] = slaveid;
                bytes[5] = 0x45;
                bytes[6] = 0x2E;
                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "保存SlaveId Tx:" + hex_send_str, System.Drawing.Color.Black);

                if (mode_ != -1)
                {
                    write_lb_status_delegate("保存中...", System.Drawing.Color.Gray);
                }

                int rec_len_target = 7;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "保存SlaveId RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }
                if (read_len != rec_len_target)
                {
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    if (mode_ != -1)
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x57
                    || usb_recv_frame[3] != 0x11)
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    if (mode_ != -1)
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = false;
                    return result_flag;
                }

                // The echoed ID at index 4 is displayed; it is not compared with slaveid.
                int slaveId = usb_recv_frame[read_len - 3];

                this.Invoke(new EventHandler(delegate
                {
                    txt_slaveId.Text = slaveId + "";

                }));
                result_flag = true;

            }
            catch (Exception ex)
            {
                result_flag = false;

            }
            return result_flag;
        }


        /// <summary>
        /// Reads one port's settings and writes them into Info_Set_arr and that port's row
        /// controls. Returns 1 on success and 0 on failure; each failure also shows a status
        /// message and clears is_working.
        /// </summary>
        public int get_vlan_info(int port_index)
        {
            int result_flag;
            byte model = 0x00;
            try
            {
                // The request carries the port index in byte 4 and a zero in byte 5. A port index
                // above 255 would be truncated by the byte cast, but callers stay below 32.
                byte[] bytes = new byte[8];
                bytes[0] = 0x68;
                bytes[1] = 0x3A;
                bytes[2] = 0x52;
                bytes[3] = 0x0A;
                bytes[4] = (byte)port_index;
                bytes[5] = model;
                bytes[6] = 0x45;
                bytes[7] = 0x2E;

                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "Tx:" + hex_send_str, System.Drawing.Color.Black);

                // 81 bytes = 4 header + 1 byte at index 4 + 4 status bytes + 2 PVID + 2 untag + 64
                // tag + 2 CRC + 2 trailer. This holds when vlan_id and vlan_untag are 2 bytes and
                // vlan_tag 64, the sizes set_vlan_info writes.
                int rec_len_target = 81;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "Rx:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN), System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                // Unlike the other requests, failures here always write the status label, even
                // when mode_ is -1.
                if (read_len == 0)//没有收到设备的回传值
                {
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (read_len != rec_len_target)
                {
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x52
                    || usb_recv_frame[3] != 0x0A)
                {
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                // With read_len 81, the trailer is checked at indexes 79 and 80.
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                //计算crc
                byte[] temp = new byte[rec_len_target - 4];
                // The CRC covers the first 77 bytes and must match indexes 77 and 78.
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = usb_recv_frame[i];
                }
                byte[] crcbyt = CRC.CRC16(temp);
                if (crcbyt[0] != usb_recv_frame[rec_len_target - 4] || crcbyt[1] != usb_recv_frame[rec_len_target - 3])
                {
                    write_lb_status_delegate("CRC校验失败.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }

                // A new object replaces the port's entry, so references kept elsewhere, such as in
                // save_Info_set_list, still point to the previous object.
                Info_Set_arr[port_index] = new Info_Set();
                int rec_index = 0;
                // Parsing starts at index 5; index 4 is not read. rec_index advances one byte per
                // field, so speed, master/slave, connection status and port type come from indexes
                // 5 to 8.
                Info_Set_arr[port_index].speed = usb_recv_frame[5 + rec_index++];
                Info_Set_arr[port_index].ms_status = usb_recv_frame[5 + rec_index++];
                Info_Set_arr[port_index].con_status = usb_recv_frame[5 + rec_index++];
                Info_Set_arr[port_index].port_type = usb_recv_frame[5 + rec_index++];
                string speed_str = "";
                // Speed codes 1 and 2 map to the two labels; 0 and any other value give an empty
                // label.
                if (Info_Set_arr[port_index].speed == 0)
                {
                    speed_str = "";
                }
                else if (Info_Set_arr[port_index].speed == 1)
                {
                    speed_str = "百兆";
                }
                else if (Info_Set_arr[port_index].speed == 2)
                {
                    speed_str = "千兆";
                }
                else
                {
                    speed_str = "";
                }
                this.Invoke(new EventHandler(delegate
                {
                    lb_speed_arr[port_index].Text = speed_str;

                }));
                string ms_status_str = "";
                // Codes 0, 1 and 2 become "Slave", "Master" and "Auto"; anything else shows
                // nothing.
                if (Info_Set_arr[port_index].ms_status == 0)
                {
                    ms_status_str = "Slave";
                }
                else if (Info_Set_arr[port_index].ms_status == 1)
                {
                    ms_status_str = "Master";
                }
                else if (Info_Set_arr[port_index].ms_status == 2)
                {
                    ms_status_str = "Auto";
                }
                else
                {
                    ms_status_str = "";
                }
                this.Invoke(new EventHandler(delegate
                {
                    lb_slave_arr[port_index].Text = ms_status_str;

                }));


                // The port type becomes the index in the two-item mode combo box, so only 0
                // (access) and 1 (trunk) are accepted.
                if (Info_Set_arr[port_index].port_type > 1)
                {
                    write_lb_status_delegate("端口类型 超出范围.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                this.Invoke(new EventHandler(delegate
                {
                    vlanMode_comboBoxes_arr[port_index].SelectedIndex = Info_Set_arr[port_index].port_type;
                }));

                int vlan_id = 0;
                int vlanuntag = 0;
                // The PVID follows at indexes 9 and 10, high byte first: 0x00 0x64 gives 100.
                for (int i = 0; i < Info_Set_arr[port_index].vlan_id.Length; i++)
                {
                    Info_Set_arr[port_index].vlan_id[i] = usb_recv_frame[5 + rec_index++];
                }
                vlan_id = (Info_Set_arr[port_index].vlan_id[0] << 8) + Info_Set_arr[port_index].vlan_id[1];
                if (vlan_id > 65535)
                {
                    write_lb_status_delegate("Vlan Id 超出范围.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                this.Invoke(new EventHandler(delegate
                {
                    // Setting the PVID text raises pvid_TextChanged, which copies it into the
                    // untag box; the untag value from the reply is written a few lines later and
                    // replaces that copy.
                    pvid_textBoxes_arr[port_index].Text = vlan_id + "";
                }));

                // The untag VLAN follows at indexes 11 and 12, high byte first.
                for (int i = 0; i < Info_Set_arr[port_index].vlan_untag.Length; i++)
                {
                    Info_Set_arr[port_index].vlan_untag[i] = usb_recv_frame[5 + rec_index++];
                }
                vlanuntag = (Info_Set_arr[port_index].vlan_untag[0] << 8) + Info_Set_arr[port_index].vlan_untag[1];
                if (vlanuntag > 65535)
                {
                    write_lb_status_delegate("Vlan untag 超出范围.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                this.Invoke(new EventHandler(delegate
                {
                    vlan_untag_textBoxes_arr[port_index].Text = vlanuntag + "";
                }));

                // The 64 tag bytes follow from index 13, forming 32 big-endian values.
                for (int i = 0; i < Info_Set_arr[port_index].vlan_tag.Length; i++)
                {
                    Info_Set_arr[port_index].vlan_tag[i] = usb_recv_frame[5 + rec_index++];
                }

                int get_vlan_tag_val = 0;
                string vlan_tag_str = "";
                // Tags are rebuilt as space-separated text, skipping zero pairs wherever they
                // occur. Bytes 00 0A 00 00 00 14 give "10 20 ", with a trailing space.
                for (int i = 0; i < Info_Set_arr[port_index].vlan_tag.Length;)
                {
                    // C# evaluates left to right, so the first i++ reads the high byte and the
                    // second the low byte.
                    get_vlan_tag_val = (Info_Set_arr[port_index].vlan_tag[i++] << 8) + (Info_Set_arr[port_index].vlan_tag[i++]);
                    if (get_vlan_tag_val == 0)
                    {
                        continue;
                    }
                    vlan_tag_str += get_vlan_tag_val + " ";
                }
                this.Invoke(new EventHandler(delegate
                {
                    vlan_tag_textBoxes_arr[port_index].Text = vlan_tag_str + "";
                }));

                // This message is written after every port, so during a multi-port read it changes
                // only at the end.
                write_lb_status_delegate("获取配置中..", System.Drawing.Color.Gray);

                result_flag = 1;

            }
            catch (Exception ex)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "获取失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                result_flag = 0;

            }
            return result_flag;
        }
        /// <summary>
        /// Copies the port's snapshot back into Info_Set_arr, element by element into the existing
        /// arrays. If either slot is null, the first line throws and the error is swallowed, so
        /// nothing changes. Arrays shared between ports, as assigned in the all-CH1 save path,
        /// change for every port that holds them.
        /// </summary>
        public void recovery_data(int port_index)
        {

            try
            {
                Info_Set_arr[port_index].port_type = Info_Set_Old_arr[port_index].port_type;
                for (int i = 0; i < Info_Set_arr[port_index].vlan_id.Length; i++)
                {
                    Info_Set_arr[port_index].vlan_id[i] = Info_Set_Old_arr[port_index].vlan_id[i];
                }
                for (int i = 0; i < Info_Set_arr[port_index].vlan_untag.Length; i++)
                {
                    Info_Set_arr[port_index].vlan_untag[i] = Info_Set_Old_arr[port_index].vlan_untag[i];
                }
                for (int i = 0; i < Info_Set_arr[port_index].vlan_tag.Length; i++)
                {
                    Info_Set_arr[port_index].vlan_tag[i] = Info_Set_Old_arr[port_index].vlan_tag[i];
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Restores ports 0 to last_index after btn_save_Click stops on an invalid value, so the
        /// next save compares against the values read from the device again.
        /// </summary>
        public void recovery_data_to(int last_index)
        {
            // Ports 0 to last_index are restored, including the port whose value failed, since its
            // fields may already have been overwritten.
            for (int i = 0; i <= last_index; i++)
            {
                recovery_data(i);
            }
        }

        /// <summary>
        /// Writes one port's settings. The 81-byte frame mirrors get_vlan_info's reply, with the
        /// port index in byte 4. It expects an 8-byte reply whose byte 4 is 1. Any failure calls
        /// recovery_data, so Info_Set_arr for this port returns to the snapshot. Returns 1 on
        /// success and 0 on failure.
        /// </summary>
        public int set_vlan_info(int port_index, Info_Set info_Set)
        {
            int result_flag;
            try
            {
                byte[] bytes = new byte[81];

                int index = 0;
                bytes[index++] = 0x68;
                bytes[index++] = 0x3A;
                bytes[index++] = 0x57;
                bytes[index++] = 0x0A;
                // The port index goes in byte 4, where the read request also puts it.
                bytes[index++] = (byte)port_index;

                bytes[index++] = info_Set.speed;
                bytes[index++] = info_Set.ms_status;
                bytes[index++] = info_Set.con_status;
                bytes[index++] = info_Set.port_type;

                bytes[index++] = info_Set.vlan_id[0];
                bytes[index++] = info_Set.vlan_id[1];

                bytes[index++] = info_Set.vlan_untag[0];
                bytes[index++] = info_Set.vlan_untag[1];
                // Exactly 64 tag bytes are copied, so vlan_tag must hold at least 64 bytes;
                // btn_save_Click always creates it with that size.
                for (int i = 0; i < 64; i++)
                {
                    bytes[index++] = info_Set.vlan_tag[i];
                }
                // CRC16_Method_4 receives the whole 81-byte array, whose last four bytes are still
                // zero at this point. The two result bytes go at indexes 77 and 78.
                byte[] bytescrc = CRC.CRC16_Method_4(bytes);
                bytes[index++] = bytescrc[0];
                bytes[index++] = bytescrc[1];

                bytes[index++] = 0x45;
                bytes[index++] = 0x2E;

                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "设置信息Tx:" + hex_send_str, System.Drawing.Color.Black);

                // The write reply is only 8 bytes: header, a result flag at index 4, two more
                // bytes and the trailer.
                int rec_len_target = 8;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "设置信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                // Every failure path below first restores the port from Info_Set_Old_arr, then
                // reports and clears is_working.
                if (read_len == 0)//没有收到设备的回传值
                {
                    recovery_data(port_index);
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (read_len != rec_len_target)
                {
                    recovery_data(port_index);
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;

                    return result_flag;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x57
                    || usb_recv_frame[3] != 0x0A)
                {
                    recovery_data(port_index);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    recovery_data(port_index);
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;

                    return result_flag;
                }
                // A well-formed reply whose flag byte is anything but 1 counts as a refused write
                // and rolls the port back like the other failures.
                if (usb_recv_frame[4] != 0x01)
                {
                    recovery_data(port_index);
                    add_debug_rec(Util.getTime(), "保存失败,标志位返回失败.", System.Drawing.Color.Red);
                    write_lb_status_delegate("保存失败.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;

                    return result_flag;
                }

                // The status alternates between "." and ".." by port parity, so the text visibly
                // changes after each port is written.
                string points_ = ".";
                if (port_index % 2 == 0)
                {
                    points_ = "..";
                }
                write_lb_status_delegate("更新数据中" + points_, System.Drawing.Color.Orange);
                result_flag = 1;

            }
            catch (Exception ex)
            {
                recovery_data(port_index);
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "获取失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                add_debug_rec(Util.getTime(), "获取失败，异常中断.", System.Drawing.Color.Red);
                result_flag = 0;
            }
            return result_flag;
        }

        /// <summary>
        /// Last saving progress reported by the device, from 0 to 1. set_info_m resets it to 0 and
        /// loops until it equals exactly 1.
        /// </summary>
        double progress_p = 0;
        /// <summary>
        /// Selects the status behaviour of the shared request methods: -1 quiet read after
        /// connecting, 0 plain read or save, 1 read-back after a save, 2 read-back after a factory
        /// reset.
        /// </summary>
        int mode_ = 0;
        /// <summary>
        /// Asks for saving progress. The 8-byte reply carries the total at index 4 and the current
        /// step at index 5, both unsigned bytes. Their ratio is shown as a percentage and stored in
        /// progress_p only when the reply passes every check.
        /// </summary>
        public int set_vlan_info_special_progress()
        {
            int result_flag;

            try
            {
                byte[] bytes = new byte[8];
                int index = 0;
                bytes[index++] = 0x68;
                bytes[index++] = 0x3A;
                bytes[index++] = 0x52;
                bytes[index++] = 0x0F;
                bytes[index++] = 0x00;
                bytes[index++] = 0x00;
                bytes[index++] = 0x45;
                bytes[index++] = 0x2E;

                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "设置特殊信息Tx:" + hex_send_str, System.Drawing.Color.Black);

                int rec_len_target = 8;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "设置特殊信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (read_len != rec_len_target)
                {
                    write_lb_status_delegate("返回长度异常 .", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:返回长度异常 .", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x52
                    || usb_recv_frame[3] != 0x0F)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }


                // A total of 0 makes the double division give infinity or NaN instead of throwing,
                // and progress_p then never equals 1.
                int total = usb_recv_frame[4];
                int current = usb_recv_frame[5];

                double progress_ = (double)current / total;
                // Rounding to three places makes current equal to total give exactly 1.0, which
                // set_info_m tests for. Total 24 with current 6 gives 0.25, shown as 25%; 2 of 3
                // gives 0.667, about 66.7%.
                progress_ = Math.Round(progress_, 3);
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "保存配置中，进度：" + progress_ * 100 + "%";
                    lb_status.ForeColor = System.Drawing.Color.Blue;
                }));

                progress_p = progress_;
                result_flag = 1;

            }
            catch (Exception ex)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "设置失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                add_debug_rec(Util.getTime(), "设置失败，异常中断.", System.Drawing.Color.Red);
                result_flag = 0;
            }
            return result_flag;
        }




        /// <summary>
        /// Sends the 8-byte command with a zero payload that set_info_m issues after all port
        /// writes on IS_24_DEV devices. Only the reply's length, header and trailer are checked.
        /// Returns 1 or 0.
        /// </summary>
        public int set_vlan_info_special()
        {
            int result_flag;
            try
            {
                byte[] bytes = new byte[8];
                int index = 0;
                bytes[index++] = 0x68;
                bytes[index++] = 0x3A;
                bytes[index++] = 0x57;
                bytes[index++] = 0x0D;
                bytes[index++] = 0x00;
                bytes[index++] = 0x00;
                bytes[index++] = 0x45;
                bytes[index++] = 0x2E;

                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "设置特殊信息Tx:" + hex_send_str, System.Drawing.Color.Black);

                int rec_len_target = 8;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "设置特殊信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (read_len != rec_len_target)
                {
                    write_lb_status_delegate("返回长度异常 .", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:返回长度异常 .", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x57
                    || usb_recv_frame[3] != 0x0D)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }

                result_flag = 1;

            }
            catch (Exception ex)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "设置失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                add_debug_rec(Util.getTime(), "设置失败，异常中断.", System.Drawing.Color.Red);
                result_flag = 0;
            }
            return result_flag;
        }

        /// <summary>
        /// Sends the port, speed code and master/slave code in a 10-byte frame with a zero byte
        /// before the trailer. Success needs a 10-byte reply with the matching header and trailer.
        /// Returns 1 or 0 and does not update the labels; the string overload below does that.
        /// </summary>
        public int set_speed_slave(byte port_index, byte speed, byte slave)
        {
            int result_flag;
            try
            {
                byte[] bytes = new byte[10];
                int index = 0;
                bytes[index++] = 0x68;
                bytes[index++] = 0x3A;
                bytes[index++] = 0x57;
                bytes[index++] = 0x0E;
                bytes[index++] = port_index;
                bytes[index++] = speed;
                bytes[index++] = slave;
                bytes[index++] = 0x00;
                bytes[index++] = 0x45;
                bytes[index++] = 0x2E;

                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "设置主从Tx:" + hex_send_str, System.Drawing.Color.Black);

                int rec_len_target = 10;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "设置信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN), System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (read_len != rec_len_target)
                {
                    write_lb_status_delegate("返回长度异常 .", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:返回长度异常 .", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x57
                    || usb_recv_frame[3] != 0x0E)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    result_flag = 0;
                    return result_flag;
                }

                result_flag = 1;

            }
            catch (Exception ex)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "设置失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                add_debug_rec(Util.getTime(), "设置失败，异常中断.", System.Drawing.Color.Red);
                result_flag = 0;
            }
            return result_flag;
        }
        /// <summary>
        /// Only sets the row's speed and master/slave label texts. There is no Invoke, so it must
        /// be called on the UI thread. A port index of 32 or more throws inside the try and shows
        /// the failure message.
        /// </summary>
        public void set_speed_slave(byte port_index, string speed, string slave)
        {
            try
            {

                lb_speed_arr[port_index].Text = speed;
                lb_slave_arr[port_index].Text = slave;
            }
            catch (Exception)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "设置失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                add_debug_rec(Util.getTime(), "设置失败，异常中断.", System.Drawing.Color.Red);

            }
        }



        /// <summary>
        /// Same as btn_get_info_Click but with mode_ -1, so the read after connecting shows only
        /// its final result. mode_ is set before the guards, so even a refused call leaves it at
        /// -1.
        /// </summary>
        public void init_get_info()
        {
            try
            {
                mode_ = -1;
                if (UtilParam.CONSTATUS == 0)
                {
                    write_lb_status_delegate("连接未打开.", System.Drawing.Color.Red);
                    return;
                }
                if (UtilParam.is_working == 1)
                {
                    write_lb_status_delegate("工作中,请稍后再试.", System.Drawing.Color.Gray);
                    return;
                }
                write_lb_status_delegate("", System.Drawing.Color.Blue);
                UtilParam.is_working = 1;
                mode_ = -1;
                Thread thread = new Thread(new ThreadStart(get_set_info_m));
                thread.Start();
            }
            catch (Exception)
            {
                write_lb_status_delegate("异常.", System.Drawing.Color.Blue);
            }
        }

        /// <summary>
        /// Starts a plain device read (mode_ 0) on a new thread. It needs an open connection and no
        /// other operation running, and it sets is_working to 1 before the thread starts so a
        /// second click is refused.
        /// </summary>
        private void btn_get_info_Click(object sender, EventArgs e)
        {
            try
            {
                if (UtilParam.CONSTATUS == 0)
                {
                    write_lb_status_delegate("连接未打开.", System.Drawing.Color.Red);
                    return;
                }
                if (UtilParam.is_working == 1)
                {
                    write_lb_status_delegate("工作中,请稍后再试.", System.Drawing.Color.Gray);
                    return;
                }
                write_lb_status_delegate("", System.Drawing.Color.Blue);
                UtilParam.is_working = 1;
                mode_ = 0;
                Thread thread = new Thread(new ThreadStart(get_set_info_m));
                thread.Start();
            }
            catch (Exception)
            {
                write_lb_status_delegate("异常.", System.Drawing.Color.Blue);
            }
        }

        /// <summary>
        /// Connects when disconnected and disconnects otherwise; refused while an operation is
        /// running.
        /// </summary>
        private void btn_con_Click(object sender, EventArgs e)
        {
            try
            {
                if (UtilParam.is_working == 1)
                {
                    write_lb_status_delegate("工作中,请稍后再试.", System.Drawing.Color.Gray);
                    return;
                }
                if (UtilParam.CONSTATUS == 0)
                {
                    con_dev();
                }
                else
                {
                    // Disconnecting closes the port and lets the user change or refresh the port
                    // list again; the receive loop goes idle once the port is closed.
                    lb_status.Text = "";
                    if (UtilParam.serialPort != null)
                    {
                        UtilParam.serialPort.Close();

                    }
                    cm_serialport.Enabled = true;
                    pictureBox_reflash.Enabled = true;
                    btn_con.Text = "开始连接";
                    btn_con.BackColor = System.Drawing.Color.Gainsboro;
                    UtilParam.CONSTATUS = 0;


                }
                // CONSTATUS is 1 here only after a successful connect, which immediately triggers
                // a quiet device read.
                if (UtilParam.CONSTATUS == 1)
                {
                    init_get_info();
                }
            }
            catch (Exception ex)
            {
                write_lb_status_delegate("异常：" + ex.Message, System.Drawing.Color.Blue);
            }

        }




        /// <summary>
        /// Saves the selected port and upgrade path as two "key:value" lines, the format the
        /// constructor reads back. Then it ends the whole process.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {

            try
            {
                //往固定路径里面的txt中写入本地文件的路径
                string syscfg_str = "cm_serialport:" + cm_serialport.Text + "\n" + "upg_file_url:" + UtilParam.upg_file_url + "";
                // Both branches use FileMode.Create, which truncates an existing file. The second
                // branch's WriteLine adds a trailing newline, which the reader treats as end of
                // input.
                if (!File.Exists(UtilParam.Local_Connection_Information_Folder_URL))
                {
                    FileStream fs1 = new FileStream(UtilParam.Local_Connection_Information_Folder_URL, FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fs1);
                    sw.Write(syscfg_str);
                    sw.Close();
                    fs1.Flush();
                    fs1.Close();

                }
                else
                {
                    FileStream fs1 = new FileStream(UtilParam.Local_Connection_Information_Folder_URL, FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fs1);
                    sw.WriteLine(syscfg_str);
                    sw.Close();
                    fs1.Close();
                }
            }
            catch (Exception)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "写入配置信息失败.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
            }

            // recv_thread is a foreground thread in an endless loop, so the process would stay alive
            // after the form closes. Kill ends it together with any worker threads.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Rebuilds the port list and selects its first entry. The icon is disabled while
        /// connected, so the list cannot change under an open port.
        /// </summary>
        private void pictureBox_reflash_Click(object sender, EventArgs e)
        {
            try
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "";
                    lb_status.ForeColor = System.Drawing.Color.Blue;
                }));

                cm_serialport.Items.Clear();
                string[] ports = System.IO.Ports.SerialPort.GetPortNames();
                foreach (string item in ports)//列出所有可用的串口
                {
                    cm_serialport.Items.Add(item);
                }
                if (ports.Length != 0)
                {
                    cm_serialport.SelectedIndex = 0;

                }
                else
                {
                    cm_serialport.Text = "";
                }
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "刷新串口完成";
                    lb_status.ForeColor = System.Drawing.Color.Blue;
                }));
            }
            catch (Exception)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "刷新串口失败";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
            }
        }


        /// <summary>
        /// Save worker. It writes each queued port with a 200 ms gap and stops at the first
        /// failure. On IS_24_DEV devices it then sends the extra command and polls progress every 5
        /// s until it reaches 1. Next it writes the slave ID, and finally starts a read-back with
        /// mode_ 1. Only the failing port is restored by set_vlan_info; ports written before it
        /// keep their new values in Info_Set_arr.
        /// </summary>
        public void set_info_m()
        {
            mode_ = 0;
            for (int i = 0; i < save_Info_set_list.Count; i++)
            {
                int result_flag = set_vlan_info(save_Info_set_list[i].update_index, save_Info_set_list[i]);
                if (result_flag == 0)
                {
                    // update_index is zero-based and the message is one-based: index 3 reports
                    // CH4.
                    write_lb_status_delegate("保存CH" + (save_Info_set_list[i].update_index + 1) + "设置失败.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                Thread.Sleep(200);
            }
            if (UtilParam.IS_24_DEV)
            {
                int result_flag = set_vlan_info_special();
                if (result_flag == 0)
                {
                    write_lb_status_delegate("设置失败.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    // Here every queued port is restored from its snapshot, because the device
                    // step that follows the port writes did not succeed.
                    for (int i = 0; i < save_Info_set_list.Count; i++)
                    {
                        recovery_data(save_Info_set_list[i].update_index);
                    }
                    return;
                }
                // is_working stays 1 through the progress polling so no other operation can start.
                UtilParam.is_working = 1;
                progress_p = 0;
                while (true)
                {
                    result_flag = set_vlan_info_special_progress();
                    if (result_flag == 0)
                    {
                        write_lb_status_delegate("设置失败.", System.Drawing.Color.Red);
                        UtilParam.is_working = 0;
                        for (int i = 0; i < save_Info_set_list.Count; i++)
                        {
                            recovery_data(save_Info_set_list[i].update_index);
                        }
                        return;
                    }
                    // Exact equality works because progress_ is rounded, so current equal to total
                    // yields 1.0.
                    if (progress_p == 1)
                    {
                        break;
                    }
                    Thread.Sleep(5000);
                }
                UtilParam.is_working = 0;
            }
            write_lb_status_delegate("设置完成.", System.Drawing.Color.Blue);

            //从站设置
            UtilParam.is_working = 1;
            // The slave ID from txt_slaveId is written after the port settings; an invalid ID
            // stops the save before the read-back.
            bool setSlaveId_flag = setSlaveId_back();
            if (!setSlaveId_flag)
            {
                UtilParam.is_working = 0;
                write_lb_status_delegate("设置从站失败.", System.Drawing.Color.Red);
                return;
            }

            //恢复成可操作
            mode_ = 1;
            UtilParam.is_working = 1;
            Thread thread = new Thread(new ThreadStart(get_set_info_m));
            thread.Start();
            return;
        }

        /// <summary>
        /// Ports queued by btn_save_Click, each entry carrying its port in update_index. A new list
        /// is made on every save click, and get_set_info_m reads it in mode_ 1.
        /// </summary>
        List<Info_Set> save_Info_set_list = new List<Info_Set>();
        /// <summary>
        /// Validates the typed rows and queues ports for writing. With cb_isall_use_g1 checked,
        /// CH1's values are applied to every port after a confirmation. Otherwise only ports whose
        /// values differ from what was read are queued. If none differ, only the slave ID is saved.
        /// Invalid input stops with a message and restores the snapshots.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (UtilParam.CONSTATUS == 0)
                {
                    write_lb_status_delegate("连接未打开.", System.Drawing.Color.Red);
                    return;
                }
                if (UtilParam.is_working == 1)
                {
                    write_lb_status_delegate("工作中,请稍后再试.", System.Drawing.Color.Gray);
                    return;
                }
                // Port counts come from an earlier device read; before one they are 0 and nothing
                // can be saved.
                if ((UtilParam.NET_QTY + UtilParam.T1_QTY) == 0)
                {
                    write_lb_status_delegate("未识别到端口，请先读取信息获取端口.", System.Drawing.Color.Red);
                    return;
                }
                save_Info_set_list = new List<Info_Set>();
                if (cb_isall_use_g1.Checked)
                {
                    // Runs once, for CH1 only; its snapshot is the one restored if the user
                    // declines or a value is invalid.
                    for (int i = 0; i < 1; i++)
                    {
                        Info_Set_Old_arr[i] = new Info_Set();
                        Info_Set_Old_arr[i].port_type = Info_Set_arr[i].port_type;
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_id.Length; j++)
                        {
                            Info_Set_Old_arr[i].vlan_id[j] = Info_Set_arr[i].vlan_id[j];
                        }
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_untag.Length; j++)
                        {
                            Info_Set_Old_arr[i].vlan_untag[j] = Info_Set_arr[i].vlan_untag[j];
                        }
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_tag.Length; j++)
                        {
                            Info_Set_Old_arr[i].vlan_tag[j] = Info_Set_arr[i].vlan_tag[j];
                        }

                        // Combo index 0 (access) or 1 (trunk) becomes the port type sent to the
                        // device.
                        Info_Set_arr[i].port_type = (byte)vlanMode_comboBoxes_arr[i].SelectedIndex;
                        //vlan_id
                        try
                        {
                            // UInt16.Parse takes 0 to 65535; empty text, letters or "70000" throw
                            // and hit the catch. 4096 is accepted and stored as 0x10 0x00, while
                            // 4097 is rejected.
                            ushort int_16val = UInt16.Parse(pvid_textBoxes_arr[i].Text);
                            if (int_16val > 4096)
                            {
                                write_lb_status_delegate("CH" + (i + 1) + " PVid赋值错误,取值范围(0~4096).", System.Drawing.Color.Red);
                                return;
                            }
                            Info_Set_arr[i].vlan_id[0] = (byte)(int_16val >> 8);
                            Info_Set_arr[i].vlan_id[1] = (byte)(int_16val);
                        }
                        catch (Exception ex)
                        {
                            write_lb_status_delegate("CH" + (i + 1) + " PVid赋值错误或超出范围,取值范围(0~4096).", System.Drawing.Color.Red);
                            return;
                        }

                        //vlan_untag
                        try
                        {
                            ushort int_16val = UInt16.Parse(vlan_untag_textBoxes_arr[i].Text);
                            if (int_16val > 4096)
                            {
                                write_lb_status_delegate("CH" + (i + 1) + " Vlan Untag赋值错误,取值范围(0~4096).", System.Drawing.Color.Red);
                                return;
                            }
                            Info_Set_arr[i].vlan_untag[0] = (byte)(int_16val >> 8);
                            Info_Set_arr[i].vlan_untag[1] = (byte)(int_16val);
                        }
                        catch (Exception ex)
                        {
                            write_lb_status_delegate("CH" + (i + 1) + " Vlan Untag赋值错误或超出范围,取值范围(0~4096).", System.Drawing.Color.Red);
                            return;
                        }

                        List<int> vlan_tag_valus = new List<int>();
                        string[] vlan_tag_str_arr = vlan_tag_textBoxes_arr[i].Text.Split(' ');
                        // A fresh zeroed 64-byte array means unused slots stay 0, which
                        // get_vlan_info skips when it shows tags.
                        Info_Set_arr[i].vlan_tag = new byte[64];
                        for (int j = 0; j < vlan_tag_str_arr.Length; j++)
                        {
                            // Empty tokens from repeated or trailing spaces are skipped, but j
                            // still counts them. "10  20" gives tokens "10", "", "20": 10 goes to
                            // bytes 0-1, 20 to bytes 4-5, and bytes 2-3 stay zero.
                            if (vlan_tag_str_arr[j].Trim().Equals(""))
                            {
                                continue;
                            }
                            string vlan_tag_str = vlan_tag_str_arr[j];
                            try
                            {
                                ushort int_16val = UInt16.Parse(vlan_tag_str);
                                if (int_16val > 4096)
                                {
                                    write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误,取值范围(0~4096).", System.Drawing.Color.Red);
                                    return;
                                }

                                // A token index of 32 or more (byte offset 64 and up) is rejected,
                                // so at most 32 positions, empty ones included, fit.
                                if ((j * 2) > (Info_Set_arr[i].vlan_tag.Length - 1))
                                {
                                    write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误,超出最大组数.", System.Drawing.Color.Red);
                                    return;
                                }
                                Info_Set_arr[i].vlan_tag[j * 2] = (byte)(int_16val >> 8);
                                Info_Set_arr[i].vlan_tag[j * 2 + 1] = (byte)(int_16val);

                                // Each value is compared with the earlier values of the same row;
                                // "10 20 10" is rejected at the third token.
                                foreach (int item in vlan_tag_valus)
                                {
                                    if (item == int_16val)
                                    {
                                        write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误,值不能重复.", System.Drawing.Color.Red);
                                        return;
                                    }
                                }
                                vlan_tag_valus.Add(int_16val);

                            }
                            catch (Exception ex)
                            {
                                write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误或超出范围,取值范围(0~4096).", System.Drawing.Color.Red);
                                return;
                            }

                        }
                    }
                    // Declining restores only CH1 from its snapshot, since no other port was
                    // changed yet.
                    DialogResult rs = MessageBox.Show("全部端口将采用 CH1 端口的配置，确认要执行此操作吗？", "确认对话框",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (rs == DialogResult.Yes)
                    {
                        // port_type is copied as a value, but the three arrays are assigned, so
                        // every port's Info_Set shares CH1's arrays. Every port is queued whether
                        // or not it changed.
                        for (int i = 0; i < (UtilParam.NET_QTY + UtilParam.T1_QTY); i++)
                        {
                            Info_Set_arr[i].port_type = Info_Set_arr[0].port_type;
                            Info_Set_arr[i].vlan_id = Info_Set_arr[0].vlan_id;
                            Info_Set_arr[i].vlan_untag = Info_Set_arr[0].vlan_untag;
                            Info_Set_arr[i].vlan_tag = Info_Set_arr[0].vlan_tag;
                            Info_Set_arr[i].update_index = i;
                            save_Info_set_list.Add(Info_Set_arr[i]);
                        }
                    }
                    else
                    {
                        recovery_data(0);
                        return;
                    }
                }
                else
                {
                    // Each port is snapshotted and parsed in index order. A bad value restores
                    // ports 0 to i through recovery_data_to, so the earlier ports' overwritten
                    // fields are restored too.
                    int port_qty = (UtilParam.NET_QTY + UtilParam.T1_QTY);
                    for (int i = 0; i < port_qty; i++)
                    {
                        // The snapshot copies array contents into a new Info_Set, so later edits
                        // to Info_Set_arr do not reach it.
                        Info_Set_Old_arr[i] = new Info_Set();
                        Info_Set_Old_arr[i].port_type = Info_Set_arr[i].port_type;
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_id.Length; j++)
                        {
                            Info_Set_Old_arr[i].vlan_id[j] = Info_Set_arr[i].vlan_id[j];
                        }
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_untag.Length; j++)
                        {
                            Info_Set_Old_arr[i].vlan_untag[j] = Info_Set_arr[i].vlan_untag[j];
                        }
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_tag.Length; j++)
                        {
                            Info_Set_Old_arr[i].vlan_tag[j] = Info_Set_arr[i].vlan_tag[j];
                        }

                        Info_Set_arr[i].port_type = (byte)vlanMode_comboBoxes_arr[i].SelectedIndex;
                        //vlan_id
                        try
                        {
                            ushort int_16val = UInt16.Parse(pvid_textBoxes_arr[i].Text);
                            if (int_16val > 4096)
                            {
                                write_lb_status_delegate("CH" + (i + 1) + " PVid赋值错误,取值范围(0~4096).", System.Drawing.Color.Red);
                                recovery_data_to(i);
                                return;
                            }
                            Info_Set_arr[i].vlan_id[0] = (byte)(int_16val >> 8);
                            Info_Set_arr[i].vlan_id[1] = (byte)(int_16val);
                        }
                        catch (Exception ex)
                        {
                            write_lb_status_delegate("CH" + (i + 1) + " PVid赋值错误或超出范围,取值范围(0~4096).", System.Drawing.Color.Red);
                            recovery_data_to(i);
                            return;
                        }

                        //vlan_untag
                        try
                        {
                            ushort int_16val = UInt16.Parse(vlan_untag_textBoxes_arr[i].Text);
                            if (int_16val > 4096)
                            {
                                write_lb_status_delegate("CH" + (i + 1) + " Vlan Untag赋值错误,取值范围(0~4096).", System.Drawing.Color.Red);
                                recovery_data_to(i);
                                return;
                            }
                            Info_Set_arr[i].vlan_untag[0] = (byte)(int_16val >> 8);
                            Info_Set_arr[i].vlan_untag[1] = (byte)(int_16val);
                        }
                        catch (Exception ex)
                        {
                            write_lb_status_delegate("CH" + (i + 1) + " Vlan Untag赋值错误或超出范围,取值范围(0~4096).", System.Drawing.Color.Red);
                            recovery_data_to(i);
                            return;
                        }

                        List<int> vlan_tag_valus = new List<int>();
                        string[] vlan_tag_str_arr = vlan_tag_textBoxes_arr[i].Text.Split(' ');
                        Info_Set_arr[i].vlan_tag = new byte[64];
                        for (int j = 0; j < vlan_tag_str_arr.Length; j++)
                        {
                            if (vlan_tag_str_arr[j].Trim().Equals(""))
                            {
                                continue;
                            }
                            string vlan_tag_str = vlan_tag_str_arr[j];
                            try
                            {
                                ushort int_16val = UInt16.Parse(vlan_tag_str);
                                if (int_16val > 4096)
                                {
                                    write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误,取值范围(0~4096).", System.Drawing.Color.Red);
                                    recovery_data_to(i);
                                    return;
                                }

                                if ((j * 2) > (Info_Set_arr[i].vlan_tag.Length - 1))
                                {
                                    write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误,超出最大组数.", System.Drawing.Color.Red);
                                    recovery_data_to(i);
                                    return;
                                }
                                Info_Set_arr[i].vlan_tag[j * 2] = (byte)(int_16val >> 8);
                                Info_Set_arr[i].vlan_tag[j * 2 + 1] = (byte)(int_16val);

                                foreach (int item in vlan_tag_valus)
                                {
                                    if (item == int_16val)
                                    {
                                        write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误,值不能重复.", System.Drawing.Color.Red);
                                        recovery_data_to(i);
                                        return;
                                    }
                                }
                                vlan_tag_valus.Add(int_16val);

                            }
                            catch (Exception ex)
                            {
                                write_lb_status_delegate("CH" + (i + 1) + " Vlan tag赋值错误或超出范围,取值范围(0~4096).", System.Drawing.Color.Red);
                                recovery_data_to(i);
                                return;
                            }

                        }

                        // Change detection checks port type, then PVID, untag and tag bytes; the
                        // first difference queues the port and skips the rest. Ports with no
                        // difference are not written.
                        if (Info_Set_Old_arr[i].port_type != Info_Set_arr[i].port_type)
                        {
                            Info_Set_arr[i].update_index = i;
                            save_Info_set_list.Add(Info_Set_arr[i]);
                            continue;
                        }

                        bool isequls = true;
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_id.Length; j++)
                        {
                            if (Info_Set_Old_arr[i].vlan_id[j] != Info_Set_arr[i].vlan_id[j])
                            {
                                Info_Set_arr[i].update_index = i;
                                save_Info_set_list.Add(Info_Set_arr[i]);
                                isequls = false;
                                break;
                            }
                        }
                        if (!isequls)
                        {
                            continue;
                        }

                        isequls = true;
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_untag.Length; j++)
                        {
                            if (Info_Set_Old_arr[i].vlan_untag[j] != Info_Set_arr[i].vlan_untag[j])
                            {
                                Info_Set_arr[i].update_index = i;
                                save_Info_set_list.Add(Info_Set_arr[i]);
                                isequls = false;
                                break;
                            }
                        }
                        if (!isequls)
                        {
                            continue;
                        }

                        isequls = true;
                        for (int j = 0; j < Info_Set_Old_arr[i].vlan_tag.Length; j++)
                        {
                            if (Info_Set_Old_arr[i].vlan_tag[j] != Info_Set_arr[i].vlan_tag[j])
                            {
                                Info_Set_arr[i].update_index = i;
                                save_Info_set_list.Add(Info_Set_arr[i]);
                                isequls = false;
                                break;
                            }
                        }
                        if (!isequls)
                        {
                            continue;
                        }
                    }
                    // When nothing changed, only the slave ID is written, on its own worker, and
                    // no read-back follows.
                    if (save_Info_set_list.Count == 0)//不需要更新设置的话，就更新从站设置
                    {

                        write_lb_status_delegate("", System.Drawing.Color.Blue);
                        UtilParam.is_working = 1;
                        Thread thread = new Thread(new ThreadStart(setSlaveId_m));
                        thread.Start();
                        return;
                    }
                }


                // Reached by the all-CH1 path and by the per-port path when at least one port
                // changed.
                write_lb_status_delegate("", System.Drawing.Color.Blue);
                UtilParam.is_working = 1;
                Thread save_thread = new Thread(new ThreadStart(set_info_m));
                save_thread.Start();
            }
            catch (Exception)
            {
                write_lb_status_delegate("异常.", System.Drawing.Color.Red);
            }
        }


        /// <summary>
        /// Worker for saving the slave ID alone. The text is read through Invoke because the
        /// control belongs to the UI thread. It writes the ID with setSlaveId and clears is_working
        /// on every exit.
        /// </summary>
        public void setSlaveId_m()
        {
            try
            {
                byte setVal = 0;
                //获取要设置的值
                bool get_ok = false;
                this.Invoke(new EventHandler(delegate
                {
                    try
                    {
                        // get_ok is true when the parse succeeded. Convert.ToByte rejects text
                        // outside 0–255, such as "256" or "...".
                        setVal = Convert.ToByte(txt_slaveId.Text);
                        get_ok = true;
                    }
                    catch (Exception)
                    {
                        get_ok = false;
                    }
                }));
                if (!get_ok)
                {
                    UtilParam.is_working = 0;
                    write_lb_status_delegate("设置从站ID值错误，请检查.", System.Drawing.Color.Red);
                    return;
                }

                //调用设置
                bool setStatus = setSlaveId(setVal);
                if (setStatus)
                {
                    UtilParam.is_working = 0;
                    write_lb_status_delegate("保存完成.", System.Drawing.Color.Blue);
                }
                else
                {
                    UtilParam.is_working = 0;
                    write_lb_status_delegate("保存失败.", System.Drawing.Color.Red);
                }

            }
            catch (Exception ex)
            {
                UtilParam.is_working = 0;
                write_lb_status_delegate("保存失败.", System.Drawing.Color.Red);
            }
        }

        /// <summary>
        /// Same steps as setSlaveId_m, but it returns the result and leaves is_working to the
        /// caller, which is set_info_m.
        /// </summary>
        public bool setSlaveId_back()
        {
            bool result;
            try
            {
                byte setVal = 0;
                //获取要设置的值
                bool get_ok = false;
                // The parse runs on the UI thread inside Invoke; get_ok and setVal are read only
                // after Invoke returns.
                this.Invoke(new EventHandler(delegate
                {
                    try
                    {
                        setVal = Convert.ToByte(txt_slaveId.Text);
                        get_ok = true;
                    }
                    catch (Exception)
                    {
                        get_ok = false;
                    }
                }));
                if (!get_ok)
                {
                    write_lb_status_delegate("设置从站ID值错误，请检查.", System.Drawing.Color.Red);
                    result = false;
                    return result;
                }

                //调用设置
                bool setStatus = setSlaveId(setVal);
                if (setStatus)
                {
                    write_lb_status_delegate("保存完成.", System.Drawing.Color.Blue);
                    result = true;
                }
                else
                {
                    write_lb_status_delegate("保存失败.", System.Drawing.Color.Red);
                    result = false;
                }

            }
            catch (Exception ex)
            {
                write_lb_status_delegate("保存失败.", System.Drawing.Color.Red);
                result = false;
            }
            return result;

        }




        private void btn_vlan_set_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the 32 rows inside p_chart, each hidden until get_set_info_m shows it. A row
        /// holds the CH label, the mode combo box, PVID, untag and tag boxes, a hidden isolation
        /// button, and a hidden speed/master-slave panel with two labels and a config button. Names
        /// end with "_" plus the row index, which the handlers parse to find their row.
        /// </summary>
        public void init_control_rows()
        {
            vlanMode_comboBoxes_arr = new ComboBox[32];
            pvid_textBoxes_arr = new TextBox[32];
            vlan_untag_textBoxes_arr = new TextBox[32];
            vlan_tag_textBoxes_arr = new TextBox[32];

            buttons_iso = new Button[32];
            for (int i = 0; i < 32; i++)
            {
                //panel
                VLAN_SET.control.MyPanel p_temp = new VLAN_SET.control.MyPanel();
                // Rows are 33 tall but placed 30 apart (i = 0 at y 33, i = 1 at 63), so
                // neighbouring borders overlap by 3 pixels.
                p_temp.Location = new System.Drawing.Point(3, 33 + 30 * i);
                p_temp.Size = new System.Drawing.Size(741, 33);
                // The second Size assignment is the one that stays: 917 wide, matching the header
                // panel.
                p_temp.Size = new System.Drawing.Size(917, 33);
                p_temp.BorderColor = System.Drawing.Color.LightGray;
                panels_arr[i] = p_temp;

                //label port
                Label lb_temp = new Label();
                lb_temp.Text = "CH" + (i + 1) + "";
                lb_temp.Size = new System.Drawing.Size(40, 17);
                lb_temp.Location = new System.Drawing.Point(15, 8);
                p_temp.Controls.Add(lb_temp);

                //comboBox_mode
                ComboBox comboBox_mode_temp = new ComboBox();
                comboBox_mode_temp.Location = new System.Drawing.Point(84, 4);
                comboBox_mode_temp.Size = new System.Drawing.Size(95, 25);
                comboBox_mode_temp.Items.Add("access");
                comboBox_mode_temp.Items.Add("trunk");
                comboBox_mode_temp.Name = "vlan_mode_" + (i);
                // Every row starts in access mode until a device read sets the real type.
                comboBox_mode_temp.SelectedIndex = 0;
                comboBox_mode_temp.Cursor = System.Windows.Forms.Cursors.Hand;
                p_temp.Controls.Add(comboBox_mode_temp);
                vlanMode_comboBoxes_arr[i] = comboBox_mode_temp;
                //TextBox textBox_pvid
                TextBox textBox_pvid_temp = new TextBox();
                textBox_pvid_temp.Location = new System.Drawing.Point(232, 4);
                textBox_pvid_temp.Size = new System.Drawing.Size(68, 23);
                // The "pvid_" plus index name is what pvid_TextChanged parses; the untag and tag
                // boxes get no name and are reached only through their arrays.
                textBox_pvid_temp.Name = "pvid_" + (i);
                textBox_pvid_temp.Cursor = System.Windows.Forms.Cursors.Hand;
                p_temp.Controls.Add(textBox_pvid_temp);
                pvid_textBoxes_arr[i] = textBox_pvid_temp;
                TextBox textBox_vlan_untag_temp = new TextBox();
                textBox_vlan_untag_temp.Location = new System.Drawing.Point(349, 4);
                textBox_vlan_untag_temp.Size = new System.Drawing.Size(68, 23);
                textBox_vlan_untag_temp.Cursor = System.Windows.Forms.Cursors.Hand;
                p_temp.Controls.Add(textBox_vlan_untag_temp);
                vlan_untag_textBoxes_arr[i] = textBox_vlan_untag_temp;
                TextBox textBox_vlantag_temp = new TextBox();
                textBox_vlantag_temp.Location = new System.Drawing.Point(490, 4);
                textBox_vlantag_temp.Size = new System.Drawing.Size(219, 23);
                textBox_vlantag_temp.Cursor = System.Windows.Forms.Cursors.Hand;
                p_temp.Controls.Add(textBox_vlantag_temp);
                vlan_tag_textBoxes_arr[i] = textBox_vlantag_temp;
                Button button_temp = new Button();
                button_temp.Name = "btn_iso_" + (i);
                button_temp.Text = "隔离配置";
                button_temp.Location = new System.Drawing.Point(790, 4);
                button_temp.Cursor = System.Windows.Forms.Cursors.Hand;
                button_temp.BackColor = System.Drawing.Color.FromArgb(220, 220, 220);
                // The button's "btn_iso_" plus index name gives Button_iso_temp_Click the row
                // number.
                button_temp.Click += Button_iso_temp_Click;
                p_temp.Controls.Add(button_temp);
                buttons_iso[i] = button_temp;
                buttons_iso[i].Visible = false;

                Panel p_temp_speed_slave = new Panel();
                p_temp_speed_slave.Location = new System.Drawing.Point(764, 4);
                p_temp_speed_slave.Size = new System.Drawing.Size(140, 23);
                p_temp_speed_slave.Cursor = System.Windows.Forms.Cursors.Hand;
                p_temp_speed_slave.Name = "p_speed_slave_" + (i);
                p_temp.Controls.Add(p_temp_speed_slave);
                p_speed_slave_arr[i] = p_temp_speed_slave;
                p_speed_slave_arr[i].Visible = false;


                Label lb_speed_ = new Label();
                lb_speed_.Location = new System.Drawing.Point(1, 3);
                lb_speed_.Size = new System.Drawing.Size(35, 17);
                lb_speed_.Cursor = System.Windows.Forms.Cursors.Hand;
                lb_speed_.Name = "lb_speed_" + (i);
                // These placeholder texts are replaced by get_vlan_info when the port is read.
                lb_speed_.Text = "百兆";
                p_temp_speed_slave.Controls.Add(lb_speed_);
                lb_speed_arr[i] = lb_speed_;

                Label lb_slave = new Label();
                lb_slave.Location = new System.Drawing.Point(38, 3);
                lb_slave.Size = new System.Drawing.Size(49, 17);
                lb_slave.Cursor = System.Windows.Forms.Cursors.Hand;
                lb_slave.Text = "Master";
                lb_slave.Name = "lb_slave_" + (i);
                p_temp_speed_slave.Controls.Add(lb_slave);
                lb_slave_arr[i] = lb_slave;

                Button btn_speed_slave_set_ = new Button();
                btn_speed_slave_set_.Location = new System.Drawing.Point(96, 1);
                btn_speed_slave_set_.BackColor = System.Drawing.Color.Gainsboro;
                btn_speed_slave_set_.Size = new System.Drawing.Size(39, 23);
                btn_speed_slave_set_.Cursor = System.Windows.Forms.Cursors.Hand;
                btn_speed_slave_set_.Name = "btn_speed_slave_set_" + (i);
                btn_speed_slave_set_.Text = "配置";
                btn_speed_slave_set_.Font = new System.Drawing.Font("微软雅黑", 7F, System.Drawing.FontStyle.Regular);
                p_temp_speed_slave.Controls.Add(btn_speed_slave_set_);


                p_temp.Cursor = System.Windows.Forms.Cursors.Hand;
                // The row is added to p_chart before setTag runs in Form1_Load, so its controls
                // get Tags and take part in resizing.
                p_chart.Controls.Add(p_temp);
                panels_arr[i].Visible = false;
                comboBox_mode_temp.SelectionChangeCommitted += vlan_mode_SelectionChangeCommitted;
                comboBox_mode_temp.Click += vlan_mode_click;
                textBox_pvid_temp.TextChanged += pvid_TextChanged;
                textBox_pvid_temp.Click += vlan_pvid_click;
                // PVID and tag boxes use different Util key filters; the untag box has none
                // because it is always disabled.
                textBox_pvid_temp.KeyPress += Util.Uint32_textBox_KeyPress;
                textBox_vlantag_temp.KeyPress += Util.Uint32_textBox_space_KeyPress;
                textBox_vlantag_temp.Click += vlan_tag_click;
                p_temp.Click += my_panel_Click;
                btn_speed_slave_set_.Click += btn_speed_slave_set_Click;
                p_temp_speed_slave.Click += panel_Click;
                lb_speed_.Click += lb_speed_Click;
                lb_slave.Click += lb_slave_Click;

                // Called once per row so the tag and untag boxes start with the enabled state of
                // access mode.
                vlan_mode_SelectionChangeCommitted(comboBox_mode_temp, null);
            }


        }
        /// <summary>
        /// Highlights the row, opens the modal speed/master-slave window for that row's index and
        /// passes it this form. Errors, such as a name that does not parse, are ignored.
        /// </summary>
        public void btn_speed_slave_set_Click(object sender, EventArgs e)
        {
            try
            {
                // parent_Click colours the button's parent, which is the inner speed panel, not
                // the row; set_sel_p then colours the row itself.
                parent_Click(sender, e);

                Button temp_p_ = (Button)sender;
                int set_i = Convert.ToInt32(temp_p_.Name.Replace("btn_speed_slave_set_", ""));
                set_sel_p(set_i);

                Speed_Slave_Frm speed_Slave_Frm = new Speed_Slave_Frm(set_i, this);
                speed_Slave_Frm.ShowDialog();


            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Colours one row grey without clearing the others; callers clear them first.
        /// </summary>
        public void set_sel_p(int set_i)
        {
            panels_arr[set_i].BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
        }
        /// <summary>
        /// Resets all 32 rows to white, then greys the parent of the clicked Label, TextBox,
        /// ComboBox or Button. The match is on the exact type name, so subclasses of these types
        /// are not coloured.
        /// </summary>
        public void parent_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < panels_arr.Length; i++)
            {
                panels_arr[i].BackColor = System.Drawing.Color.White;
            }
            if (sender.GetType().Name.Equals("Label"))
            {
                Label t2 = (Label)sender;
                t2.Parent.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            }
            if (sender.GetType().Name.Equals("TextBox"))
            {
                TextBox t2 = (TextBox)sender;
                t2.Parent.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

            }
            if (sender.GetType().Name.Equals("ComboBox"))
            {
                ComboBox t2 = (ComboBox)sender;
                t2.Parent.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

            }
            if (sender.GetType().Name.Equals("Button"))
            {
                Button t2 = (Button)sender;
                t2.Parent.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

            }
        }
        /// <summary>
        /// Greys the parent of a Label, TextBox or ComboBox; unlike parent_Click, other rows are
        /// not reset.
        /// </summary>
        public void parent_MouseHover(object sender, EventArgs e)
        {
            if (sender.GetType().Name.Equals("Label"))
            {
                Label t2 = (Label)sender;
                t2.Parent.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            }
            if (sender.GetType().Name.Equals("TextBox"))
            {
                TextBox t2 = (TextBox)sender;
                t2.Parent.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

            }
            if (sender.GetType().Name.Equals("ComboBox"))
            {
                ComboBox t2 = (ComboBox)sender;
                t2.Parent.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

            }
        }
        /// <summary>
        /// Turns the parent of a Label, TextBox or ComboBox back to white.
        /// </summary>
        public void parent_MouseLeave(object sender, EventArgs e)
        {
            if (sender.GetType().Name.Equals("Label"))
            {
                Label t2 = (Label)sender;
                t2.Parent.BackColor = System.Drawing.Color.White;
            }
            if (sender.GetType().Name.Equals("TextBox"))
            {
                TextBox t2 = (TextBox)sender;
                t2.Parent.BackColor = System.Drawing.Color.White;

            }
            if (sender.GetType().Name.Equals("ComboBox"))
            {
                ComboBox t2 = (ComboBox)sender;
                t2.Parent.BackColor = System.Drawing.Color.White;

            }
        }

        public void vlan_tag_click(object sender, EventArgs e)
        {
            parent_Click(sender, e);
        }
        public void vlan_pvid_click(object sender, EventArgs e)
        {
            parent_Click(sender, e);
        }

        /// <summary>
        /// Any click on a mode combo box opens its list and highlights its row.
        /// </summary>
        public void vlan_mode_click(object sender, EventArgs e)
        {

            ComboBox comboB = (ComboBox)sender;
            comboB.DroppedDown = true;
            parent_Click(sender, e);

        }

        /// <summary>
        /// Greys only the hovered row after setting all 32 to white.
        /// </summary>
        public void my_panel_MouseHover(object sender, EventArgs e)
        {

            for (int i = 0; i < panels_arr.Length; i++)
            {
                panels_arr[i].BackColor = System.Drawing.Color.White;
            }
            Panel p_ = ((VLAN_SET.control.MyPanel)sender);
            p_.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

        }
        /// <summary>
        /// Highlights the clicked row and moves focus to the hidden text box, so no box in another
        /// row keeps focus.
        /// </summary>
        public void my_panel_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < panels_arr.Length; i++)
            {
                panels_arr[i].BackColor = System.Drawing.Color.White;
            }

            txt_hide.Focus();
            txt_hide.Select();
            Panel p_ = ((VLAN_SET.control.MyPanel)sender);
            p_.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

        }
        /// <summary>
        /// Turns the row white when the mouse leaves it.
        /// </summary>
        public void my_panel_MouseLeave(object sender, EventArgs e)
        {
            Panel p_ = ((VLAN_SET.control.MyPanel)sender);
            p_.BackColor = System.Drawing.Color.White;

        }


        /// <summary>
        /// The row number is parsed from the "lb_speed_" name; clicking the label highlights its
        /// row.
        /// </summary>
        public void lb_speed_Click(object sender, EventArgs e)
        {
            Label tb_temp = (Label)sender;
            int i_temp = Convert.ToInt32(tb_temp.Name.Replace("lb_speed_", ""));
            for (int i = 0; i < panels_arr.Length; i++)
            {
                panels_arr[i].BackColor = System.Drawing.Color.White;
            }
            panels_arr[i_temp].BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

        }

        /// <summary>
        /// Same as lb_speed_Click, for the master/slave label.
        /// </summary>
        public void lb_slave_Click(object sender, EventArgs e)
        {
            Label tb_temp = (Label)sender;
            int i_temp = Convert.ToInt32(tb_temp.Name.Replace("lb_slave_", ""));
            for (int i = 0; i < panels_arr.Length; i++)
            {
                panels_arr[i].BackColor = System.Drawing.Color.White;
            }
            panels_arr[i_temp].BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

        }

        /// <summary>
        /// Same highlighting for a click on the speed panel itself, using the "p_speed_slave_"
        /// name.
        /// </summary>
        public void panel_Click(object sender, EventArgs e)
        {
            Panel tb_temp = (Panel)sender;
            int i_temp = Convert.ToInt32(tb_temp.Name.Replace("p_speed_slave_", ""));
            for (int i = 0; i < panels_arr.Length; i++)
            {
                panels_arr[i].BackColor = System.Drawing.Color.White;
            }
            panels_arr[i_temp].BackColor = System.Drawing.Color.FromArgb(234, 234, 234);

        }




        /// <summary>
        /// Copies the PVID into the same row's untag box. The untag box is disabled in both modes,
        /// so its value always follows the PVID. This also fires when get_vlan_info fills the PVID,
        /// before it writes the untag value from the device.
        /// </summary>
        public void pvid_TextChanged(object sender, EventArgs e)
        {
            TextBox tb_temp = (TextBox)sender;
            // The index is the text after the last underscore: "pvid_12" gives 12.
            int index_ = int.Parse(tb_temp.Name.Substring(tb_temp.Name.LastIndexOf("_") + 1));

            vlan_untag_textBoxes_arr[index_].Text = tb_temp.Text;


        }

        /// <summary>
        /// The untag box is always disabled; the tag box is enabled only in trunk mode (index 1).
        /// The two assignments before the if are overridden by whichever branch runs.
        /// </summary>
        public void vlan_mode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox tb_temp = (ComboBox)sender;
            int index_ = int.Parse(tb_temp.Name.Substring(tb_temp.Name.LastIndexOf("_") + 1));
            vlan_untag_textBoxes_arr[index_].Enabled = false;
            vlan_tag_textBoxes_arr[index_].Enabled = true;
            if (tb_temp.SelectedIndex == 0)
            {
                vlan_untag_textBoxes_arr[index_].Enabled = false;
                vlan_tag_textBoxes_arr[index_].Enabled = false;
            }
            else
            {
                vlan_untag_textBoxes_arr[index_].Enabled = false;
                vlan_tag_textBoxes_arr[index_].Enabled = true;

            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. An existing window is hidden and then shown again;
        /// otherwise a new one is created. Once it exists, add_debug_rec starts queuing records.
        /// </summary>
        public void showDebug()
        {
            try
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (debug_Rec_Show != null && !debug_Rec_Show.IsDisposed)
                    {
                        debug_Rec_Show.Hide();
                    }
                    else
                    {
                        debug_Rec_Show = new Debug_Rec_Show_Frm(this);
                    }

                    debug_Rec_Show.Show();

                }));
            }
            catch (Exception ex)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "异常：" + ex.Message;
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));

            }

        }

        private void btn_test_Click(object sender, EventArgs e)
        {
            showDebug();
        }

        /// <summary>
        /// Any click opens the port list.
        /// </summary>
        private void cm_serialport_Click(object sender, EventArgs e)
        {
            ComboBox comboB = (ComboBox)sender;
            comboB.DroppedDown = true;
        }


        /// <summary>
        /// Factory reset worker. It sends a 7-byte command and waits up to a fixed 5000 iterations
        /// rather than TIME_OUT. The reply's first five bytes must match the request, and the
        /// trailer is checked. After a 300 ms pause it starts a read-back with mode_ 2 so the rows
        /// show the reset values.
        /// </summary>
        public void default_m()
        {
            try
            {
                mode_ = 0;
                byte[] bytes = new byte[7];
                int index = 0;
                bytes[index++] = 0x68;
                bytes[index++] = 0x3A;
                bytes[index++] = 0x57;
                bytes[index++] = 0xEF;
                bytes[index++] = 0xEF;

                bytes[index++] = 0x45;
                bytes[index++] = 0x2E;

                UtilParam.serialPort.Write(bytes, 0, bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(bytes, bytes.Length);
                add_debug_rec(Util.getTime(), "Tx:" + hex_send_str, System.Drawing.Color.Black);
                write_lb_status_delegate("恢复出厂中...", System.Drawing.Color.Gray);

                int rec_len_target = 7;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= 5000)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN), System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                if (read_len != rec_len_target)
                {
                    write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    add_debug_rec(Util.getTime(), "RX=:超时.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x57 || usb_recv_frame[3] != 0xEF
                    || usb_recv_frame[4] != 0xEF)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return;
                }
                // The pause comes before the read-back request. is_working drops to 0 and returns
                // to 1 just before the read-back thread starts.
                Thread.Sleep(300);
                UtilParam.is_working = 0;
                write_lb_status_delegate("恢复出厂完成.", System.Drawing.Color.Blue);
                //恢复成可操作
                mode_ = 2;
                UtilParam.is_working = 1;
                Thread thread = new Thread(new ThreadStart(get_set_info_m));
                thread.Start();
                return;
            }
            catch (Exception ex)
            {
                UtilParam.is_working = 0;
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "获取失败，异常中断.";
                    lb_status.ForeColor = System.Drawing.Color.Red;
                }));
                add_debug_rec(Util.getTime(), "获取失败，异常中断.", System.Drawing.Color.Red);
            }
            return;
        }



        private void tsm_debug_show_Click(object sender, EventArgs e)
        {
            showDebug();
        }


        /// <summary>
        /// Opens the About window modally, passing this form.
        /// </summary>
        private void tsm_about_Click(object sender, EventArgs e)
        {
            About_Frm about_Frm = new About_Frm(this);
            about_Frm.ShowDialog();
        }

        private void lb_status_Click(object sender, EventArgs e)
        {

        }


        private void my_all_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// p_content is kept at least 786 pixels wide; when it would be narrower, the left menu is
        /// set to 110.
        /// </summary>
        private void p_content_Resize(object sender, EventArgs e)
        {
            if (p_content.Width < 786)
            {
                p_content.Width = 786;
                p_menu.Width = 110;
            }
        }

        /// <summary>
        /// Opens the upgrade window modally after checking the connection, UtilParam.IS_WORKING and
        /// is_working. Setting upg_status to 1 pauses the receive loop, and it stays paused while
        /// upg_status remains 1; this method does not change either flag after the window closes.
        /// </summary>
        private void btn_upg_Click(object sender, EventArgs e)
        {

            if (UtilParam.CONSTATUS == 0)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "检测到未连接到设备，请连接到设备.";
                    lb_status.ForeColor = Color.Red;
                }));
                return;
            }
            if (UtilParam.IS_WORKING)
            {
                this.Invoke(new EventHandler(delegate
                {
                    lb_status.Text = "上一操作未完成，请稍后再试.";
                    lb_status.ForeColor = Color.Red;
                }));
                return;
            }
            if (UtilParam.is_working == 1)
            {
                write_lb_status_delegate("工作中,请稍后再试.", System.Drawing.Color.Gray);
                return;
            }
            UtilParam.IS_WORKING = true;
            UtilParam.upg_status = 1;
            upg_Frm = new Upg_frm(this);
            upg_Frm.Owner = this;
            upg_Frm.ShowDialog();
        }

        /// <summary>
        /// Highlights the row and opens that port's isolation window non-modally with this form as
        /// owner. An earlier window is closed first, so only one is open at a time.
        /// </summary>
        public void Button_iso_temp_Click(object sender, EventArgs e)
        {
            try
            {
                parent_Click(sender, e);


                Button temp_p_ = (Button)sender;
                int i_temp = Convert.ToInt32(temp_p_.Name.Replace("btn_iso_", ""));

                if (isolation_Frm != null)
                {
                    isolation_Frm.Close();
                }
                isolation_Frm = new Isolation_Frm(i_temp, this);
                isolation_Frm.Owner = this;
                isolation_Frm.Show();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the all-ports isolation window, replacing any open one. It needs a connection and
        /// a model reported as isolation-capable by the last info read. is_working is not checked.
        /// </summary>
        private void btn_open_Isolation_set_Click(object sender, EventArgs e)
        {
            if (UtilParam.CONSTATUS == 0)
            {
                write_lb_status_delegate("连接未打开.", System.Drawing.Color.Red);
                return;
            }
            if (!UtilParam.IS_ISO)
            {
                write_lb_status_delegate("此设备不支持隔离配置.", System.Drawing.Color.Red);
                return;
            }

            if (isolation_All_Frm != null)
            {
                isolation_All_Frm.Close();
            }
            isolation_All_Frm = new Isolation_All_Frm(this);
            isolation_All_Frm.Owner = this;
            isolation_All_Frm.Show();
        }

        /// <summary>
        /// Starts the factory reset worker after the connection and busy checks, without a
        /// confirmation prompt. is_working is set to 1 first and cleared again if starting the
        /// thread throws.
        /// </summary>
        private void btn_default_Click(object sender, EventArgs e)
        {
            try
            {
                if (UtilParam.CONSTATUS == 0)
                {
                    write_lb_status_delegate("连接未打开.", System.Drawing.Color.Red);
                    return;
                }
                if (UtilParam.is_working == 1)
                {
                    write_lb_status_delegate("工作中,请稍后再试.", System.Drawing.Color.Gray);
                    return;
                }
                write_lb_status_delegate("", System.Drawing.Color.Blue);
                UtilParam.is_working = 1;
                Thread thread = new Thread(new ThreadStart(default_m));
                thread.Start();
            }
            catch (Exception)
            {
                UtilParam.is_working = 0;
                write_lb_status_delegate("异常.", System.Drawing.Color.Blue);
            }
        }



        /// <summary>
        /// Reads the isolation table. The reply length is two bytes per port plus 8, so 24 ports
        /// give 56 bytes and 8 ports give 24. Only header and trailer are checked, not a CRC. On
        /// success the whole reply, header and trailer included, is copied into a new array
        /// assigned to bytes. is_working is set to 0 on every exit, success included.
        /// </summary>
        public bool getIsolationConfigInfo(ref byte[] bytes)
        {

            try
            {
                byte[] sends = new byte[8];
                sends[0] = 0x68;
                sends[1] = 0x3A;
                sends[2] = 0x52;
                sends[3] = 0x10;
                sends[4] = 0x00;
                sends[5] = 0x00;
                sends[6] = 0x45;
                sends[7] = 0x2E;

                UtilParam.serialPort.Write(sends, 0, sends.Length);
                string hex_send_str = Util.ByteToHexStrTrim(sends, sends.Length);
                add_debug_rec(Util.getTime(), "获取信息Tx:" + hex_send_str, System.Drawing.Color.Black);

                // T1_QTY and NET_QTY come from the last info read, so this must run after one;
                // before it they are 0 and the expected length is 8.
                int rec_len_target = (UtilParam.NET_QTY + UtilParam.T1_QTY) * 2 + 8;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "获取信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return false;
                }
                if (read_len != rec_len_target)
                {
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return false;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x52
                    || usb_recv_frame[3] != 0x10)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return false;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return false;
                }
                byte[] reply = new byte[read_len];
                for (int i = 0; i < reply.Length; i++)
                {
                    reply[i] = usb_recv_frame[i];
                }
                bytes = reply;
                UtilParam.is_working = 0;
                return true;


            }
            catch (Exception ex)
            {
                UtilParam.is_working = 0;
                return false;
            }
        }

        /// <summary>
        /// Uses the same key filter as the PVID boxes. The designer caps the box at 3 characters,
        /// so "999" can be typed, and Convert.ToByte later rejects values above 255.
        /// </summary>
        private void txt_slaveId_KeyPress(object sender, KeyPressEventArgs e)
        {
            Util.Uint32_textBox_KeyPress(sender, e);
        }


        /// <summary>
        /// Sends a frame built by the caller unchanged and waits for an 8-byte reply whose header
        /// matches the write header with fourth byte 0x10. There is no CRC check. is_working is
        /// cleared on every exit. Status messages are skipped when mode_ is -1, as in the other
        /// requests.
        /// </summary>
        public bool setIsolationConfigInfo(byte[] send_bytes)
        {
            try
            {
                UtilParam.serialPort.Write(send_bytes, 0, send_bytes.Length);
                string hex_send_str = Util.ByteToHexStrTrim(send_bytes, send_bytes.Length);
                add_debug_rec(Util.getTime(), "获取信息Tx:" + hex_send_str, System.Drawing.Color.Black);

                int rec_len_target = 8;
                int times = 0;
                while (true)
                {
                    if (UtilParam.REV_LEN == rec_len_target)//收到数据
                    {
                        break;
                    }
                    times++;
                    if (times >= UtilParam.TIME_OUT)//超时
                    {
                        break;
                    }
                    Util.delayUs(1);
                }
                if (UtilParam.REV_LEN > 0)
                {
                    add_debug_rec(Util.getTime(), "获取信息RX:" + Util.ByteToHexStrTrim(usb_recv_frame, UtilParam.REV_LEN) + " 长度：" + UtilParam.REV_LEN, System.Drawing.Color.Blue);
                }
                int read_len = UtilParam.REV_LEN;
                UtilParam.REV_LEN = 0;
                usb_recv_index = 0;
                UtilParam.serialPort.DiscardInBuffer();
                if (read_len == 0)//没有收到设备的回传值
                {
                    if (mode_ != -1)
                    {
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    }
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return false;
                }
                if (read_len != rec_len_target)
                {
                    add_debug_rec(Util.getTime(), Util.getTime() + "超时", System.Drawing.Color.Red);
                    if (mode_ != -1)
                    {
                        write_lb_status_delegate("超时.", System.Drawing.Color.Red);
                    }
                    UtilParam.is_working = 0;
                    return false;
                }

                //头尾判断
                if (usb_recv_frame[0] != 0x68 || usb_recv_frame[1] != 0x3A || usb_recv_frame[2] != 0x57
                    || usb_recv_frame[3] != 0x10)
                {
                    if (mode_ != -1)
                    {
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    }
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return false;
                }
                if (usb_recv_frame[read_len - 2] != 0x45 || usb_recv_frame[read_len - 1] != 0x2E)
                {
                    if (mode_ != -1)
                    {
                        write_lb_status_delegate("接收数据错误，请检查.", System.Drawing.Color.Red);
                    }
                    add_debug_rec(Util.getTime(), "接收数据错误，请检查.", System.Drawing.Color.Red);
                    UtilParam.is_working = 0;
                    return false;
                }

                UtilParam.is_working = 0;
                return true;


            }
            catch (Exception ex)
            {
                UtilParam.is_working = 0;

                return false;
            }
        }
    }
}
