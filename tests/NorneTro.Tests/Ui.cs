using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NorneTro.Tests
{
    /// <summary>
    /// Runs test code on one UI thread, as the program runs its windows, with the settings that
    /// Program.Main makes.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread UiThread = new Thread(() =>
            {
                Control.CheckForIllegalCrossThreadCalls = false;
                foreach (Action Next in Work.GetConsumingEnumerable()) Next();
            });
            UiThread.IsBackground = true;
            UiThread.SetApartmentState(ApartmentState.STA);
            UiThread.Start();
        }

        public static void Post(Action Action)
        {
            Work.Add(Action);
        }

        public static void Run(Action Action)
        {
            Exception Error = null;
            ManualResetEventSlim Done = new ManualResetEventSlim();
            Work.Add(() =>
            {
                try { Action(); }
                catch (Exception e) { Error = e; }
                finally
                {
                    foreach (Form Open in new ArrayList(Application.OpenForms)) Open.Dispose();
                    Done.Set();
                }
            });
            Done.Wait();
            if (Error != null) ExceptionDispatchInfo.Capture(Error).Throw();
        }

        /// <summary>
        /// Pumps the UI thread's messages until Condition holds; false when Seconds pass first.
        /// </summary>
        public static bool WaitFor(Func<bool> Condition, int Seconds = 30)
        {
            DateTime End = DateTime.Now.AddSeconds(Seconds);
            while (!Condition())
            {
                if (DateTime.Now > End) return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>
        /// A new working folder, the stand-in's command log in it, and the start state of the
        /// given mode as Program.Main sets it.
        /// </summary>
        public static string NewFolder(int Mode)
        {
            string Folder = Path.Combine(Path.GetTempPath(), "NorneTro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Program.working_path = Folder;
            DataAcquisition.EndAll = 1;
            DataAcquisition.TraceOrCometOrCardio = Mode;
            SBscope.RunningStatus = 0;
            Environment.SetEnvironmentVariable("FTD2XX_LOG", Path.Combine(Folder, "ftdi.log"));
            Environment.SetEnvironmentVariable("FTD2XX_DATA", null);
            Environment.SetEnvironmentVariable("WAVE_OUT", Path.Combine(Folder, "sound.raw"));
            return Folder;
        }

        public static string[] Log(string Folder)
        {
            string LogFile = Path.Combine(Folder, "ftdi.log");
            return File.Exists(LogFile) ? File.ReadAllLines(LogFile) : new string[0];
        }

        public static T Field<T>(object Owner, string Name)
        {
            return (T)Owner.GetType().GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        public static void Call(object Owner, string Name)
        {
            Owner.GetType().GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Owner, new object[] { Owner, EventArgs.Empty });
        }

        /// <summary>
        /// A key pressed in the form, as the form's KeyPreview sees it.
        /// </summary>
        public static void Press(Control Owner, Keys Key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Owner, new object[] { new KeyEventArgs(Key) });
        }

        public static T OpenForm<T>() where T : Form
        {
            foreach (Form Open in Application.OpenForms)
                if (Open is T) return (T)Open;
            return null;
        }

        /// <summary>
        /// Runs Action while a timer answers each modal window as a user would: a file dialog is
        /// accepted with the name it holds (or FileName, typed in), a message box is closed.
        /// Returns the message boxes' captions.
        /// </summary>
        public static List<string> Answering(Action Action, string FileName = null)
        {
            List<string> Captions = new List<string>();
            System.Windows.Forms.Timer Answer = new System.Windows.Forms.Timer();
            Answer.Interval = 100;
            Answer.Tick += (s, e) =>
            {
                foreach (Form Open in new ArrayList(Application.OpenForms))
                {
                    if (!Open.Modal || !(Open.AcceptButton is Button)) continue;
                    if (Open.GetType().Name == "MessageBoxForm") Captions.Add(Open.Text);
                    foreach (Control Box in Open.Controls)
                        if (FileName != null && Box.GetType() == typeof(ComboBox) && ((ComboBox)Box).DropDownStyle == ComboBoxStyle.DropDown) Box.Text = FileName;
                    ((Button)Open.AcceptButton).PerformClick();
                }
            };
            Answer.Start();
            try { Action(); }
            finally { Answer.Dispose(); }
            return Captions;
        }
    }
}
