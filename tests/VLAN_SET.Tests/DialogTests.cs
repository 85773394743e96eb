/*
 * xUnit tests that drive the speed/master dialog, the isolation windows and the upgrade dialog
 * through the main form. Each test connects, hands each modal dialog a sequence of Func<bool>
 * steps, and then checks both the form's controls and sim.State. The tests share TestBase's form,
 * sim, Connect and Open, and the static UtilParam flags, which one test resets by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VLAN_SET;
using VLAN_SET.Frm;
using Xunit;

namespace VLAN_SET.Tests
{
    public class SpeedSlaveTests : TestBase
    {
        /// <summary>
        /// A port's config button is the one Button inside that port's panel in p_speed_slave_arr;
        /// Single throws if the panel holds none or several.
        /// </summary>
        Button ConfigButton(int port) => Ui.Get<Panel[]>(form, "p_speed_slave_arr")[port].Controls.OfType<Button>().Single();

        [Fact]
        public void Save_SwitchTakesSpeedAndMaster_RowShowsThem()
        {
            Connect("--t1", "8", "--net", "16");
            Ui.DuringModal(f => f is Speed_Slave_Frm, SetSpeedSlave);
            Ui.Click(ConfigButton(10));
            Ui.WaitStatus(form, "设置完成.");
            // Index 0 (百兆) is sent as speed code 1 and Master as mode 1, so both stored values are
            // 1.
            Assert.Equal(1, sim.State.ports[10].speed);
            Assert.Equal(1, sim.State.ports[10].ms);
            Assert.Equal("百兆", Ui.Get<Label[]>(form, "lb_speed_arr")[10].Text);
            Assert.Equal("Master", Ui.Get<Label[]>(form, "lb_slave_arr")[10].Text);
            // After a fresh read the row must still show Master, so the value shown comes from the
            // device and not only from the dialog's own label update.
            Ui.Click(form, "btn_get_info");
            Ui.WaitStatus(form, "获取数据完成.");
            Assert.Equal("Master", Ui.Get<Label[]>(form, "lb_slave_arr")[10].Text);
        }

        [Fact]
        public void Save_WhileAnotherRequestRuns_IsRefused()
        {
            Connect("--t1", "8", "--net", "16");
            // STOP keeps the read below unanswered, so that read is still in progress when the
            // dialog saves.
            sim.Signal("STOP");
            Ui.Click(form, "btn_get_info");
            string seen = null;
            // A refused save leaves the dialog open, so one more step records the status text and
            // closes the dialog itself.
            Ui.DuringModal(f => f is Speed_Slave_Frm, f => SetSpeedSlave(f).Concat(new Func<bool>[] { () => { seen = Ui.Status(form); f.Close(); return true; } }));
            Ui.Click(ConfigButton(10));
            Assert.Equal("工作中,请稍后再试.", seen);
            // The pending read must end in a timeout before sim is resumed.
            Ui.WaitStatus(form, "超时.");
            sim.Signal("CONT");
            Ui.Pump(() => false, 500);
            // Speed is still 2 after sim resumes, so the refused save sent nothing.
            Assert.Equal(2, sim.State.ports[10].speed);
        }

        /// <summary>
        /// One step: pick 百兆 and Master, click save, and return true.
        /// </summary>
        static IEnumerable<Func<bool>> SetSpeedSlave(Form f)
        {
            yield return () =>
            {
                Ui.Get<ComboBox>(f, "cm_speed").SelectedIndex = 0;
                Ui.Get<ComboBox>(f, "cm_slave").SelectedIndex = 1;
                Ui.Click(f, "btn_save");
                return true;
            };
        }
    }

    public class IsolationTests : TestBase
    {
        /// <summary>
        /// Opens the overview window, clicks the button labelled CH(chl+1), and returns the channel
        /// dialog once its status is no longer empty or the loading text.
        /// </summary>
        Form Channel(int chl)
        {
            Ui.Click(form, "btn_open_Isolation_set");
            var all = Application.OpenForms.OfType<Isolation_All_Frm>().Single();
            Ui.Click(all.Controls.OfType<Button>().Single(b => b.Text == "CH" + (chl + 1)));
            var frm = Application.OpenForms.OfType<Isolation_Frm>().Single();
            Ui.Pump(() => Text(frm) != "" && Text(frm) != "获取隔离配置中...", 10000);
            return frm;
        }

        static string Text(Form f) => Ui.Get<Label>(f, "lb_status").Text;

        [Fact]
        public void Open_RefusedWithoutConnectionOrOnModelWithout6502()
        {
            // First half: without a connection the button is refused. The receive thread and form
            // are then torn down, and the busy flag is cleared by hand, so Connect can build a
            // fresh form for the model check.
            Open();
            Ui.Click(form, "btn_open_Isolation_set");
            Assert.Equal("连接未打开.", Ui.Status(form));
            Ui.Get<Thread>(form, "recv_thread").Abort();
            form.Dispose();
            UtilParam.is_working = 0;
            Connect("--model", "S2400");
            Ui.Click(form, "btn_open_Isolation_set");
            // With model S2400 the button is refused and no overview window is left open.
            Assert.Equal("此设备不支持隔离配置.", Ui.Status(form));
            Assert.Empty(Application.OpenForms.OfType<Isolation_All_Frm>());
        }

        [Theory]
        [InlineData(false, "保存隔离配置完成.")]
        [InlineData(true, "保存隔离配置完成(已应用所有通道).")]
        public void ReadToggleSave_SwitchHoldsChannel(bool toAll, string status)
        {
            Connect();
            var frm = Channel(2);
            Assert.Equal("获取隔离配置完成.", Text(frm));
            // A fresh read shows all eight mask bits of channel 2 as 开, with studio set to yes.
            Assert.All(Enumerable.Range(0, 8), i => Assert.Equal("开", Ui.Get<Label>(frm, "uilb_mask_" + i).Text));
            Assert.True(Ui.Get<RadioButton>(frm, "rb_studio_yes").Checked);
            // Bits 0 and 7 are toggled off, so the mask expected below is 0xFF with those bits
            // cleared: 0x7E.
            Ui.Click(frm, "uilb_mask_0");
            Ui.Click(frm, "uilb_mask_7");
            Ui.Get<RadioButton>(frm, "rb_iso_yes").Checked = true;
            Ui.Get<RadioButton>(frm, "rb_studio_no").Checked = true;
            Ui.Get<CheckBox>(frm, "cb_use_all").Checked = toAll;
            Ui.Click(frm, "ui_btn_confirm");
            Assert.True(Ui.Pump(() => Text(frm) == status, 10000), Text(frm));
            var st = sim.State;
            Assert.Equal(1, st.iso_flag);
            for (int i = 0; i < 8; i++)
                Assert.Equal(i == 2 || toAll ? new[] { 0x7E, 0 } : new[] { 0xFF, 1 }, st.iso[i]);
        }

        [Fact]
        public void ChannelAboveConfigurableCount_IsRefusedAndCannotSave()
        {
            // Only four channels are configurable, so CH5 (index 4) is refused; confirming then
            // only reports that no isolation data was fetched.
            Connect("--iso-channels", "4");
            var frm = Channel(4);
            Assert.Equal("该通道无法配置.", Text(frm));
            Ui.Click(frm, "ui_btn_confirm");
            Assert.Equal("未获取隔离信息,请重新获取.", Text(frm));
        }
    }

    public class UpgradeTests : TestBase
    {
        /// <summary>
        /// Cases: a 300-byte image with sum offset 0 succeeds, the same image with offset 1 fails,
        /// and size -1 leaves the file box empty so the dialog asks for a file.
        /// </summary>
        [Theory]
        [InlineData(300, "0", "升级成功：100%")]
        [InlineData(300, "1", "升级失败，请重试!")]
        [InlineData(-1, "0", "请选择文件")]
        public void Upgrade_SendsImage(int size, string sumOffset, string status)
        {
            Connect("--sum-offset", sumOffset);
            // Byte i is i*7+3 wrapped to a byte, e.g. i = 36 gives 255 and i = 37 gives 6; a size
            // of -1 is clamped to an empty file.
            byte[] image = Enumerable.Range(0, Math.Max(size, 0)).Select(i => (byte)(i * 7 + 3)).ToArray();
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, image);
            string seen = null;
            int bar = -1;
            Ui.DuringModal(f => f is Upg_frm, f => Upgrade(f, size < 0 ? "" : file, status, s => seen = s, b => bar = b));
            Ui.Click(form, "btn_upg");
            File.Delete(file);
            Assert.Equal(status, seen);
            // upg_status must be back at 0 after every outcome.
            Assert.Equal(0, UtilParam.upg_status);
            if (status.StartsWith("升级成功"))
            {
                Assert.Equal(3, bar);
                // The firmware is held as a hex string, and each pair of characters is parsed back
                // into one byte. The first size bytes must equal the image, and everything after
                // them must be zero.
                byte[] held = Enumerable.Range(0, sim.State.firmware.Length / 2).Select(i => Convert.ToByte(sim.State.firmware.Substring(2 * i, 2), 16)).ToArray();
                Assert.Equal(image, held.Take(size));
                Assert.All(held.Skip(size), b => Assert.Equal(0, b));
            }
            // A final read checks the link still works once the upgrade dialog is closed.
            Ui.Click(form, "btn_get_info");
            Ui.WaitStatus(form, "获取数据完成.");
        }

        /// <summary>
        /// Three steps: enter the path and start the upgrade, wait until the status label shows the
        /// expected text, then record the label and the progress value and close the dialog.
        /// </summary>
        static IEnumerable<Func<bool>> Upgrade(Form f, string file, string status, Action<string> seen, Action<int> bar)
        {
            var label = Ui.Get<Label>(f, "lb_upg_statu");
            yield return () =>
            {
                Ui.Get<TextBox>(f, "txt_file").Text = file;
                Ui.Click(f, "btn_upg");
                return true;
            };
            yield return () => label.Text == status;
            yield return () =>
            {
                seen(label.Text);
                bar(Ui.Get<ProgressBar>(f, "progressBar_upg").Value);
                f.Close();
                return true;
            };
        }
    }
}
