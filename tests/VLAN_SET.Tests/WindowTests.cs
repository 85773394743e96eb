/*
 * Tests settings persistence, the debug and About windows, and proportional resizing. Settings are
 * key:value lines that the constructor reads and that closing writes back. The close test runs the
 * real executable under mono and closes its window through X11, so the file is written by a real
 * process exit. The X11 helper finds that window by a title ending in UtilParam.VER.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using VLAN_SET;
using VLAN_SET.Frm;
using Xunit;

namespace VLAN_SET.Tests
{
    public class WindowTests : TestBase
    {
        [Theory]
        [InlineData("", "/tmp/a.bin")]
        [InlineData("no colon\n", "")]
        public void Start_RestoresSavedPortAndUpgradeFile_UntilABadLine(string badLine, string url)
        {
            sim = new Sim();
            File.WriteAllText(Settings, "cm_serialport:" + sim.Port + "\n" + badLine + "upg_file_url:/tmp/a.bin\n");
            // Settings are read in the constructor, so no connect is needed.
            form = new Form1();
            Assert.Equal(sim.Port, Ui.Get<ComboBox>(form, "cm_serialport").Text);
            Assert.Equal(url, UtilParam.upg_file_url);
        }

        [Fact]
        public void Close_WritesSettingsFile()
        {
            sim = new Sim();
            // The program's own build, beside its config with the binding redirects.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The executable sits under src at the same relative build path as the test assembly
            // sits under tests/VLAN_SET.Tests.
            string exe = Path.Combine(Sim.Root, "src", bin.Substring(Path.Combine(Sim.Root, "tests", "VLAN_SET.Tests").Length + 1), "VLAN_SET.exe");
            string cfg = Path.Combine(Path.GetDirectoryName(exe), "syscfg.txt");
            // The keys are written in the opposite order to the one expected afterwards, so a
            // matching file shows it was regenerated on close.
            File.WriteAllText(cfg, "upg_file_url:/tmp/b.bin\ncm_serialport:" + sim.Port);
            var proc = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
            try
            {
                IntPtr window = IntPtr.Zero;
                Assert.True(Ui.Pump(() => (window = X11.Find(UtilParam.VER)) != IntPtr.Zero, 30000), "main window not found");
                X11.Close(window);
                Assert.True(proc.WaitForExit(30000));
                Assert.Equal(new[] { "cm_serialport:" + sim.Port, "upg_file_url:/tmp/b.bin" }, File.ReadAllLines(cfg));
            }
            finally
            {
                // The process is killed if it is still running, so a failed assertion cannot leave
                // it open, and the config file is removed either way.
                if (!proc.HasExited) proc.Kill();
                File.Delete(cfg);
            }
        }

        [Fact]
        public void DebugWindow_ShowsTxAndRxOfARead()
        {
            Connect();
            Ui.Click(Ui.Get<ToolStripMenuItem>(form, "tsm_debug_show"));
            var debug = Application.OpenForms.OfType<Debug_Rec_Show_Frm>().Single();
            Ui.Click(form, "btn_get_info");
            Ui.WaitStatus(form, "获取数据完成.");
            var box = Ui.Get<RichTextBox>(debug, "rtb_rec");
            // The RX line is awaited because the debug window drains its queue on a 100 ms timer,
            // which can run after the status has already changed.
            Assert.True(Ui.Pump(() => box.Text.Contains("获取信息RX:68 3A 52 11"), 5000), box.Text);
            string tx = "获取信息Tx:68 3A 52 09 00 00 45 2E";
            // Each line starts with the time to the millisecond and a space, followed by the
            // record's content.
            Assert.Matches(@"\d\d:\d\d:\d\d\.\d{3} " + tx, box.Text);
            box.Select(box.Text.IndexOf(tx), tx.Length);
            // Sent lines are black and received lines blue, taken from each record's color_by.
            Assert.Equal(Color.Black.ToArgb(), box.SelectionColor.ToArgb());
            // Only the first 8 characters of the received line are selected, enough to check its
            // colour.
            box.Select(box.Text.IndexOf("获取信息RX:"), 8);
            Assert.Equal(Color.Blue.ToArgb(), box.SelectionColor.ToArgb());
        }

        [Fact]
        public void About_ShowsNameAndVersion()
        {
            Open();
            string shown = null;
            Ui.DuringModal(f => f is About_Frm, f => new Func<bool>[] { () => { shown = Ui.Get<Label>(f, "lb_title").Text; Ui.Click(f, "btn_ok"); return true; } });
            Ui.Click(Ui.Get<ToolStripMenuItem>(form, "tsm_about"));
            // The About label copies the main window's caption, which ends with the version.
            Assert.Equal(form.Text, shown);
            Assert.EndsWith(UtilParam.VER, shown);
        }

        [Fact]
        public void Resize_ScalesControlsAndPortRowsFromTheirTags()
        {
            Connect();
            var save = Ui.Get<Button>(form, "btn_save");
            var row = Ui.Get<Panel[]>(form, "panels_arr")[3];
            int saveWidth = save.Width, rowTop = row.Top;
            Size size = form.Size;
            // The window grows by half: a button and a port row must scale by 3/2 within 3 px.
            // Returning to the original size must restore them exactly, so sizes come from stored
            // originals and are not compounded.
            form.Size = new Size(size.Width * 3 / 2, size.Height * 3 / 2);
            Ui.Pump(() => false, 200);
            Assert.InRange(save.Width, saveWidth * 3 / 2 - 3, saveWidth * 3 / 2 + 3);
            Assert.InRange(row.Top, rowTop * 3 / 2 - 3, rowTop * 3 / 2 + 3);
            form.Size = size;
            Ui.Pump(() => false, 200);
            Assert.Equal(saveWidth, save.Width);
            Assert.Equal(rowTop, row.Top);
        }
    }

    /// <summary>Finds a top-level window by title and closes it as a window manager's close button does.</summary>
    static class X11
    {
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr d);
        [DllImport("libX11")] static extern int XQueryTree(IntPtr d, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
        [DllImport("libX11")] static extern int XFetchName(IntPtr d, IntPtr w, out IntPtr name);
        [DllImport("libX11")] static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
        [DllImport("libX11")] static extern int XSendEvent(IntPtr d, IntPtr w, bool propagate, IntPtr mask, long[] ev);
        [DllImport("libX11")] static extern int XFlush(IntPtr d);
        [DllImport("libX11")] static extern int XFree(IntPtr p);

        /// <summary>
        /// One display connection is opened when the class is first used, and every call below uses
        /// it.
        /// </summary>
        static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

        public static IntPtr Find(string titleEnd)
        {
            // Only direct children of the root window are searched; the child array XQueryTree
            // returns is freed in finally.
            XQueryTree(display, XDefaultRootWindow(display), out _, out _, out IntPtr children, out int n);
            try
            {
                for (int i = 0; i < n; i++)
                {
                    // children is an array of n window IDs, each read at its pointer-sized offset.
                    IntPtr w = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                    // Windows without a name are skipped; XFetchName returns 0 for them.
                    if (XFetchName(display, w, out IntPtr name) == 0 || name == IntPtr.Zero) continue;
                    byte[] bytes = new byte[0];
                    // Measures the C string up to its terminating zero, growing the buffer one
                    // byte per character. It then copies the bytes and frees the X string before
                    // decoding them as UTF-8.
                    for (int len = 0; Marshal.ReadByte(name, len) != 0; len++) Array.Resize(ref bytes, len + 1);
                    Marshal.Copy(name, bytes, 0, bytes.Length);
                    XFree(name);
                    if (Encoding.UTF8.GetString(bytes).EndsWith(titleEnd)) return w;
                }
                return IntPtr.Zero;
            }
            finally
            {
                if (children != IntPtr.Zero) XFree(children);
            }
        }

        /// <summary>
        /// Sends WM_DELETE_WINDOW under WM_PROTOCOLS, the request a client receives when the user
        /// closes its window.
        /// </summary>
        public static void Close(IntPtr window)
        {
            // XClientMessageEvent in XEvent's 24 longs: type, serial, send_event, display, window, message_type, format, data.
            var ev = new long[24];
            ev[0] = 33;
            ev[4] = window.ToInt64();
            ev[5] = XInternAtom(display, "WM_PROTOCOLS", false).ToInt64();
            // Format 32 means the data words are read as longs; the first one carries the
            // WM_DELETE_WINDOW atom.
            ev[6] = 32;
            ev[7] = XInternAtom(display, "WM_DELETE_WINDOW", false).ToInt64();
            // A mask of 0 with propagate false delivers the event only to the client that created
            // the window.
            XSendEvent(display, window, false, IntPtr.Zero, ev);
            XFlush(display);
        }
    }
}
