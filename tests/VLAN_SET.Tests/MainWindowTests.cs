/*
 * Tests of the main window against sim: start-up state, serial port listing, connecting and
 * disconnecting, reading small and larger models, and the bad-CRC, timeout and bad-input paths.
 * They also cover saving VLANs and the slave ID, and factory reset. Most tests check both the
 * controls and the values in sim.State, so a save that only updates the form still fails.
 */
using System.Linq;
using System.Windows.Forms;
using VLAN_SET;
using Xunit;

namespace VLAN_SET.Tests
{
    public class MainWindowTests : TestBase
    {
        [Fact]
        public void Start_ShowsTitleWithVersionAndHiddenPortRows()
        {
            Open();
            // The caption ends with the version string; the About test checks the same suffix.
            Assert.EndsWith(UtilParam.VER, form.Text);
            var rows = Ui.Get<Panel[]>(form, "panels_arr");
            // All 32 port rows exist from the start, and every one stays hidden until a device is
            // read.
            Assert.Equal(32, rows.Length);
            Assert.All(rows, r => Assert.False(r.Visible));
        }

        [Fact]
        public void Refresh_ListsNewPortAndSelectsFirst()
        {
            Open();
            // The sim is created after the form is open, so its port can appear only through the
            // refresh button.
            sim = new Sim();
            Ui.Click(form, "pictureBox_reflash");
            var ports = Ui.Get<ComboBox>(form, "cm_serialport");
            Assert.Contains(sim.Port, ports.Items.Cast<string>());
            Assert.Equal(0, ports.SelectedIndex);
            Assert.Equal("刷新串口完成", Ui.Status(form));
        }

        [Fact]
        public void Connect_OpensPortAndReads_SecondClickCloses()
        {
            Connect();
            Assert.Equal("断开连接", Ui.Get<Button>(form, "btn_con").Text);
            Assert.Equal(115200, UtilParam.serialPort.BaudRate);
            Assert.Equal(8, Ui.Get<Panel[]>(form, "panels_arr").Count(p => p.Visible));
            Ui.Click(form, "btn_con");
            Assert.False(UtilParam.serialPort.IsOpen);
            Assert.Equal("开始连接", Ui.Get<Button>(form, "btn_con").Text);
        }

        [Fact]
        public void Connect_PortThatCannotOpen_ShowsError()
        {
            Open();
            // A port name that cannot be opened must produce an error status and leave CONSTATUS
            // at 0.
            Ui.Get<ComboBox>(form, "cm_serialport").Text = "/dev/ttyUSB89";
            Ui.Click(form, "btn_con");
            Assert.StartsWith("连接异常", Ui.Status(form));
            Assert.Equal(0, UtilParam.CONSTATUS);
        }

        [Fact]
        public void Read_SmallDevice_ShowsModelVersionSlaveAndRows()
        {
            Connect("--model", "S6502-4T4", "--version", "V1.2", "--version-bytes", "0A0B0C0D");
            Ui.Click(form, "btn_get_info");
            Ui.WaitStatus(form, "获取数据完成.");
            Assert.EndsWith("-S6502-4T4", Ui.Get<Label>(form, "lb_model").Text);
            // The version text is followed by the raw version bytes in hex, in parentheses.
            Assert.Equal("V1.2(0A0B0C0D)", Ui.Get<Label>(form, "lb_version").Text);
            Assert.Equal("1", Ui.Get<TextBox>(form, "txt_slaveId").Text);
            // For S6502-4T4, IS_ISO is on and IS_24_DEV is off, and no port gets a speed/master
            // panel.
            Assert.True(UtilParam.IS_ISO);
            Assert.False(UtilParam.IS_24_DEV);
            Assert.Equal(8, Ui.Get<Panel[]>(form, "panels_arr").Count(p => p.Visible));
            Assert.All(Ui.Get<Panel[]>(form, "p_speed_slave_arr"), p => Assert.False(p.Visible));
            Assert.Equal("1", Boxes("pvid_textBoxes_arr")[7].Text);
        }

