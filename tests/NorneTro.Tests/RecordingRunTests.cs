/*
 * End-to-end tests of a recording run in the experiment form. Each test makes a fresh folder,
 * writes input frames and a protocol file, opens the form through Open, and presses the button
 * that Start finds. It then checks what the run leaves behind: trace and event files, scope
 * pixels, and the lines in the log file that Ui.Log reads. Everything runs inside Ui.Run on one
 * shared UI thread. Waits go through Ui.WaitFor, which pumps messages so the run can progress.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NorneTro.Tests
{
    public class RecordingRunTests
    {
        /// <summary>
        /// Shows the form before setting fields, then sets the recording base name to "rec" in the
        /// folder. Trace and event files are named from that base, such as rec-1.Trace and rec.evt.
        /// The protocol path goes into the private SFNBox field.
        /// </summary>
        static TraceNewExperiment Open(string Folder, string ProtocolFile)
        {
            TraceNewExperiment Form1 = new TraceNewExperiment();
            Form1.Show();
            Form1.RFNBox.Text = Path.Combine(Folder, "rec");
            Ui.Field<TextBox>(Form1, "SFNBox").Text = ProtocolFile;
            return Form1;
        }

        /// <summary>
        /// Searches only the form's direct child controls; Single throws if there is no StartButton
        /// or more than one.
        /// </summary>
        static Button Start(Form Form1)
        {
            return Form1.Controls.OfType<Button>().Single(b => b.Name == "StartButton");
        }

        [Fact]
        public void StartRunsEveryTrialAndEachScopeRecordsItsChannelThroughItsFiltersAndInvert()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                // The first channel is a square wave of ±3000 and the second a sawtooth from -2000
                // to 1999. The returned sample arrays are the source for the expected traces
                // below.
                short[][] Input = Files.Frames(Folder, 3 * 40 * 50, f => 3000 * Math.Sign(Math.Sin(f / 40.0)), f => (f * 7) % 4000 - 2000);
                TraceNewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "a.pro"), 30, 40, 3));
                SBscope[] Scope = Ui.Field<SBscope[]>(Form1, "Scope");
                NeuroTraceWindowTests.Click(Scope[0], 1);
                NeuroTraceWindowTests.Click(Scope[1], 0);
                NeuroTraceWindowTests.Click(Scope[1], 4);
                NeuroTraceWindowTests.Click(Scope[1], 7);
                Button Start1 = Start(Form1);
                Start1.PerformClick();
                // The caption changes to Stop as soon as the click returns. The wait then pumps
                // messages until the run sets it back to Start, or gives up after 30 seconds.
                Assert.Equal("Stop", Start1.Text);
                Assert.True(Ui.WaitFor(() => Start1.Text == "Start"));

                // The expectation for channel two assumes its output is negated and channel one's
                // is not.
                int[][] Expected = { new int[0], new int[0] };
                double[] Invert = { 1, -1 };
                double[] High = { 0.1, 0.1 }, Low = { 30, 40 };
                for (int n = 0; n < 2; n++)
                {
                    Filter HPF = new Filter(High[n] / 50000, 2, "Highpass", 0), LPF = new Filter(Low[n] / 50000, 2, "Lowpass", 0);
                    // Every sample passes through both filters in order, because Where enumerates
                    // all of Select's output. This keeps the filter state the same as in a run,
                    // even for samples that are then dropped.
                    Expected[n] = Enumerable.Range(0, Input[n].Length).Select(f => (int)(LPF.OnLineFilter(HPF.OnLineFilter(Input[n][f])) * Invert[n]))
                        .Where((x, f) => f % 2000 % 5 == 0 && f % 2000 < 30 * 50).ToArray();
                }
                Assert.Equal(900, Expected[0].Length);
                Assert.Equal(Expected[0], Files.Trace(Path.Combine(Folder, "rec-1.Trace")));
                Assert.Equal(Expected[1], Files.Trace(Path.Combine(Folder, "rec-2.Trace")));
                // Passes if any byte at position 1 of a 4-byte group in the first scope's buffer
                // is 255, so something was drawn.
                Assert.Contains(Scope[0].PixelBuffer.Select((b, i) => i % 4 == 1 && b == 255), x => x);
                // After the first six log lines, exactly these two commands must appear, in this
                // order.
                Assert.Equal(new[] { "B 11 00 00 02", "B 11 00 00 01" }, Ui.Log(Folder).Skip(6).Where(l => l.StartsWith("B 11 00 00")));
            });
        }

        [Fact]
        public void OneTraceModeLeavesEachTrialsTraceOnTheScreenAtTheFastestTimeBase()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                Files.Frames(Folder, 3 * 20 * 50, f => (int)(10 * Math.Sin(f / 318.3)), f => 0);
                TraceNewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "a.pro"), 20, 20, 3));
                SBscope Scope = Ui.Field<SBscope[]>(Form1, "Scope")[0];
                NeuroTraceWindowTests.Click(Scope, 1);
                // Checks the time base after the click and before the run starts.
                Assert.Equal(0.002, Scope.Setting.HorizentalScale);
                Start(Form1).PerformClick();
                Assert.True(Ui.WaitFor(() => Start(Form1).Text == "Start"));

                System.Drawing.Bitmap Shown = (System.Drawing.Bitmap)Ui.Field<PictureBox>(Scope, "PB1").Image;
                int Signal = Scope.Setting.SignalColor.ToArgb();
                // Scans every pixel of the shown image for the scope's signal color.
                Assert.Contains(Enumerable.Range(0, Shown.Width * Shown.Height), i => Shown.GetPixel(i % Shown.Width, i / Shown.Width).ToArgb() == Signal);
            });
        }

        [Fact]
        public void AMissingOrInvalidProtocolFileStartsNoRun()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                File.WriteAllText(Path.Combine(Folder, "notes.txt"), "SBC not a protocol");
                // The five files cover a missing path, a text file, a zero second value, zero
                // trials and a fifth argument of 2.
                string[] Invalid = { Path.Combine(Folder, "missing.pro"), Path.Combine(Folder, "notes.txt"),
                    Files.Protocol(Path.Combine(Folder, "zero-period.pro"), 30, 0, 3), Files.Protocol(Path.Combine(Folder, "zero-trials.pro"), 30, 40, 0),
                    Files.Protocol(Path.Combine(Folder, "version2.pro"), 30, 40, 3, 2) };
                TraceNewExperiment Form1 = Open(Folder, Invalid[0]);
                TextBox Message1 = Ui.Field<TextBox>(Form1, "Message1");
                foreach (string ProtocolFile in Invalid)
                {
                    Ui.Field<TextBox>(Form1, "SFNBox").Text = ProtocolFile;
                    Start(Form1).PerformClick();
                    Assert.Contains("Protocol file is invalid", Message1.Text);
                    Assert.Equal("Start", Start(Form1).Text);
                    // A rejected protocol must leave the running state at 0.
                    Assert.Equal(0, SBscope.RunningStatus);
                }
                // The log stays at three lines across all five attempts, and no event file is
                // created.
                Assert.Equal(3, Ui.Log(Folder).Length);
                Assert.False(File.Exists(Path.Combine(Folder, "rec.evt")));
            });
        }

        [Fact]
        public void StopEndsTheRunEarlyWithItsFilesClosed()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                Files.Frames(Folder, 50, f => 100, f => 200);
                // The run starts with a 1,000,000-byte file already at its trace path.
                File.WriteAllBytes(Path.Combine(Folder, "rec-1.Trace"), new byte[1000000]);
                TraceNewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "long.pro"), 1000, 1000, 100, 4));
                Button Start1 = Start(Form1);
                Start1.PerformClick();
                Assert.True(Ui.WaitFor(() => Form1.DataAq.TimeElapsed > 2000));
                Start1.PerformClick();
                // Stopping must finish within 5 seconds, not the default 30.
                Assert.True(Ui.WaitFor(() => Start1.Text == "Start", 5));
                int[] Samples = Files.Trace(Path.Combine(Folder, "rec-1.Trace"));
                // The bounds are 2000 and 10 * 1000 * 5 = 50000 samples.
                Assert.InRange(Samples.Length, 2000, 10 * 1000 * 5);
                // FileShare.None throws while any handle is still open, so these two opens prove
                // the run closed both files.
                using (File.Open(Path.Combine(Folder, "rec-1.Trace"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                using (File.Open(Path.Combine(Folder, "rec.evt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                Assert.Equal("B 11 00 00 01", Ui.Log(Folder).Last());
            });
        }

        [Fact]
        public void TheStimulationBarAndCurrentsReachTheBoardAtStartAndDuringARun()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                TraceNewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "long.pro"), 1000, 1000, 100));
                SBscope Bar = Ui.Field<SBscope[]>(Form1, "Scope")[4];
                NeuroTraceWindowTests.Click(Bar, 0);
                NeuroTraceWindowTests.Click(Bar, 1);
                Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value = 100;
                Ui.Field<NumericUpDown>(Form1, "Stim2NumericUpDown").Value = 2000;
                Start(Form1).PerformClick();
                // The log lines after the first four must be exactly these two, compared verbatim.
                Assert.Equal(new[] { "B 11 05 00 05 00 01 01 64 00", "B 11 05 00 05 01 00 00 D0 07" }, Ui.Log(Folder).Skip(4).Take(2));

                NeuroTraceWindowTests.Click(Bar, 3);
                // A bar click during the run must send a new command without a restart.
                Assert.True(Ui.WaitFor(() => Ui.Log(Folder).Contains("B 11 05 00 05 01 01 00 D0 07")));
                Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value = 300;
                // Changing the value while running must also reach the log.
                Assert.True(Ui.WaitFor(() => Ui.Log(Folder).Contains("B 11 05 00 05 00 01 01 2C 01")));
                // The second click stops the run.
                Start(Form1).PerformClick();
                Assert.True(Ui.WaitFor(() => SBscope.RunningStatus == 0));
            });
        }

        [Fact]
        public void FunctionKeysDuringARunWriteTheirEventsToTheEventFile()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                TraceNewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "long.pro"), 1000, 1000, 100));
                Ui.Field<TextBox>(Form1, "EventtextBox").Text = "drug in\r\nwash";
                Start(Form1).PerformClick();
                Assert.True(Ui.WaitFor(() => Form1.DataAq.TimeElapsed > 10000));
                // After each key press, the test waits 500 units of elapsed time so every press
                // falls in a separate moment of the run.
                foreach (Keys Key in new[] { Keys.F1, Keys.F2, Keys.F3, Keys.F4, Keys.F5, Keys.F6 })
                {
                    Ui.Press(Form1, Key);
                    long Now = Form1.DataAq.TimeElapsed;
                    Assert.True(Ui.WaitFor(() => Form1.DataAq.TimeElapsed > Now + 500));
                }
                Start(Form1).PerformClick();
                Assert.True(Ui.WaitFor(() => SBscope.RunningStatus == 0));
                // F1 and F2 take the two lines of the event text, and F3 to F5 write "e". F6 adds
                // no line to the file.
                Assert.Equal(new[] { "F1\t1\tdrug in", "F2\t1\twash", "F3\t1\te", "F4\t1\te", "F5\t1\te" }, File.ReadAllLines(Path.Combine(Folder, "rec.evt")));
            });
        }
    }
}
