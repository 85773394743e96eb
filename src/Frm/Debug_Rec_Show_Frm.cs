/*
 * Shows debug records in a read-only rich text box by draining UtilParam.queue_debug on a 100 ms
 * UI timer. Other code only enqueues and this window removes, so each record is appended here at
 * most once. The timer is stopped when the form closes, so a closed window no longer takes records
 * from the queue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VLAN_SET.entity;

namespace VLAN_SET.Frm
{
    /// <summary>
    /// 调试记录窗口: 显示 add_debug_rec 在本窗口打开期间加入 UtilParam.queue_debug 的收发记录
    /// </summary>
    public class Debug_Rec_Show_Frm : Form
    {
        private RichTextBox rtb_rec;
        private Timer timer_show;

        public Debug_Rec_Show_Frm(Form1 form_parent)
        {
            this.Text = "调试记录";
            this.Size = new Size(800, 450);
            this.StartPosition = FormStartPosition.CenterScreen;

            rtb_rec = new RichTextBox();
            rtb_rec.Dock = DockStyle.Fill;
            rtb_rec.ReadOnly = true;
            rtb_rec.BackColor = Color.White;
            this.Controls.Add(rtb_rec);

            timer_show = new Timer();
            timer_show.Interval = 100;
            timer_show.Tick += timer_show_Tick;
            timer_show.Start();
            this.FormClosed += (s, e) => timer_show.Stop();
        }

        private void timer_show_Tick(object sender, EventArgs e)
        {
            Debug_rec rec;
            while (UtilParam.queue_debug.TryDequeue(out rec))
            {
                // The caret moves to the end before SelectionColor is set, so the appended line
                // takes that record's colour and existing text keeps its own.
                rtb_rec.SelectionStart = rtb_rec.TextLength;
                rtb_rec.SelectionColor = rec.color_by;
                rtb_rec.AppendText(rec.RTime + " " + rec.Content + "\n");
            }
            // Scrolls to the end on every tick, even when nothing arrived.
            rtb_rec.ScrollToCaret();
        }
    }
}
