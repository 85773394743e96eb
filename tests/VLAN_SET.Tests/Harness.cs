/*
 * Drives the real main window from xUnit tests against a switch simulator run by python3 on a
 * pseudo-terminal. TestBase resets the shared static UtilParam state and points it at a temporary
 * settings file, and Connect starts a Sim and then clicks the window through Ui. Ui reaches
 * private fields by reflection and runs the WinForms message loop itself, so window events and
 * timers fire while a test waits. Modal dialogs are answered by a timer that DuringModal arms
 * before the call that opens the dialog. Tests run one at a time because they all share
 * UtilParam's static fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using VLAN_SET;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VLAN_SET.Tests
{
    public class PortState
    {
        public int speed { get; set; }
        public int ms { get; set; }
        public int type { get; set; }
        public int pvid { get; set; }
        public int untag { get; set; }
        public List<int> tags { get; set; }
    }

    public class SwitchState
    {
        public int slave_id { get; set; }
        public List<PortState> ports { get; set; }
        public int iso_flag { get; set; }
        public List<List<int>> iso { get; set; }
        public string firmware { get; set; }
    }

    /// <summary>The simulated switch of stubs/, on its own pseudo-terminal.</summary>
    public sealed class Sim : IDisposable
    {
        /// <summary>
        /// Counts Sim instances so that each gets its own port name: the twelfth one (next = 12)
        /// gets /dev/ttyUSB92, and names repeat after ten.
        /// </summary>
        static int next;
        public static readonly string Root = FindRoot();
        public readonly string Port = "/dev/ttyUSB" + (90 + next++ % 10);
        readonly string state = Path.GetTempFileName();
        readonly Process proc;

        public Sim(params string[] args)
        {
            // The temporary file is removed so that its reappearance shows the simulator has
            // started and written its state.
            File.Delete(state);
            proc = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(Root, "stubs", "switch_sim.py") + "\" " + Port + " --state " + state + " " + string.Join(" ", args))
            { UseShellExecute = false });
            Assert.True(Ui.Pump(() => File.Exists(state), 10000), "simulated switch did not start");
        }

        /// <summary>
        /// The file is read again on each access, so every call gives a fresh snapshot of the
        /// switch.
        /// </summary>
        public SwitchState State => new JavaScriptSerializer().Deserialize<SwitchState>(File.ReadAllText(state));

        /// <summary>
        /// Sends any signal name through the kill command and waits for that command to finish.
        /// </summary>
        public void Signal(string sig) => Process.Start("kill", "-" + sig + " " + proc.Id).WaitForExit();

        public void Dispose()
        {
            // Resumes the process first, in case a test paused it with Signal.
            Signal("CONT");
            if (!proc.HasExited) proc.Kill();
            proc.WaitForExit();
            if (File.Exists(Port)) File.Delete(Port);
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "switch_sim.py"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }

    public static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Reads a field by name, private ones included. T must match the field's runtime type or
        /// the cast throws.
        /// </summary>
        public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, All).GetValue(o);

        public static string Status(Form1 f) => Get<Label>(f, "lb_status").Text;

        /// <summary>Clicks a control through its Click event, as the user's click does.</summary>
        public static void Click(object c)
        {
            if (c is ToolStripItem item) item.PerformClick();
            else typeof(Control).GetMethod("OnClick", All).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static void Click(object form, string name) => Click(form.GetType().GetField(name, All).GetValue(form));

        /// <summary>Runs the message loop until cond has held for stableMs, or timeoutMs passes.</summary>
        public static bool Pump(Func<bool> cond, int timeoutMs = 30000, int stableMs = 0)
        {
            var sw = Stopwatch.StartNew();
            long since = -1;
            while (sw.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                // A single false reading restarts the stable period. With stableMs 400 and cond
                // true from 1000 ms on, the method returns at about 1400 ms; with stableMs 0 it
                // returns at the first true reading.
                if (!cond()) since = -1;
                else if (since < 0) since = sw.ElapsedMilliseconds;
                if (since >= 0 && sw.ElapsedMilliseconds - since >= stableMs) return true;
                Thread.Sleep(5);
            }
            return false;
        }

        /// <summary>Waits until no request runs and the status reads text.</summary>
        public static void WaitStatus(Form1 f, string text, int timeoutMs = 30000)
        {
            // The 400 ms stable period stops a status that matches only briefly between two
            // requests from counting as a match.
            Pump(() => UtilParam.is_working == 0 && Status(f) == text, timeoutMs, 400);
            // Asserting after the wait makes a timeout report the status text that was actually
            // shown.
            Assert.Equal(text, Status(f));
        }

        /// <summary>
        /// Runs script inside the modal loop of the next dialog that match finds: each yielded condition is
        /// waited for before the script goes on. The dialog is closed if the script has not ended in 60 s.
        /// </summary>
        public static void DuringModal(Func<Form, bool> match, Func<Form, IEnumerable<Func<bool>>> script)
        {
            // A WinForms timer ticks inside whichever message loop is running, including a
            // dialog's modal loop, so the script can act while ShowDialog blocks the test.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // The 60 s limit is measured from this call, not from when the dialog appears.
            var sw = Stopwatch.StartNew();
            IEnumerator<Func<bool>> steps = null;
            Form dialog = null;
            timer.Tick += (s, e) =>
            {
                if (dialog == null)
                {
                    dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
                    if (dialog == null) return;
                    steps = script(dialog).GetEnumerator();
                    // A script that yields nothing stops the timer at once.
                    if (!steps.MoveNext()) { timer.Stop(); return; }
                }
                if (sw.ElapsedMilliseconds > 60000) { timer.Stop(); dialog.Close(); return; }
                // The current condition is checked again on every tick until it holds, and only
                // then does the script advance.
                if (steps.Current() && !steps.MoveNext()) timer.Stop();
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with the button that gives result.</summary>
        public static void Answer(DialogResult result) => DuringModal(x => x.GetType().Name.Contains("MessageBox"), box => Press(box, result));

        static IEnumerable<Func<bool>> Press(Form box, DialogResult result)
        {
            yield return () =>
            {
                var all = new List<Control>();
                var todo = new Queue<Control>(box.Controls.Cast<Control>());
                // Collects every control breadth-first, because buttons may sit inside panels.
                while (todo.Count > 0) { var c = todo.Dequeue(); all.Add(c); foreach (Control k in c.Controls) todo.Enqueue(k); }
                // Mono's message box buttons carry their result in the text, not in DialogResult.
                all.OfType<Button>().First(b => b.DialogResult == result || b.Text == result.ToString()).PerformClick();
                return true;
            };
        }
    }

    /// <summary>Each test starts with the program's shared state as a fresh start has it, and its own settings file.</summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly string Settings = Path.GetTempFileName();
        protected Sim sim;
        protected Form1 form;

        protected TestBase()
        {
            File.Delete(Settings);
            // Each test gets its own settings path, deleted above, so the window starts with no
            // saved port or upgrade file.
            UtilParam.Local_Connection_Information_Folder_URL = Settings;
            UtilParam.CONSTATUS = 0;
            UtilParam.is_working = 0;
            UtilParam.upg_status = 0;
            UtilParam.IS_WORKING = false;
            UtilParam.T1_QTY = UtilParam.NET_QTY = 0;
            UtilParam.REV_LEN = 0;
            UtilParam.upg_file_url = "";
        }

        /// <summary>Shows the main window, as Program.Main does.</summary>
        protected Form1 Open()
        {
            form = new Form1();
            form.Show();
            // Runs the message loop for 200 ms, because the condition is never true, so that the
            // window finishes showing.
            Ui.Pump(() => false, 200);
            return form;
        }

        /// <summary>Starts a simulated switch, shows the main window and connects to it; the first read follows.</summary>
        protected Form1 Connect(params string[] simArgs)
        {
            sim = new Sim(simArgs);
            Open();
            Ui.Get<ComboBox>(form, "cm_serialport").Text = sim.Port;
            Ui.Click(form, "btn_con");
            Ui.WaitStatus(form, "获取数据完成.");
            return form;
        }

        protected TextBox[] Boxes(string name) => Ui.Get<TextBox[]>(form, name);

        public virtual void Dispose()
        {
            if (form != null)
            {
                foreach (Form owned in form.OwnedForms) owned.Dispose();
                if (UtilParam.serialPort != null && UtilParam.serialPort.IsOpen) UtilParam.serialPort.Close();
                // The receive thread is aborted after the port closes and before the form is
                // disposed.
                Ui.Get<Thread>(form, "recv_thread")?.Abort();
                form.Dispose();
            }
            sim?.Dispose();
            File.Delete(Settings);
        }
    }
}
