/*
 * Drives a firmware upload over the shared UtilParam.serialPort as a step machine held in step.
 * btn_upg_Click reads the .bin image, sums its bytes, sets step to 0x19 and starts send_upg_data,
 * which builds each frame in send_data and passes it to Send_Data; Send_Data writes the frame and
 * spins until Thread_usb_recv, polling the port on its own thread, accepts a reply and sets
 * recv_flag. A run moves through 0x19 handshake, 0x1A, 0x1B packets, 0x1C last packet, 0x1D sum
 * check and 0x1E status, and drops back to 0x19 after too many failed replies. UtilParam.is_upging
 * gates both threads, and step 0xff parks the machine between runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace VLAN_SET
{
    public partial class Upg_frm : Form
    {
        /// <summary>
        /// Rates tried during the 0x19 handshake, indexed by count_baud; the constructor adds 9600
        /// and 115200 and each upgrade click appends both again, so entries alternate 9600, 115200.
        /// </summary>
        private IList<string> baud_list = new List<string>();
        /// <summary>
        /// Copy of the two starting rates, appended to baud_list on every upgrade click.
        /// </summary>
        private IList<string> baud_list_default = new List<string>();
        /// <summary>
        /// Parity, data-bit and stop-bit strings used by con_ser; btn_upg_Click refreshes them from
        /// the combo boxes.
        /// </summary>
        private string cm_p_set_t = UtilParam.CUR_PARITY;
        private string cm_databit_set_t = UtilParam.CUR_DATABITS;
        private string cm_stopbit_set_t = UtilParam.CUR_STOPBITS;
        /// <summary>
        /// Current port rate: a failed handshake sets it from baud_list, the 0x1A step sets it to
        /// UtilParam.baud_upg.
        /// </summary>
        private int baud_rate = UtilParam.CUR_BAUD;
        private int count_baud = -1;//用于调整下一个使用的波特率的
        /// <summary>
        /// Whole firmware image; packet n covers bytes n*package_size up to (n+1)*package_size-1.
        /// </summary>
        private byte[] binchar;

        /// <summary>
        /// Runs send_upg_data; aborted and replaced on each upgrade click.
        /// </summary>
        private Thread send_thread;
        /// <summary>
        /// Runs Thread_usb_recv; started in the constructor and restarted by con_ser.
        /// </summary>
        private Thread recv_thread;





        Form1 cur_form1 = null;
        /// <summary>
        /// Parity of this counter picks one or two dots in the status text; both the UI and the
        /// send thread bump it.
        /// </summary>
        int upg_cnt = 0;
        long init_t = 0;
        int send_work = 0;
        /// <summary>
        /// Last accepted or rejected reply of 23 or more bytes; the sum step reads bytes 4-7 from
        /// here.
        /// </summary>
        byte[] back_data = new byte[60];
        int recv_len = 0;//成功接收有效返回数据时 设置为1
        /// <summary>
        /// Reply handshake between threads: Send_Data clears it before writing, the receive thread
        /// sets 0x01 only for a reply that passes the checks for the current step.
        /// </summary>
        byte recv_flag = 0;
        int zc_t = 0;
        int ser_con = 0;
        int check_usb = 0;
        int send_step_cur = 0;
        int send_con_cnt = 0;
        /// <summary>
        /// Set by the receive thread when 0x68 0x3A 0x5A 0x19 appears anywhere in a reply during
        /// step 0x19; the send thread moves to 0x1A only when it is set.
        /// </summary>
        bool is_upg_m = false;
        int usb_recv_len = 0;
        byte[] usb_recv_frame = new byte[UtilParam.USB_RECV_FRAME_MAX_LEN];

        /// <summary>
        /// Each value is both the state held in step and byte 3 of the frame sent in that state;
        /// 0xff, outside this set, means idle.
        /// </summary>
        const byte STEP_CFG_A_UPDATE = 0x19; //25
        const byte STEP_CFG_A_CMD_HAND_SHAKE = 0x1A; //26
        const byte STEP_CFG_A_CMD_FIRMWARE = 0x1B; //27
        const byte STEP_CFG_A_CMD_LAST_FIRMWARE = 0x1C;//28
        const byte STEP_CFG_A_CMD_FIRMWARE_SUM = 0x1D;//29
        const byte STEP_CFG_A_CMD_FIRMWARE_STATUS = 0x1E;//30
        const byte STEP_CFG_A_CMD_KEY_STATUS = 0x1F;//31


        /// <summary>
        /// Copies the saved port settings into the controls and parks step at 255 (0xff) so the
        /// send loop does nothing. It lists the fallback rates 9600 then 115200, and
        /// baud_list_default keeps a copy that btn_upg_Click appends again. The receive thread starts at once but idles
        /// until an upgrade sets UtilParam.is_upging.
        /// </summary>
        public Upg_frm(Form1 form1)
        {
            InitializeComponent();
            cur_form1 = form1;
            //获取串口设置信息
            cm_serialport.Text = UtilParam.CUR_UART;
            cm_p_set.Text = UtilParam.CUR_PARITY;
            cm_databit_set.Text = UtilParam.CUR_DATABITS;
            cm_stopbit_set.Text = UtilParam.CUR_STOPBITS;

            try
            {
                UtilParam.is_runing_upg = 0;
                step = 255;

                // Overwrites the global rate with 9600; Upg_frm_FormClosed later sets it back to
                // 115200.
                UtilParam.CUR_BAUD = 9600;
                baud_list.Add("" + UtilParam.CUR_BAUD);
                baud_list.Add("" + 115200);
               
               
                foreach (string temp in baud_list)
                {
                    baud_list_default.Add(temp);
                }

                txt_file.Text = UtilParam.upg_file_url;
            }
            catch (Exception e)
            {
                lb_upg_statu.Text = "加载配置异常" + e.Message;
                lb_upg_statu.ForeColor = System.Drawing.Color.Red;
            }

            // Runs for the form's lifetime, sleeping 1 ms per pass until UtilParam.is_upging
            // becomes 1.
            recv_thread = new Thread(Thread_usb_recv);
            recv_thread.Start();
        }

        /// <summary>
        /// Reopens the port with the snapshot settings: closes it if open, applies CUR_UART,
        /// baud_rate, parity, data bits and stop bits, restarts the receive thread, then opens. A
        /// parity or stop-bit string that matches none of the listed values leaves the port's
        /// previous setting, and a non-numeric data-bit string makes int.Parse throw into the
        /// catch.
        /// </summary>
        public void con_ser()
        {
            if(UtilParam.serialPort.IsOpen==true)
            {
                UtilParam.serialPort.Close();
            }
            try
            {
                //连接
                UtilParam.serialPort.PortName = UtilParam.CUR_UART;
                UtilParam.serialPort.BaudRate = baud_rate;
                if (cm_p_set_t.Equals("NONE"))
                {
                    UtilParam.serialPort.Parity = Parity.None;
                }
                else if (cm_p_set_t.Equals("ODD"))
                {
                    UtilParam.serialPort.Parity = Parity.Odd;
                }
                else if (cm_p_set_t.Equals("EVEN"))
                {
                    UtilParam.serialPort.Parity = Parity.Even;
                }
                UtilParam.serialPort.DataBits = int.Parse(cm_databit_set_t);
                if (cm_stopbit_set_t.Equals("1"))
                {
                    UtilParam.serialPort.StopBits = StopBits.One;
                }
                else if (cm_stopbit_set_t.Equals("1.5"))
                {
                    UtilParam.serialPort.StopBits = StopBits.OnePointFive;
                }
                else if (cm_stopbit_set_t.Equals("2"))
                {
                    UtilParam.serialPort.StopBits = StopBits.Two;
                }
                // Read and write calls on the port give up after 500 ms.
                UtilParam.serialPort.ReadTimeout = 500;
                UtilParam.serialPort.WriteTimeout = 500;

                //注册

                if (recv_thread != null)
                {
                    if (recv_thread.IsAlive)
                    {
                        // The old receive loop never exits by itself, so it is aborted before a
                        // fresh one starts.
                        recv_thread.Abort();
                    }
                }
                recv_thread = new Thread(Thread_usb_recv);
                recv_thread.Start();
                

                // ser_con is reset here before the port opens.
                ser_con = 0;
                //打开
                UtilParam.serialPort.Open();

            }
            catch (Exception ee)
            {
               
                // Any failure in setup or Open is shown in red in the status label.
                Invoke(new Action(delegate
                {
                    lb_upg_statu.Text = "连接异常" + ee.Message;
                    lb_upg_statu.ForeColor = System.Drawing.Color.Red;

                }));
            }
        }

        /// <summary>
        /// Polling receiver: reads everything buffered once at least 23 bytes are waiting, checks
        /// it against the current step, and reports through recv_len and recv_flag. Exceptions are
        /// swallowed so the loop keeps running.
        /// </summary>
        public void Thread_usb_recv()
        {
            while (true)
            {
                if (UtilParam.is_upging == 0)
                {
                   System.Threading.Thread.Sleep(1);
                   continue;
                }
              
                try
                {
                    if (UtilParam.serialPort != null && UtilParam.serialPort.IsOpen)
                    {
                        // BytesToRead is sampled once per pass; the read below uses that count.
                        usb_recv_len = UtilParam.serialPort.BytesToRead;
                        if (usb_recv_len > 0)
                        {
                            // With 1 to 22 bytes buffered nothing is read, so the bytes stay in
                            // the port and are counted again on a later pass together with what
                            // arrives next.
                            if (usb_recv_len >= 23)
                            {
                                byte[] temp = new byte[usb_recv_len];
                                UtilParam.serialPort.Read(temp, 0, usb_recv_len);
                                for (int i = 0; i < usb_recv_len && i < back_data.Length; i++)
                                {
                                    // back_data keeps the raw reply for the sum step, which reads
                                    // bytes 4-7. It holds the first 60 bytes.
                                    back_data[i] = temp[i];
                                }

                                // During the handshake step the marker may sit anywhere in the
                                // buffer, so it is searched for before the frame shape is checked.
                                if (step == STEP_CFG_A_UPDATE)
                                {
                                    // The bound usb_recv_len - 3 keeps temp[i + 3] inside the
                                    // buffer; for 23 bytes, i runs 0 to 19.
                                    for (int i = 0; i < usb_recv_len - 3; i++)
                                    {
                                        if (temp[i] == 0x68 && temp[i + 1] == 0x3A && temp[i + 2] == 0x5A && temp[i + 3] == STEP_CFG_A_UPDATE)
                                        {
                                            is_upg_m = true;
                                            break;
                                        }
                                    }
                                    // The buffer as a whole must start 0x68 0x3A and end 0x45
                                    // 0x2E; otherwise it is dropped with recv_flag left as is,
                                    // though is_upg_m may already be set from the scan above.
                                    if (!(temp[0] == 0x68 && temp[1] == 0x3A && temp[usb_recv_len - 2] == 0x45 && temp[usb_recv_len - 1] == 0x2E))
                                    {
                                        continue;
                                    }
                                    
                                }

                                // Outside step 0x19 a reply must echo the current step in byte 3;
                                // a mismatch clears recv_flag, so Send_Data keeps waiting until
                                // its timeout.
                                if (temp[3] != step && step != STEP_CFG_A_UPDATE)
                                {
                                    recv_len = usb_recv_len;
                                    recv_flag = 0x00;
                                    continue;
                                }
                                // A packet reply must carry the next packet index little-endian in
                                // bytes 4-5: for firm_cur_num 0x012F it must hold 0x30 then 0x01.
                                if (step == STEP_CFG_A_CMD_FIRMWARE)
                                {
                                    if (!(temp[4] == (byte)(firm_cur_num + 0x01) && temp[5] == (byte)((firm_cur_num + 0x01) >> 8)))
                                    {
                                        recv_len = usb_recv_len;
                                        recv_flag = 0x00;
                                        continue;
                                    }

                                }

                                // Reply accepted: Send_Data sees recv_flag 0x01 and returns
                                // success.
                                recv_len = usb_recv_len;
                                recv_flag = 0x01;
                            }
                        }
                        else
                        {
                            //在这个线程循环时加延时；
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1);
                    }


                }
                catch (Exception e)
                {

                }

            }
        }

        /// <summary>
        /// DataReceived-style handler: a read of exactly 23 bytes is copied into back_data and
        /// flagged as accepted; any other length is read and dropped. No step or frame checks are
        /// made here.
        /// </summary>
        private void Serial_Received(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            SerialPort sp = (SerialPort)sender;
            try
            {
                int len = sp.BytesToRead;
                if (len == 0)
                    return;
               
                // Logs each burst length with the current rate to the console.
                Console.WriteLine("length>>>>" + len + ">>>bord:" + baud_rate);

                if (len == 23)
                {
                    byte[] buffer = new byte[len];
                    sp.Read(buffer, 0, len);
                    for (int i = 0; i < len; i++)
                    {
                        back_data[i] = buffer[i];
                    }

                    recv_len = len;
                    recv_flag = 0x01;
                }
                else
                {
                    byte[] buffer = new byte[len];
                    sp.Read(buffer, 0, len);
                 
                }



            }
            catch (Exception ee)
            {

            }
        }
        /// <summary>
        /// Parks the machine: the send loop keeps passing but sends nothing while step is 0xff or
        /// is_runing_upg is 0. UtilParam.is_upging is left as is, so neither thread stops.
        /// </summary>
        public void closeUpg()
        {


            UtilParam.is_runing_upg = 0;
            step = 0xff;

        }



        /// <summary>
        /// Additive checksum that wraps modulo 256: for {0xF0, 0x20} the sum 0x110 comes out as
        /// 0x10.
        /// </summary>
        public static byte ComputeAdditionChecksum(byte[] data)
        {
            byte checkSum = 0;
            foreach (byte b in data)
            {
                checkSum += b;
            }
            return checkSum;
        }

        /// <summary>
        /// Same wrapping byte sum over the first length bytes; for a 23-byte frame it is called
        /// with 20, so byte 20 holds the sum of bytes 0-19.
        /// </summary>
        private byte SUM_Check(byte[] data_buff, int length)
        {
            int i;
            byte sum_check;
            sum_check = 0;
            for (i = 0; i < length; i++)
                sum_check += data_buff[i];
            return sum_check;
        }
     

        /// <summary>
        /// Starts a run: fills empty option fields with defaults, checks file and port, copies
        /// settings into UtilParam and the snapshot fields, locks the controls, restarts the send
        /// thread, reloads the image and then arms step 0x19. A parse failure or an exception from
        /// any step goes to btn_stop_Click.
        /// </summary>
        private void btn_upg_Click(object sender, EventArgs e)
        {
            try
            {
                // An emptied field falls back to its default: 128 bytes per packet, 115200 upgrade
                // rate, 200 wait units for the handshake.
                if (txt_page_size.Text.Equals(""))
                {
                    txt_page_size.Text = "128";
                }
                if (txt_baudupg.Text.Equals(""))
                {
                    txt_baudupg.Text = "115200";
                }
                if (txt_hank_dtime.Text.Equals(""))
                {
                    txt_hank_dtime.Text = "200";
                }


                if (txt_file.Text.Equals(""))
                {
                    lb_upg_statu.Text = "请选择文件";
                    lb_upg_statu.ForeColor = System.Drawing.Color.Red;
                    return;
                }
                if (cm_serialport.Text.Equals(""))
                {
                    lb_upg_statu.Text = "未识别到设备";
                    lb_upg_statu.ForeColor = System.Drawing.Color.Red;
                    return;
                }

                txt_focus.Select();
                txt_focus.Focus();

                // Convert.ToInt32 throws on a value too large for int, which the outer catch turns
                // into a stop.
                UtilParam.package_size = Convert.ToInt32(txt_page_size.Text);
                UtilParam.baud_upg = Convert.ToInt32(txt_baudupg.Text);
                UtilParam.hank_dtime = Convert.ToInt32(txt_hank_dtime.Text);
                // The first handshake attempt goes out at 9600 whatever baud_rate holds. baud_rate
                // reaches the port only after the first failed attempt.
                UtilParam.serialPort.BaudRate = 9600;
                // Each click appends baud_list_default's entries again, so baud_list grows by two
                // per click. Its entries still alternate between 9600 and 115200.
                foreach (string temp in baud_list_default)
                {
                    baud_list.Add(temp);
                }

                // Settings are read from the controls here, before they are disabled below.
                cm_p_set_t = cm_p_set.Text;
                cm_databit_set_t = cm_databit_set.Text;
                cm_stopbit_set_t = cm_stopbit_set.Text;
                UtilParam.CUR_UART = cm_serialport.Text;

                // count_baud and baud_rate are seeded only on the first click, at the last list
                // entry. Later clicks carry on the rotation from where it stopped.
                if (count_baud == -1)
                {
                    baud_rate = int.Parse(baud_list[baud_list.Count - 1]);
                    // Example: after the first click baud_list holds 9600, 115200, 9600, 115200,
                    // so count_baud starts at 3 and baud_rate at 115200.
                    count_baud = baud_list.Count - 1;
                }

                lb_upg_statu.ForeColor = System.Drawing.Color.Blue;
                if (upg_cnt % 2 == 0)
                {
                    lb_upg_statu.Text = "升级中.";
                }
                else
                {
                    lb_upg_statu.Text = "升级中..";
                }
                upg_cnt++;

                   
                    // Controls stay locked until btn_stop_Click, a sum mismatch or success
                    // re-enables them.
                    btn_upg.Enabled = false;
                    cm_p_set.Enabled = false;
                    cm_databit_set.Enabled = false;
                    cm_stopbit_set.Enabled = false;

                    btn_stop.Enabled = true;
                    cm_serialport.Enabled = false;
                    pg_cnt = 0;



                    // Clearing the flag first makes an old send loop return at its next check;
                    // Abort then ends it if it is still alive.
                    UtilParam.is_upging = 0;
                   
                        if (send_thread != null)
                        {
                            if (send_thread.IsAlive)
                            {
                                send_thread.Abort();
                            }
                        }
                        // Setting the flag to 1 also wakes the receive thread from its idle loop.
                        UtilParam.is_upging = 1;
                        send_thread = new Thread(send_upg_data);
                        // Until step is set to 0x19 below, the new thread sees the value left by
                        // the constructor, browse, stop, mismatch or success paths, all of which
                        // set 0xff, so it idles.
                        send_thread.Start();




                    try
                    {
                        // The whole file is read into binchar; the encoding given to BinaryReader
                        // has no effect on ReadBytes.
                        FileStream fs = new FileStream(txt_file.Text, FileMode.Open, FileAccess.Read);
                        BinaryReader bw = new BinaryReader(fs, System.Text.Encoding.UTF8);

                        int length = (int)fs.Length;
                        binchar = bw.ReadBytes(length); //获得文件二进制码
                        bw.Close(); //关闭当前流，并释放文件


                        UtilParam.is_runing_upg = 1;
                        // Arming step here, after binchar and firm_sum are ready, lets the already
                        // running send thread begin the handshake.
                        step = STEP_CFG_A_UPDATE;

                        // Packet count rounded up: a 1000-byte file at 128 per packet gives
                        // 7.8125, so Maximum is 8.
                        progressBar_upg.Maximum = (int)Math.Ceiling((float)binchar.Length / UtilParam.package_size);

                        // Plain int sum of every byte, later compared with the 32-bit value the
                        // board returns at step 0x1D.
                        firm_sum = 0;
                        for (int i = 0; i < binchar.Length; i++)
                        {
                            firm_sum += binchar[i];
                        }

                        firm_cur_num = 0;
                    }
                    catch (Exception ee)
                    {
                        // Any file error stops the run through the same path as the stop button.
                        MessageBox.Show("文件异常或其他，已停止升级。");
                        btn_stop_Click(null, null);
                        return;
                    }

            }
            catch (Exception ee)
            {
                btn_stop_Click(null, null);
                MessageBox.Show("异常" + ee.Message);
            }

        }

        /// <summary>
        /// Lets the user pick a .bin file, opens it once to check it can be read, stores the path
        /// in UtilParam.upg_file_url so the constructor shows it next time, then parks the machine
        /// and preloads the image, packet count and sum.
        /// </summary>
        private void btn_brower_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "bin|*.bin";
                string[] files = null;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Stream stream = null;
                    if ((stream = dialog.OpenFile()) != null)
                    {
                        files = dialog.FileNames;
                        txt_file.Text = files[0];
                        UtilParam.upg_file_url = files[0];
                        stream.Dispose();
                    }
                    else
                    {
                        MessageBox.Show("读取升级文件异常");
                        return;
                    }

                    // Choosing a file cancels any run in progress by parking the step machine.
                    step = 0xff;
                    UtilParam.is_runing_upg = 0;

                    try
                    {
                        FileStream fs = new FileStream(txt_file.Text, FileMode.Open, FileAccess.Read);
                        BinaryReader bw = new BinaryReader(fs, System.Text.Encoding.UTF8);

                        int length = (int)fs.Length;
                        binchar = bw.ReadBytes(length); //获得文件二进制码
                        bw.Close(); //关闭当前流，并释放文件

                        progressBar_upg.Maximum = (int)Math.Ceiling((float)binchar.Length / UtilParam.package_size);

                        firm_sum = 0;
                        for (int i = 0; i < binchar.Length; i++)
                        {
                            firm_sum += binchar[i];
                        }

                        firm_cur_num = 0;
                    }
                    catch (Exception)
                    {
                        // On a read failure the controls are unlocked and the machine parked
                        // before the message box.
                        this.Invoke(new Action(delegate
                        {
                            lb_upg_statu.Text = "";
                            lb_upg_statu.ForeColor = System.Drawing.Color.Gray;
                            btn_upg.Enabled = true;
                            cm_p_set.Enabled = true;
                            cm_databit_set.Enabled = true;
                            cm_stopbit_set.Enabled = true;
                            btn_stop.Enabled = false;
                            cm_serialport.Enabled = true;
                            UtilParam.is_runing_upg = 0;
                            step = 0xff;
                        }));
                        MessageBox.Show("文件异常，已停止升级。");
                        return;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("exception!");
            }
        }

        /// <summary>
        /// Re-entry guard: btn_upg_Click and the button both call btn_stop_Click, and the flag
        /// blocks a second stop while one is running.
        /// </summary>
        bool is_over_upg = false;
        private void btn_stop_Click(object sender, EventArgs e)
        {
            if (is_over_upg) return;
            is_over_upg = true;

            // Step is parked first so the send loop stops sending before its thread is aborted.
            UtilParam.is_runing_upg = 0;
            step = 0xff;

            try
            {
                //临时暂停10ms；
                Thread.Sleep(10);

                //暂停升级线程
                UtilParam.is_upging = 0;
                if (send_thread != null)
                {
                    if (send_thread.IsAlive)
                    {
                        send_thread.Abort();
                    }
                }
                if (UtilParam.serialPort.IsOpen)
                {
                    // Unread bytes are dropped so a late reply cannot be taken as the answer to
                    // the next run's first frame.
                    UtilParam.serialPort.DiscardInBuffer();
                }
                UtilParam.is_upging = 0;


                //修改界面状态
                btn_stop.Enabled = false;
                btn_upg.Enabled = true;
                cm_p_set.Enabled = true;
                cm_databit_set.Enabled = true;
                cm_stopbit_set.Enabled = true;
                cm_serialport.Enabled = true;
                lb_upg_statu.Text = "已停止";
                lb_upg_statu.ForeColor = System.Drawing.Color.Blue;
                is_over_upg = false;
            }
            catch (Exception ee)
            {

                lb_upg_statu.Text = "异常";
                lb_upg_statu.ForeColor = System.Drawing.Color.Red;
                btn_stop.Enabled = false;
                btn_upg.Enabled = true;
                cm_p_set.Enabled = true;
                cm_databit_set.Enabled = true;
                cm_stopbit_set.Enabled = true;
                cm_serialport.Enabled = true;
                is_over_upg = false;
            }
        }

        /// <summary>
        /// The division by a zero int throws DivideByZeroException, which the empty catch swallows,
        /// so a call has no effect.
        /// </summary>
        public void throw_sendc()
        {
            try
            {
                int a = 0;
                //故意抛异常的 
                if ((1 / a) == 2)
                {

                }
            }
            catch (Exception ee)
            {

            }

        }

    


        int pg_cnt = 0;
        /// <summary>
        /// Send thread body. It fixes the frame header 0x68 0x3A and the 23-byte tail 0x00 0x45
        /// 0x2E once, then loops until UtilParam.is_upging is 0, running one step of the machine
        /// per pass with a 2 ms pause. Every step counts failed replies in upg_data_cnt and returns
        /// to 0x19 once more than upg_data_max_cnt pile up.
        /// </summary>
        public void send_upg_data()
        {
                        
            send_data[0] = 0x68;
            send_data[1] = 0x3A;

            send_data[2] = 0x57;//w
            send_data[3] = STEP_CFG_A_UPDATE;//用于配置应答的步骤

            send_data[20] = 0x00;
            send_data[21] = 0x45;
            send_data[22] = 0x2E;


            while (true)
            {
                if (UtilParam.is_upging == 0)
                {
                    return;
                }

                if (step == STEP_CFG_A_UPDATE)
                {
                    // While handshaking the packet index is held at 0, so any later packet run
                    // restarts from the first packet.
                    firm_cur_num = 0;
                    //Invoke 是同步执行，而 BeginInvoke 是异步执行
                    try
                    {
                    
                            this.Invoke(new Action(delegate {
                            progressBar_upg.Step = 1;
                            }));
                        
                    }
                    catch (Exception res)
                    {
                    }
                }

                // Parked or not running: loops back without sending.
                if (UtilParam.is_runing_upg == 0 || step == 0xff)
                {
                    continue;
                }



                try
                {
                    Thread.Sleep(2);
                    switch (step)
                    {
                        case STEP_CFG_A_UPDATE:     //升级开始，进行握手
                            this.Invoke(new EventHandler(delegate
                            {
                                lb_upg_statu.ForeColor = System.Drawing.Color.Blue;
                                if (upg_cnt % 2 == 0)
                                {
                                    progressBar_upg.Value = 0;
                                    lb_upg_statu.Text = "升级中.";
                                }
                                else
                                {
                                    lb_upg_statu.Text = "升级中..";
                                }
                                upg_cnt++;
                            }));


                            upg_data_cnt = 0;
                           
                            // The flag flips every handshake pass, and every second pass forces 8
                            // data bits, no parity and one stop bit: from 0 the first pass only
                            // sets it to 1, the next sets 8N1 and resets it to 0.
                            if (change_serial_param == 1)
                            {
                                change_serial_param = 0;
                                UtilParam.serialPort.StopBits = StopBits.One;
                                UtilParam.serialPort.Parity = Parity.None;
                                UtilParam.serialPort.DataBits = 8;

                            }
                            else if (change_serial_param == 0)
                            {
                                change_serial_param = 1;
                            }
                            

                            if (UtilParam.serialPort.IsOpen == false)
                            {
                                break;
                            }

                            num = 0;
                            send_data[2] = 0x57;
                            send_data[3] = STEP_CFG_A_UPDATE;//协议步骤
                            // Bytes 4-19 are not cleared between frames, so they still hold
                            // whatever earlier frames left there and are included in this sum.
                            send_data[20] = SUM_Check(send_data, 20);
                            // Cleared before sending so only a reply to this frame can set it.
                            is_upg_m = false;

                            // No accepted reply: every rate gets two tries before moving on. Trace
                            // from the first click: try 1 at 9600 fails, try_baud_cnt becomes 1,
                            // rate list[3] 115200; try 2 fails, count_baud 2, rate 9600; tries 3
                            // and 4 at 9600, then count_baud 1 gives 115200 twice; below 0 it
                            // wraps to the end.
                            if (Send_Data(send_data, 23) == 0)
                            {
                                if (try_baud_cnt == 1)
                                {
                                    //波特率顺序为：9600 115200
                                    count_baud--;
                                    if (count_baud < 0)
                                    {
                                        count_baud = baud_list.Count - 1;
                                    }
                                    try_baud_cnt = 0;
                                }
                                else
                                {
                                    try_baud_cnt++;
                                }
                                baud_rate = int.Parse(baud_list[count_baud]);
                                UtilParam.serialPort.BaudRate = baud_rate;
                                break;
                            }
                            // A reply of the right shape without the marker resets the retry count
                            // and keeps the current rate, so the handshake is simply sent again.
                            try_baud_cnt = 0;
                            if (is_upg_m)
                            {
                                step = STEP_CFG_A_CMD_HAND_SHAKE;
                            }


                            break;
                        case STEP_CFG_A_CMD_HAND_SHAKE:
                            if (UtilParam.serialPort.IsOpen == false)
                            {
                                // Packet frames overwrite bytes 21-22 with data, so the 23-byte
                                // tail is restored before going back to the handshake.
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }

                            // The check is greater than 15, so the 16th consecutive failure sends
                            // the run back to 0x19.
                            if (upg_data_cnt > upg_data_max_cnt)
                            {    //如果有超过nn次的错误则退回到第一步骤
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }
                            else
                            {
                                // From here on the port runs at the upgrade rate with 8N1, applied
                                // before this frame goes out.
                                baud_rate = UtilParam.baud_upg;
                                UtilParam.serialPort.BaudRate = baud_rate;
                                UtilParam.serialPort.StopBits = StopBits.One;
                                UtilParam.serialPort.Parity = Parity.None;
                                UtilParam.serialPort.DataBits = 8;
                            }


                            num = 0;
                            send_data[2] = 0x57;//0x57 写配置
                            send_data[3] = STEP_CFG_A_CMD_HAND_SHAKE;
                            send_data[20] = SUM_Check(send_data, 20);

                            if (Send_Data(send_data, 23) == 0)
                            {
                                upg_data_cnt++;   //异常计次
                                break;
                            }
                            else
                            {
                                upg_data_cnt = 0;
                                // Success resets the failure count so each step gets its own 15
                                // retries.
                                step = STEP_CFG_A_CMD_FIRMWARE;

                                this.Invoke(new EventHandler(delegate
                                {
                                    lb_upg_statu.ForeColor = System.Drawing.Color.Blue;
                                    if (upg_cnt % 2 == 0)
                                    {
                                        lb_upg_statu.Text = "升级中.";
                                    }
                                    else
                                    {
                                        lb_upg_statu.Text = "升级中..";
                                    }
                                    upg_cnt++;
                                }));
                            }
                            
                            break;
                        case STEP_CFG_A_CMD_FIRMWARE:   //升级固件
                          
                            if (UtilParam.serialPort.IsOpen == false)
                            {
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                this.Invoke(new EventHandler(delegate
                                {
                                    lb_upg_statu.ForeColor = System.Drawing.Color.Red;
                                    lb_upg_statu.Text = "检测到升级异常，返回升级步骤1.";
                                }));
                                // Waits one second with the error showing before restarting the
                                // handshake.
                                Thread.Sleep(1000);
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }

                            if (upg_data_cnt > upg_data_max_cnt)
                            {    //如果有超过nn次的错误则退回到第一步骤
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                this.Invoke(new EventHandler(delegate
                                {
                                    lb_upg_statu.ForeColor = System.Drawing.Color.Red;
                                    lb_upg_statu.Text = "检测到升级异常，返回升级步骤1.";
                                }));
                                Thread.Sleep(1000);
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }



                            send_data[2] = 0x57;
                            send_data[3] = STEP_CFG_A_CMD_FIRMWARE;

                            // Packet index is sent little-endian in bytes 4-5; the receive thread
                            // expects the reply to echo index + 1.
                            send_data[4] = (byte)firm_cur_num;
                            send_data[5] = (byte)(firm_cur_num >> 8);

                            // Copies one full packet starting at firm_cur_num * package_size; the
                            // last, possibly short, packet is left to the 0x1C step, which pads
                            // it.
                            for (int i = 0; i < UtilParam.package_size; i++)
                            {
                                send_data[6 + i] = binchar[firm_cur_num * UtilParam.package_size + i];
                            }
                            // Frame length is package_size + 9: six header and index bytes, the
                            // data, a checksum, then 0x45 0x2E. For 128 that is 137 bytes,
                            // checksum at 134 over bytes 0-133, tail at 135-136; send_data's 1024
                            // bytes bound package_size to 1015.
                            send_data[UtilParam.package_size + 9 - 3] = SUM_Check(send_data, UtilParam.package_size + 9 - 3);

                            send_data[UtilParam.package_size + 9 - 2] = 0x45;
                            send_data[UtilParam.package_size + 9 - 1] = 0x2E;

                            num = 0;
                            if (Send_Data(send_data, UtilParam.package_size + 9) == 0)
                            {
                                upg_data_cnt++;   //异常计次

                                break;
                            }
                            else
                            {
                                upg_data_cnt = 0;
                                // Advances only after the board echoed index + 1, so a failed
                                // packet is resent with the same index.
                                firm_cur_num++;

                                // With Maximum 8 this step sends packets 0-6; when firm_cur_num
                                // reaches 7 the last packet goes through step 0x1C.
                                if (firm_cur_num >= progressBar_upg.Maximum-1)
                                {
                                    step = STEP_CFG_A_CMD_LAST_FIRMWARE;
                                }
                            }

                            try
                            {
                                this.Invoke(new Action(delegate
                                {
                                    progressBar_upg.Value = firm_cur_num;
                                    // Integer percentage: 3 packets of 8 shows 37%.
                                    lb_upg_statu.Text = "升级进度：" + (firm_cur_num * 100 / progressBar_upg.Maximum) + "%";
                                    lb_upg_statu.ForeColor = System.Drawing.Color.Blue;
                                }));
                            }
                            catch (Exception sendfail)
                            {
                            }


                            break;
                        case STEP_CFG_A_CMD_LAST_FIRMWARE:
                           
                            if (UtilParam.serialPort.IsOpen == false)
                            {
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }

                            if (upg_data_cnt > upg_data_max_cnt)
                            {    //如果有超过nn次的错误则退回到第一步骤
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }



                            send_data[2] = 0x57;
                            send_data[3] = STEP_CFG_A_CMD_LAST_FIRMWARE;

                            send_data[4] = (byte)firm_cur_num;
                            send_data[5] = (byte)(firm_cur_num >> 8);

                            for (int i = 0; i < UtilParam.package_size; i++)
                            {
                                // Bytes past the end of the image are sent as zeros: for a
                                // 1000-byte file, packet 7 covers offsets 896-1023, giving 104
                                // data bytes and 24 zeros.
                                if ((firm_cur_num * UtilParam.package_size + i) > (binchar.Length - 1))
                                {
                                    send_data[6 + i] = 0;
                                }
                                else
                                {
                                    send_data[6 + i] = binchar[firm_cur_num * UtilParam.package_size + i];
                                }

                            }
                            send_data[UtilParam.package_size + 9 - 3] = SUM_Check(send_data, UtilParam.package_size + 9 - 3);

                            send_data[UtilParam.package_size + 9 - 2] = 0x45;
                            send_data[UtilParam.package_size + 9 - 1] = 0x2E;
                            
                            // The receive thread checks only the step echo here, not the packet
                            // index.
                            if (Send_Data(send_data, UtilParam.package_size + 9) == 0)
                            {
                                upg_data_cnt++;   //异常计次
                                
                                break;
                            }
                            else
                            {
                                upg_data_cnt = 0;
                                step = STEP_CFG_A_CMD_FIRMWARE_SUM;

                            }
                            break;
                        case STEP_CFG_A_CMD_FIRMWARE_SUM:
                            
                            if (UtilParam.serialPort.IsOpen == false)
                            {
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }

                            if (upg_data_cnt > upg_data_max_cnt)
                            {    //如果有超过nn次的错误则退回到第一步骤
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }
                            
                            // The sum request uses a different command byte from the 0x57 write
                            // frames.
                            send_data[2] = 0x52;
                            send_data[3] = STEP_CFG_A_CMD_FIRMWARE_SUM;

                            send_data[20] = SUM_Check(send_data, 20);

                            send_data[21] = 0x45;
                            send_data[22] = 0x2E;

                            if (Send_Data(send_data, 23) == 0)
                            {
                                upg_data_cnt++;   //异常计次

                                break;
                            }
                            // Board sum read little-endian from reply bytes 4-7: 0x10 0x27 0x00
                            // 0x00 gives 0x2710, which is 10000.
                            uint bord_firm_sum = 0;

                            bord_firm_sum = back_data[7];
                            bord_firm_sum <<= 8;
                            bord_firm_sum = back_data[6] + bord_firm_sum;
                            bord_firm_sum <<= 8;
                            bord_firm_sum = back_data[5] + bord_firm_sum;
                            bord_firm_sum <<= 8;
                            bord_firm_sum = back_data[4] + bord_firm_sum;

                            // A match moves to the status step; a mismatch ends the run parked at
                            // 0xff with the controls unlocked.
                            if (bord_firm_sum == firm_sum)
                            {
                                step = STEP_CFG_A_CMD_FIRMWARE_STATUS;
                            }
                            else
                            {
                                step = STEP_CFG_A_UPDATE;

                                step = 0xff;   //异常了，等重新连接

                                this.Invoke(new Action(delegate
                                {
                                    lb_upg_statu.Text = "升级失败，请重试!";
                                    lb_upg_statu.ForeColor = System.Drawing.Color.Red;
                                    btn_upg.Enabled = true;
                                    cm_p_set.Enabled = true;
                                    cm_databit_set.Enabled = true;
                                    cm_stopbit_set.Enabled = true;
                                    btn_stop.Enabled = false;
                                    cm_serialport.Enabled = true;
                                }));


                            }


                            break;
                        case STEP_CFG_A_CMD_FIRMWARE_STATUS:
                            
                            if (UtilParam.serialPort.IsOpen == false)
                            {
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }

                            if (upg_data_cnt > upg_data_max_cnt)
                            {    //如果有超过nn次的错误则退回到第一步骤
                                send_data[21] = 0x45;
                                send_data[22] = 0x2E;
                                step = STEP_CFG_A_UPDATE;
                                break;
                            }
                            
                            send_data[2] = 0x57;
                            send_data[3] = STEP_CFG_A_CMD_FIRMWARE_STATUS;

                            // Byte 4 carries 0x01 in the status frame.
                            send_data[4] = 0x01;

                            send_data[20] = SUM_Check(send_data, 20);

                            send_data[21] = 0x45;
                            send_data[22] = 0x2E;

                            if (Send_Data(send_data, 23) == 0)
                            {
                                upg_data_cnt++;   //异常计次

                                break;
                            }
                            
                            //这儿就能过升级成功了
                            try
                            {
                                // An accepted status reply ends the run: progress is set full and
                                // the controls are unlocked.
                                UtilParam.REV_LEN = 0;
                                
                                this.Invoke(new Action(delegate
                                {
                                    progressBar_upg.Value = progressBar_upg.Maximum;
                                    lb_upg_statu.Text = "升级成功：" + 100 + "%";
                                    lb_upg_statu.ForeColor = System.Drawing.Color.Blue;
                                    btn_upg.Enabled = true;
                                    cm_p_set.Enabled = true;
                                    cm_databit_set.Enabled = true;
                                    cm_stopbit_set.Enabled = true;
                                    btn_stop.Enabled = false;
                                    cm_serialport.Enabled = true;
                                }));

                                // Zero makes this loop return at its next check and the receive
                                // thread idle; step 0xff keeps later threads parked.
                                UtilParam.is_upging = 0;
                                UtilParam.is_runing_upg = 1;
                                step = 0xff;
                            }
                            catch (Exception eee)
                            {
                            }
                            break;

                    }
                }
                catch (Exception ee)
                {

                }

            }
        }


        int num = 0;
        /// <summary>
        /// Shared frame buffer built by send_upg_data; long enough for a packet frame of
        /// package_size + 9 bytes.
        /// </summary>
        byte[] send_data = new byte[1024];
        /// <summary>
        /// Writes len bytes and waits for the receive thread to accept a reply. It returns 0 when
        /// the port is closed or no reply arrives within dtime passes of Util.delayUs(1), and 1
        /// when recv_flag turns 0x01. An exception from Write reaches the send loop's catch, which
        /// drops that pass.
        /// </summary>
        private byte Send_Data(byte[] data, int len)
        {
            if (UtilParam.serialPort.IsOpen == false)
            {
                return 0x00;
            }
            // Cleared before writing so a reply accepted for an earlier frame cannot count for
            // this one.
            recv_flag = 0x00;
            UtilParam.serialPort.Write(data, 0, len);
            int dtime = 200;
            // Wait budget in passes: UtilParam.hank_dtime for the two handshake steps, 1000 for
            // packet 0, 200 otherwise.
            if (step == STEP_CFG_A_UPDATE || step == STEP_CFG_A_CMD_HAND_SHAKE)
            {
                dtime = UtilParam.hank_dtime;
            }

            if (step == STEP_CFG_A_CMD_FIRMWARE)
            {
                if (firm_cur_num == 0)
                {
                    dtime = 1000; //第一个包特殊处理下
                }
            }


            int n = 0;
            while (recv_flag == 0x00)
            {
                n++;
                if (n >= dtime)
                {
                    return 0x00;

                }
                Util.delayUs(1);
            }
            return 0x01;
        }

        /// <summary>
        /// Toggled on each handshake pass; see the 0x19 case in send_upg_data.
        /// </summary>
        private int change_serial_param = 0;



        /// <summary>
        /// Tries to close the port, discarding input and disposing it each pass; cnt_close caps it
        /// at six passes with 1 ms between them. Exceptions are swallowed.
        /// </summary>
        public void close_serial()
        {
            try
            {
                int cnt_close = 0;
                while (UtilParam.serialPort.IsOpen)
                {
                    UtilParam.serialPort.DiscardInBuffer();
                    //注销
                    UtilParam.serialPort.Dispose();

                    UtilParam.serialPort.Close();
                    if (cnt_close == 5)
                    {
                        break;
                    }
                    cnt_close++;
                    Thread.Sleep(1);
                }
            }
            catch (Exception ee)
            {

            }

        }



        /// <summary>
        /// Written by the UI and send threads and read by the receive thread and Send_Data; the
        /// constructor replaces this starting value with 255.
        /// </summary>
        private byte step = STEP_CFG_A_UPDATE;
     

       
        /// <summary>
        /// Index of the next packet; ushort matches the two index bytes in each frame, so at most
        /// 65535 packets can be numbered.
        /// </summary>
        ushort firm_cur_num = 0;
        int firm_sum = 0;


        /// <summary>
        /// Consecutive failed replies in the current step; cleared on success and on each handshake
        /// pass.
        /// </summary>
        int upg_data_cnt = 0;
        /// <summary>
        /// Retry limit: the step gives up on the 16th consecutive failure.
        /// </summary>
        int upg_data_max_cnt = 15;
        /// <summary>
        /// Counts handshake failures at the current rate; after the second one count_baud moves to
        /// the next rate.
        /// </summary>
        int try_baud_cnt = 0;
        

        /// <summary>
        /// Parks the machine before the form closes; both branches of the inner check allow the
        /// close.
        /// </summary>
        private void Upg_frm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                closeUpg();
                try
                {
                    if (UtilParam.is_runing_upg == 1)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = false;
                    }

                }
                catch (Exception sd)
                {
                    // If the check throws, closing is cancelled and timer1 is started.
                    e.Cancel = true;
                    timer1.Enabled = true;
                }
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee.Message);
            }
            

        }

      
      

        /// <summary>
        /// Reconnect sequence: close the port, park the machine, then reopen with the current
        /// snapshot settings.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            close_serial();
            closeUpg();
            con_ser();
        }

 
        /// <summary>
        /// Aborts both worker threads, drops buffered input and resets the shared flags, leaving
        /// UtilParam.CUR_BAUD at 115200 for the rest of the program.
        /// </summary>
        private void Upg_frm_FormClosed(object sender, FormClosedEventArgs e)
        {
           
            try
            {
                if (send_thread != null)
                {
                    if (send_thread.IsAlive)
                    {
                        send_thread.Abort();
                    }
                }
                if (recv_thread != null)
                {
                    if (recv_thread.IsAlive)
                    {
                        recv_thread.Abort();
                    }
                }

                try
                {
                    // The discard gets its own catch so a closed or disposed port does not skip
                    // the resets below.
                    UtilParam.serialPort.DiscardInBuffer();
                }
                catch (Exception ep)
                {

                }

                UtilParam.IS_WORKING = false;
                UtilParam.upg_status = 0;
                UtilParam.CUR_BAUD =115200;
            }
            catch (Exception eeeeeeee)
            {

            }



        }

        /// <summary>
        /// The three option fields hand each key press to Util.Uint32_textBox_KeyPress.
        /// </summary>
        private void txt_page_size_KeyPress(object sender, KeyPressEventArgs e)
        {
            Util.Uint32_textBox_KeyPress(sender, e);
        }

        private void txt_baudupg_KeyPress(object sender, KeyPressEventArgs e)
        {
            Util.Uint32_textBox_KeyPress(sender, e);
        }

        private void txt_hank_dtime_KeyPress(object sender, KeyPressEventArgs e)
        {
            Util.Uint32_textBox_KeyPress(sender, e);
        }

        private void cmb_dev_index_Click(object sender, EventArgs e)
        {
        }
    }
}
