/*
 * Gives every form test one long-lived STA thread and starts the device process. Run queues a test
 * body on that thread and blocks the caller until the body ends. Inside the body, WaitFor pumps
 * messages while it polls, and AnswerPassword fills the password dialog from a forms timer. Device
 * launches a Python script on a fresh link path and records every line it prints for Saw. Test
 * parallelization is off because all tests share this thread and Application.OpenForms.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TFG_GFG_OldProto.Tests
{
    /// <summary>
    /// Runs form tests on one STA thread, pumping its messages while they wait (Mono's forms
    /// keep to the first thread that shows one).
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> s_Queue = new BlockingCollection<Action>();

        static Ui()
        {
            // Runs queued actions one at a time for the life of the process; as a background
            // thread it does not keep the process alive.
            Thread thread = new Thread(() => { foreach (Action a in s_Queue.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            s_Queue.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                // Forms are disposed after each body, failed or not, so the next test finds none
                // of them open.
                foreach (Form f in Application.OpenForms.OfType<Form>().ToList())
                    f.Dispose();
                done.Set();
            });
            Assert.True(done.WaitOne(120000), "the UI thread hangs");
            // The body's exception is rethrown as the inner exception, after the forms are gone.
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Must run on the UI thread, where DoEvents lets timers and worker events run between
        /// checks every 20 ms.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int timeoutMS = 30000)
        {
            DateTime deadline = DateTime.Now.AddMilliseconds(timeoutMS);
            while (!condition())
            {
                Assert.True(DateTime.Now < deadline, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Takes the first match among all descendants; it throws if there is none or the match
            // is not a T.
            return (T)root.Controls.Find(name, true)[0];
        }

        public static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Answers the next password dialog with the given digits.
        /// </summary>
        public static void AnswerPassword(string digits)
        {
            // Call this before the action that opens the modal dialog. The timer stops itself
            // before answering, so it answers only one dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                FormEnterPwd f = OpenForm<FormEnterPwd>();
                if (f == null || !f.Visible) return;
                timer.Stop();
                Find<MaskedTextBox>(f, "maskedTextBox1").Text = digits;
                Find<Button>(f, "button1").PerformClick();
            };
            timer.Start();
        }
    }

    /// <summary>
    /// The flow meter stand-in (stubs/tfg_device.py) on a pseudo-terminal of its own.
    /// </summary>
    sealed class Device : IDisposable
    {
        /// <summary>
        /// A new temp path for each device, passed to the script and used as the port name.
        /// </summary>
        public readonly string Link = Path.Combine(Path.GetTempPath(), "tfg_test_" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Output = new List<string>();
        readonly Process m_Process;

        public Device(string options = "")
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries to the folder holding the script. TrimEnd lets
            // GetDirectoryName drop a whole directory each step.
            while (!File.Exists(Path.Combine(dir, "stubs/tfg_device.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            m_Process = new Process();
            // -u keeps Python's output unbuffered, so lines such as READY arrive as they are
            // printed.
            m_Process.StartInfo = new ProcessStartInfo("python3", "-u stubs/tfg_device.py " + Link + " " + options)
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true
            };
            // This runs on the process reader's thread, hence the lock; null Data marks the end of
            // output.
            m_Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Output) Output.Add(e.Data); };
            m_Process.Start();
            m_Process.BeginOutputReadLine();
            // Not Ui.WaitFor: this is not the UI thread, whose messages it would pump.
            for (int i = 0; i < 500 && !Saw("READY"); i++)
                Thread.Sleep(20);
            // The script has 500 × 20 ms = 10 s to print READY.
            Assert.True(Saw("READY"), "the stand-in did not start");
        }

        public bool Saw(string line)
        {
            // Matches a whole line or a line that begins with the text and a space, so AT ATH does
            // not match AT ATHX.
            lock (Output) return Output.Contains(line) || Output.Exists(l => l.StartsWith(line + " "));
        }

        /// <summary>
        /// Stops the stand-in, so that nothing answers any more.
        /// </summary>
        public void Pause()
        {
            // SIGSTOP freezes the process but keeps its end of the link open; Dispose later kills
            // it.
            Process.Start("kill", "-STOP " + m_Process.Id).WaitForExit();
        }

        /// <summary>
        /// Ends the stand-in, so that its end of the line is gone.
        /// </summary>
        public void Stop()
        {
            m_Process.Kill();
            m_Process.WaitForExit();
        }

        public void Dispose()
        {
            if (!m_Process.HasExited)
                Stop();
            File.Delete(Link);
        }
    }
}