        [Fact]
        public void Read_LargerDevice_ShowsSpeedMasterFromFirstCount()
        {
            Connect("--model", "S2400", "--t1", "8", "--net", "16");
            Assert.False(UtilParam.IS_ISO);
            Assert.True(UtilParam.IS_24_DEV);
            var rows = Ui.Get<Panel[]>(form, "panels_arr");
            var speed = Ui.Get<Panel[]>(form, "p_speed_slave_arr");
            Assert.Equal(24, rows.Count(p => p.Visible));
            // Speed/master panels show only for indices 8 to 23, starting at the first port after
            // the 8 T1 ports.
            Assert.Equal(Enumerable.Range(8, 16), Enumerable.Range(0, 32).Where(i => speed[i].Visible));
            // Port 8 reads back as 千兆 and Auto, the display names for speed code 2 and mode 2.
            Assert.Equal("千兆", Ui.Get<Label[]>(form, "lb_speed_arr")[8].Text);
            Assert.Equal("Auto", Ui.Get<Label[]>(form, "lb_slave_arr")[8].Text);
        }

        [Fact]
        public void Read_ReplyWithWrongCrc_ShowsCrcError()
        {
            sim = new Sim("--bad-crc");
            Open();
            Ui.Get<ComboBox>(form, "cm_serialport").Text = sim.Port;
            Ui.Click(form, "btn_con");
            // The form connects by hand here so the bad-CRC sim is used, and the test waits for
            // is_working to clear before starting its own read.
            Ui.Pump(() => UtilParam.is_working == 0, 10000, 200);
            Ui.Click(form, "btn_get_info");
            Ui.WaitStatus(form, "CRC校验失败.");
            // After a CRC failure every row must stay hidden, so nothing from the bad reply is
            // shown.
            Assert.All(Ui.Get<Panel[]>(form, "panels_arr"), p => Assert.False(p.Visible));
        }

        [Fact]
        public void Read_SwitchStopped_TimesOut()
        {
            Connect();
            sim.Signal("STOP");
            Ui.Click(form, "btn_get_info");
            Ui.WaitStatus(form, "超时.");
        }

        [Fact]
        public void Save_ChangedPortsAndSlaveId_SwitchHoldsThem()
        {
            Connect();
            Boxes("pvid_textBoxes_arr")[1].Text = "100";
            Ui.Get<ComboBox[]>(form, "vlanMode_comboBoxes_arr")[2].SelectedIndex = 1;
            // Port 2 is switched to mode 1 and given the space-separated tags 10 and 20.
            Boxes("vlan_tag_textBoxes_arr")[2].Text = "10 20";
            Ui.Get<TextBox>(form, "txt_slaveId").Text = "7";
            Ui.Click(form, "btn_save");
            Ui.WaitStatus(form, "设置完成.");
            var st = sim.State;
            Assert.Equal(100, st.ports[1].pvid);
            // Saving a PVID also sets the untagged VLAN to the same value.
            Assert.Equal(100, st.ports[1].untag);
            Assert.Equal(1, st.ports[2].type);
            Assert.Equal(new[] { 10, 20 }, st.ports[2].tags.Take(2));
            // Tag slots past the given tags are filled with zeros.
            Assert.All(st.ports[2].tags.Skip(2), t => Assert.Equal(0, t));
            Assert.Equal(7, st.slave_id);
            Assert.Equal("100", Boxes("pvid_textBoxes_arr")[1].Text);
            // The tag box now holds the list with a trailing space, so the boxes were refilled
            // after the save.
            Assert.Equal("10 20 ", Boxes("vlan_tag_textBoxes_arr")[2].Text);
            Assert.Equal("7", Ui.Get<TextBox>(form, "txt_slaveId").Text);
        }

        [Fact]
        public void Save_LargerDevice_CommitsAndPollsProgress()
        {
            Connect("--t1", "8", "--net", "16");
            Boxes("pvid_textBoxes_arr")[20].Text = "300";
            Ui.Click(form, "btn_save");
            // On this layout the save reports progress, and at 50 the device still holds the old
            // PVID of 1.
            Assert.True(Ui.Pump(() => Ui.Status(form).StartsWith("保存配置中，进度：50")));
            Assert.Equal(1, sim.State.ports[20].pvid);
            Ui.WaitStatus(form, "设置完成.", 60000);
            Assert.Equal(300, sim.State.ports[20].pvid);
        }

        /// <summary>
        /// Yes copies CH1's PVID of 5 to every port. No cancels the save, ends with a read, and
        /// leaves every PVID at 1.
        /// </summary>
        [Theory]
        [InlineData(DialogResult.Yes, 5, "设置完成.")]
        [InlineData(DialogResult.No, 1, "获取数据完成.")]
        public void Save_AllPortsFromCh1_AfterConfirmation(DialogResult answer, int pvid, string status)
        {
            Connect();
            Boxes("pvid_textBoxes_arr")[0].Text = "5";
            Ui.Get<CheckBox>(form, "cb_isall_use_g1").Checked = true;
            Ui.Answer(answer);
            Ui.Click(form, "btn_save");
            Ui.WaitStatus(form, status);
            Assert.All(sim.State.ports, p => Assert.Equal(pvid, p.pvid));
            // vlan_id[1] of the first entry holds CH1's PVID, matching the device in both cases.
            Assert.Equal(pvid, form.Info_Set_arr[0].vlan_id[1]);
        }

