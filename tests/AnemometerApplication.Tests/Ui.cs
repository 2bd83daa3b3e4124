/*
 * Drives Form1 from tests on one STA thread. Run queues each test body onto that thread, waits for
 * it, and rethrows any failure on the calling thread. Inside a body, Get, Set and Call reach
 * private members by reflection, Click presses buttons and menu items, and Pump handles window
 * messages until a condition holds. Dialogs answers modal windows from a timer on the same thread,
 * so a test creates it before the step that opens a dialog. The environment variable and saved
 * language are process-wide, so tests must not run in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnemometerApplication.Tests
{
    /// <summary>
    /// Runs each test on one UI thread, opens Form1 as Program does, and reaches its private
    /// controls and handlers.
    /// </summary>
    public static class Ui
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Queued actions run one at a time, in order, on the thread started below.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // GetConsumingEnumerable blocks while the queue is empty, so this thread lasts for the
            // whole run and every form lives on it.
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread, it does not keep the test process alive once the tests end.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>Runs the test body on the UI thread with the meter file given (null: no meter) and English chosen.</summary>
        public static void Run(string meter, Action<Form1> test)
        {
            // Written on the UI thread and read here only after done is set.
            Exception failure = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                work.Add(() =>
                {
                    Form1 form = null;
                    try
                    {
                        Environment.SetEnvironmentVariable("USB_HID_DEVICE", meter);
                        // Set before Open, so each test starts in English whatever an earlier test
                        // chose.
                        Properties.Settings.Default.DefaultLanguage = "en-US";
                        form = Open();
                        test(form);
                    }
                    catch (Exception e) { failure = e; }
                    finally
                    {
                        // No unsaved marker: closing then asks nothing.
                        if (form != null && !form.IsDisposed) { Get<TabControl>(form, "tabControl1").TabPages[0].Text = ""; form.Dispose(); }
                        // Cleared even when the body fails, so the next test has no meter unless
                        // it names one.
                        Environment.SetEnvironmentVariable("USB_HID_DEVICE", null);
                        done.Set();
                    }
                });
                // Blocks until the body and its cleanup finish. There is no time limit.
                done.WaitOne();
            }
            // ExceptionDispatchInfo keeps the stack trace from the UI thread.
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public static Form1 Open()
        {
            Form1 form = new Form1();
            form.Show();
            // Pumping lets the show and load messages run. After 2000 ms the form is returned even
            // if it is not yet visible.
            Pump(() => form.Visible, 2000);
            return form;
        }

        public static T Get<T>(object owner, string name)
        {
            // All includes non-public fields, so private designer controls are found. A wrong name
            // makes GetField return null, and the call then throws.
            return (T)owner.GetType().GetField(name, All).GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, All).SetValue(owner, value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            // Overloads are told apart only by parameter count. The first one with a matching
            // count is taken.
            MethodInfo method = owner.GetType().GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(owner, args);
        }

        public static void Click(Form1 form, string name)
        {
            object item = Get<object>(form, name);
            // Menu items are ToolStripItems, not Controls. Anything else is cast to Button and
            // throws if it is not one.
            if (item is ToolStripItem menu) menu.PerformClick();
            else ((Button)item).PerformClick();
        }

        /// <summary>Device Storage on the start page, until the records are in.</summary>
        public static void ReadStorage(Form1 form)
        {
            Click(form, "btRecode");
            // Pump keeps messages flowing while the meter's replies arrive, within its default
            // 5000 ms.
            Assert.True(Pump(() => Get<Label>(form, "labelMark").Text == "Receive Successfully"));
        }

        /// <summary>Handles messages until the condition holds or the time is up.</summary>
        public static bool Pump(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is tested before the clock, so one that is already true returns at
            // once without pumping.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static string TempFile(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "anemometer-tests");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            // Deleting first gives each caller a fresh path and lets File.Copy in Meter, which
            // does not overwrite, succeed.
            File.Delete(path);
            return path;
        }

        /// <summary>
        /// A copy of the example meter (stubs/UsbLibrary/meter.txt). Its "R0" replies in turn: 2.50 m/s,
        /// 25.3 °C, 48.2 %RH, 100°; flow 75 CMM (7.5 shown, X10, Max, 2/3V) over 0.5 m²; a held
        /// reading. "R1": five stored records. "C0": the erase reply.
        /// </summary>
        public static string Meter()
        {
            string path = TempFile("meter.txt");
            // meter.txt is expected beside the test assembly.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "meter.txt"), path);
            return path;
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while it lives, in turn; the message of each is kept.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on its creating thread whenever messages are dispatched,
        /// including inside a modal dialog's own loop while ShowDialog blocks the test.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly Queue<Action<Form>> answers;
        /// <summary>
        /// A dialog still visible while it closes is not answered twice. Entries drop out once
        /// hidden.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it with that result.
        /// </summary>
        public static readonly Action<Form> Ok = form => form.DialogResult = DialogResult.OK;
        public static readonly Action<Form> Cancel = form => form.DialogResult = DialogResult.Cancel;

        public static Action<Form> Press(string text)
        {
            return form => Controls(form).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>Types a file name into a file dialog and accepts it.</summary>
        public static Action<Form> FileName(string path)
        {
            return form =>
            {
                // The exact-type and DropDown checks skip derived combo boxes and drop-down lists.
                Controls(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)form.AcceptButton).PerformClick();
            };
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                // Depth-first, with each parent before the controls inside it.
                foreach (Control inner in Controls(control)) yield return inner;
            }
        }

        private void Tick(object sender, EventArgs e)
        {
            answered.RemoveWhere(form => !form.Visible);
            // LastOrDefault picks the most recently opened unanswered modal form.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible && !answered.Contains(form));
            if (dialog == null) return;
            answered.Add(dialog);
            // If the dialog type has a private msgbox_text field, its value is kept; otherwise the
            // window caption is.
            FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // Once the queued answers run out, each further dialog gets Ok.
            Texts.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
            (answers.Count > 0 ? answers.Dequeue() : Ok)(dialog);
        }

        public void Dispose()
        {
            // After this, no further dialogs are answered.
            timer.Dispose();
        }
    }
}