        /// <summary>
        /// Each bad value names CH2 and its rule: 5000 is above 4096, 70000 gets the out-of-range
        /// message, a repeated tag is refused, and 33 tags exceed the maximum count.
        /// </summary>
        [Theory]
        [InlineData("pvid_textBoxes_arr", "5000", "CH2 PVid赋值错误,取值范围(0~4096).")]
        [InlineData("pvid_textBoxes_arr", "70000", "CH2 PVid赋值错误或超出范围,取值范围(0~4096).")]
        [InlineData("vlan_tag_textBoxes_arr", "10 20 10", "CH2 Vlan tag赋值错误,值不能重复.")]
        [InlineData("vlan_tag_textBoxes_arr", "1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20 21 22 23 24 25 26 27 28 29 30 31 32 33", "CH2 Vlan tag赋值错误,超出最大组数.")]
        public void Save_BadValue_StopsWithStatusAndWritesNothing(string boxes, string text, string status)
        {
            Connect();
            Ui.Get<ComboBox[]>(form, "vlanMode_comboBoxes_arr")[1].SelectedIndex = 1;
            Boxes(boxes)[1].Text = text;
            Ui.Click(form, "btn_save");
            Assert.Equal(status, Ui.Status(form));
            // Validation fails before anything is sent: is_working stays 0 and no port's type
            // changes.
            Assert.Equal(0, UtilParam.is_working);
            Assert.All(sim.State.ports, p => Assert.Equal(0, p.type));
        }

        /// <summary>
        /// A failed validation keeps the pending changes: once the bad tag is cleared, the next
        /// save still writes port 2's mode and PVID 100.
        /// </summary>
        [Fact]
        public void Save_BadValueFixed_NextSaveWritesTheChangedPort()
        {
            Connect();
            Ui.Get<ComboBox[]>(form, "vlanMode_comboBoxes_arr")[1].SelectedIndex = 1;
            Boxes("pvid_textBoxes_arr")[1].Text = "100";
            Boxes("vlan_tag_textBoxes_arr")[1].Text = "5000";
            Ui.Click(form, "btn_save");
            Assert.Equal("CH2 Vlan tag赋值错误,取值范围(0~4096).", Ui.Status(form));
            Boxes("vlan_tag_textBoxes_arr")[1].Text = "";
            Ui.Click(form, "btn_save");
            Ui.WaitStatus(form, "设置完成.");
            Assert.Equal(1, sim.State.ports[1].type);
            Assert.Equal(100, sim.State.ports[1].pvid);
        }

        /// <summary>
        /// A change to the slave ID alone ends with its own status; 300 is rejected and the device
        /// keeps ID 1.
        /// </summary>
        [Theory]
        [InlineData("9", "保存完成.", 9)]
        [InlineData("300", "设置从站ID值错误，请检查.", 1)]
        public void Save_SlaveIdAlone(string text, string status, int held)
        {
            Connect();
            Ui.Get<TextBox>(form, "txt_slaveId").Text = text;
            Ui.Click(form, "btn_save");
            Ui.WaitStatus(form, status);
            Assert.Equal(held, sim.State.slave_id);
        }

        [Fact]
        public void FactoryReset_RestoresDefaultsAndReadsBack()
        {
            Connect();
            Boxes("pvid_textBoxes_arr")[0].Text = "100";
            Ui.Get<TextBox>(form, "txt_slaveId").Text = "9";
            Ui.Click(form, "btn_save");
            Ui.WaitStatus(form, "设置完成.");
            Assert.Equal(100, sim.State.ports[0].pvid);
            // Factory reset returns the PVID and slave ID to 1 on the device and refreshes both
            // boxes.
            Ui.Click(form, "btn_default");
            Ui.WaitStatus(form, "恢复出厂完成.");
            Assert.Equal(1, sim.State.ports[0].pvid);
            Assert.Equal(1, sim.State.slave_id);
            Assert.Equal("1", Boxes("pvid_textBoxes_arr")[0].Text);
            Assert.Equal("1", Ui.Get<TextBox>(form, "txt_slaveId").Text);
        }
    }
}
