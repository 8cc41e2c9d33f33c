/*
 * Runs the NorneTro experiment window against a generated ADC file and checks spike counting, the
 * PSTH display and the PSTH analysis window. Spikes writes the input and points FTD2XX_DATA at it.
 * Open builds the window with a pass-through scope and two amplitude windows, and Run starts a
 * protocol and waits for it to end. The tests then read counts from DataAq, from saved files and
 * from pixels. Files.Protocol supplies 100 ms trials, so a trial is 5000 frames at 50 frames per
 * ms, and a PSTH bin index matches a millisecond.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NorneTro.Tests
{
    public class NorneTroModeTests
    {
        /// <summary>
        /// The NorneTro window with scope 0 passing the input as it is (Invert off, LF 0, HF
        /// 10 kHz) and window 1 from 1000 to 3000, window 2 from 4000 to 8000.
        /// </summary>
        internal static NewExperiment Open(string Folder, string ProtocolFile)
        {
            NewExperiment Form1 = new NewExperiment();
            Form1.Show();
            Ui.Field<TextBox>(Form1, "RFNBox").Text = Path.Combine(Folder, "rec");
            Ui.Field<TextBox>(Form1, "SFNBox").Text = ProtocolFile;
            SBscope S = Form1.Scope[0];
            // Item 3 gets one left click, item 5 one right click and item 6 four left clicks,
            // which give the scope settings listed in the summary.
            NeuroTraceWindowTests.Click(S, 3);
            NeuroTraceWindowTests.Click(S, 5, MouseButtons.Right);
            for (int i = 0; i < 4; i++) NeuroTraceWindowTests.Click(S, 6);
            // DataAcquisition.Window is static, so these levels are not tied to the form; window 2
            // is given its high level first.
            DataAcquisition.Window[0].Level1 = 1000;
            DataAcquisition.Window[0].Level2 = 3000;
            DataAcquisition.Window[1].Level1 = 8000;
            DataAcquisition.Window[1].Level2 = 4000;
            return Form1;
        }

        /// <summary>
        /// Each 100 ms trial has spikes of 2000 at 10 and 30 ms and of 6000 at 20 and 60 ms.
        /// </summary>
        internal static void Spikes(string Folder, int Trials)
        {
            // At(f, Ms) is true for 25 frames (0.5 ms) starting at frame Ms × 50 of each
            // 5000-frame trial; for Ms 10 that is frames 500 to 524 of every trial.
            Func<int, int, bool> At = (f, Ms) => f % 5000 >= Ms * 50 && f % 5000 < Ms * 50 + 25;
            // Channel 1 is all zeros. A 2000 spike falls in window 1 (1000 to 3000) and a 6000
            // spike in window 2 (4000 to 8000).
            Files.Frames(Folder, Trials * 5000, f => At(f, 10) || At(f, 30) ? 2000 : At(f, 20) || At(f, 60) ? 6000 : 0, f => 0);
        }

        /// <summary>
        /// Runs the protocol; the keys are pressed right after Start, and the run's last pass
        /// writes their events.
        /// </summary>
        internal static void Run(NewExperiment Form1, params Keys[] Pressed)
        {
            // StartButton is looked up among the form's direct controls. Its text is Stop while a
            // run is going and Start again when it ends, which Ui.WaitFor polls for.
            Button Start = Form1.Controls.OfType<Button>().Single(b => b.Name == "StartButton");
            Start.PerformClick();
            Assert.Equal("Stop", Start.Text);
            foreach (Keys Key in Pressed)
                Ui.Press(Form1, Key);
            Assert.True(Ui.WaitFor(() => Start.Text == "Start"));
        }

        static int[] Bins(int[] Counts)
        {
            // Returns the indices of non-zero counts; for example, counts of 0, 0, 3 give index 2.
            return Enumerable.Range(0, Counts.Length).Where(i => Counts[i] != 0).ToArray();
        }

        static double Value(OpenPSTH Analysis, string Name)
        {
            // Only the first PSTHResultNumbers results count, and Single fails if the name is
            // missing or appears twice.
            return Analysis.PSTHControl1.PSTHResult.Take(Analysis.PSTHControl1.PSTHResultNumbers).Single(r => r.SaveText == Name).Data;
        }

        static bool Shows(PictureBox Box, Color Color1)
        {
            Bitmap b = (Bitmap)Box.Image;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).ToArgb() == Color1.ToArgb()) return true;
            return false;
        }

        [Fact]
        public void ClosingSavesTheSettingsThatTheNextStartRestores()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(1);
                NewExperiment Form1 = Open(Folder, Path.Combine(Folder, "a.pro"));
                Ui.Field<TextBox>(Form1, "EventtextBox").Text = "drug in\ndrug out\nwash";
                Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value = 120;
                // checkBox1 is the multi-protocol switch; left unchecked, it comes back as
                // MultiProtocolEnable 0.
                Ui.Field<CheckBox>(Form1, "checkBox1").Checked = false;
                // States of the shown setting bar items are taken before closing so they can be
                // compared afterwards.
                int[] States = Form1.Scope[0].SettingBarParameters.Take(Form1.Scope[0].ParamNumbers1).Select(p => p.StateNumber).ToArray();
                Form1.Close();
                // The levels are static, so they are zeroed after closing; the 1000 and 4000 read
                // later must then come from the saved settings.
                DataAcquisition.Window[0].Level1 = DataAcquisition.Window[1].Level2 = 0;

                Form1 = new NewExperiment();
                Form1.Show();
                Assert.Equal(Path.Combine(Folder, "rec"), Ui.Field<TextBox>(Form1, "RFNBox").Text);
                Assert.Equal(Path.Combine(Folder, "a.pro"), Ui.Field<TextBox>(Form1, "SFNBox").Text);
                Assert.Equal("drug in\ndrug out\nwash", Ui.Field<TextBox>(Form1, "EventtextBox").Text.Replace("\r\n", "\n").TrimEnd());
                Assert.Equal(120, Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value);
                Assert.Equal(States, Form1.Scope[0].SettingBarParameters.Take(States.Length).Select(p => p.StateNumber));
                Assert.Equal(new[] { 1000, 4000 }, new[] { DataAcquisition.Window[0].Level1, DataAcquisition.Window[1].Level2 });
                Assert.Equal(0, Form1.DataAq.MultiProtocolEnable);
            });
        }

        [Fact]
        public void EachSpikeWindowCountsItsOwnSpikesDrawsThemAndShowsItsPSTH()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(1);
                Spikes(Folder, 3);
                NewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "a.pro"), 100, 100, 3));
                Ui.Field<TextBox>(Form1, "EventtextBox").Text = "drug in\r\nwash";
                // F2 and F3 are pressed during the run, and their events appear in rec.evt with
                // time 0.
                Run(Form1, Keys.F2, Keys.F3);
                Assert.Equal(new[] { "F2\t0\twash", "F3\t0\te1" }, File.ReadAllLines(Path.Combine(Folder, "rec.evt")));
                int[][] PSTH = Form1.DataAq.Protocol[0].PSTH;
                Assert.Equal(new[] { 10, 30 }, Bins(PSTH[0]));
                Assert.Equal(new[] { 20, 60 }, Bins(PSTH[1]));
                // Each count of 3 is one spike per trial over the 3 trials.
                Assert.Equal(new[] { 3, 3, 3, 3 }, new[] { PSTH[0][10], PSTH[0][30], PSTH[1][20], PSTH[1][60] });
                // The shown histogram DataAq.PSTH holds the same counts at these bins.
                Assert.Equal(new[] { 3, 3 }, new[] { Form1.DataAq.PSTH[0][10], Form1.DataAq.PSTH[1][60] });
                Assert.True(Shows(Ui.Field<PictureBox>(Form1, "pictureBox7"), Color.Yellow));
                Assert.True(Shows(Ui.Field<PictureBox>(Form1, "pictureBox8"), Color.Yellow));
                foreach (SBscope Spike in new[] { Form1.Scope[1], Form1.Scope[2] })
                    Assert.Contains(Spike.PixelBuffer.Where((b, i) => i % 4 == 1), b => b == 255);
            });
        }

        [Fact]
        public void ThePSTHControlsRedrawTheHistogramFromTheCounts()
        {
            Ui.Run(() =>
            {
                Ui.NewFolder(1);
                NewExperiment Form1 = new NewExperiment();
                Form1.Show();
                int[][] Counts = { new int[100], new int[100] };
                // Window 1 gets counts of 2 at bin 12, 1 at bin 17 and 4 at bin 45.
                Counts[0][12] = 2;
                Counts[0][17] = 1;
                Counts[0][45] = 4;
                Form1.DataAq.Protocol[0].PSTH = Counts;
                Ui.Field<TextBox>(Form1, "textBox_BS").Text = "10";
                // With bins 10 wide, 12 and 17 fall in bin 1 (2 + 1 = 3) and 45 falls in bin 4,
                // giving 0, 3, 0, 0, 4, 0.
                Assert.Equal(new[] { 0, 3, 0, 0, 4, 0 }, Form1.DataAq.PSTH[0].Take(6));
                Ui.Field<TextBox>(Form1, "ShowFromtextBox").Text = "15";
                // Starting at 15, bin 0 covers 15 to 24 and holds only the count of 1 from 17, and
                // 45 falls in bin 3 (45 to 54).
                Assert.Equal(new[] { 1, 0, 0, 4, 0 }, Form1.DataAq.PSTH[0].Take(5));

                Ui.Field<TextBox>(Form1, "HscaleBox").Text = "3";
                Ui.Field<TextBox>(Form1, "PSTH_VscaleBox").Text = "2";
                Bitmap Shown = (Bitmap)Ui.Field<PictureBox>(Form1, "pictureBox7").Image;
                int Bottom = Shown.Height - 1;
                // Each bin is 3 pixels wide and each count 2 pixels high. x 10 lies in bin 3
                // (count 4), a bar of 8 rows from Bottom to Bottom − 7. x 12 lies in bin 4 (count
                // 0). x 1 lies in bin 0 (count 1), which fills two rows.
                Assert.Equal(Color.Yellow.ToArgb(), Shown.GetPixel(10, Bottom - 7).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), Shown.GetPixel(10, Bottom - 8).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), Shown.GetPixel(12, Bottom).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), Shown.GetPixel(1, Bottom - 1).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), Shown.GetPixel(1, Bottom - 2).ToArgb());

                // A protocol typed key by key is taken when it is whole; "Protocol 09" is picked too.
                ComboBox Pick = Ui.Field<ComboBox>(Form1, "PSTHcomboBox");
                Pick.Text = "P";
                // Setting Text raises no TextUpdate event, so the handler is called by name after
                // each key, as typing would trigger it.
                Ui.Call(Form1, "PSTHcomboBox_TextUpdate");
                foreach (char Key in "rotocol 2")
                {
                    Pick.Text += Key;
                    Ui.Call(Form1, "PSTHcomboBox_TextUpdate");
                }
                Assert.Equal("Protocol 2", Pick.Text);
                // Protocol numbers are zero-based: "Protocol 2" gives 1 and "Protocol 09" gives 8.
                Assert.Equal(1, Form1.DataAq.PSTHprotocolNumber);
                Pick.Text = "Protocol 09";
                Ui.Call(Form1, "PSTHcomboBox_SelectedIndexChanged");
                Assert.Equal(8, Form1.DataAq.PSTHprotocolNumber);
            });
        }

        [Fact]
        public void TheRunsPSTHFileOpensInThePSTHAnalysisWindowWithTheSameCounts()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(1);
                Spikes(Folder, 3);
                NewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "a.pro"), 100, 100, 3));
                Run(Form1);
                string PSTHFile = Path.Combine(Folder, "rec.psth");
                // menuItem2 opens a PSTH file, and Ui.Answering hands its file dialog the path of
                // the run's rec.psth.
                Ui.Answering(() => Ui.Field<MenuItem>(Form1, "menuItem2").PerformClick(), PSTHFile);
                OpenPSTH Analysis = Ui.OpenForm<OpenPSTH>();
                PSTHControl.SpikeFileBuffer Buffer = Analysis.PSTHControl1.FileBuffer;
                // The file carries the protocol's 3 trials, 100 ms period and 100 ms recording
                // time.
                Assert.Equal(new[] { 3, 100, 100 }, new[] { Buffer.TrialNumbers, Buffer.TrialPeriod, Buffer.RecoringTime });
                Assert.Equal(new[] { 10, 30 }, Bins(Buffer.buf.Take(100).ToArray()));
                Assert.Equal(3, Buffer.buf[10]);
                // Picking channel 2 reloads the buffer with window 2's spikes at 20 and 60 ms; the
                // sum of 6 is 2 spikes × 3 trials.
                Ui.Field<ComboBox>(Analysis, "SpikeChannelCombo").SelectedItem = 2;
                Buffer = Analysis.PSTHControl1.FileBuffer;
                Assert.Equal(new[] { 20, 60 }, Bins(Buffer.buf.Take(100).ToArray()));
                Assert.Equal(6, Buffer.PSTH.Sum());
                // Standard analysis of 10 ms bins 0 to 10: all spikes of the bins shown, and a threshold
                // of the mean plus twice the standard deviation of the 5 baseline bins (0, 0, 3, 0, 0).
                NumericUpDown BinSize = Ui.Field<NumericUpDown>(Analysis, "BinSizeUpDown");
                BinSize.Value = 10;
                Ui.Field<NumericUpDown>(Analysis, "BinToNumericUpDown").Value = 10;
                Ui.Field<NumericUpDown>(Analysis, "SpanNumericUpDown").Value = 5;
                // With 10 ms bins, the 20 and 60 ms spikes land in bins 2 and 6 with 3 each, a
                // total of 6.
                Assert.Equal(6, Value(Analysis, "Total Spike"));
                // The baseline mean is 3 / 5 = 0.6 and the population standard deviation is
                // sqrt((4 × 0.36 + 5.76) / 5) = 1.2, so the threshold is 0.6 + 2 × 1.2 = 3.0.
                Assert.Equal(3.0, Value(Analysis, "Threshold"));

                // A fractional scale is drawn, one with two points is ignored, and neither stops a
                // later setting change.
                TextBox Scale = Ui.Field<TextBox>(Analysis, "textBox_scale");
                Scale.Text = "0.5";
                BinSize.Value = 20;
                Scale.Text = "1.2.3";
                BinSize.Value = 10;
                // The scale read after both bin size changes is still 0.5, so "1.2.3" was not
                // taken.
                Assert.Equal(0.5, Analysis.PSTHControl1.FileBuffer.Scale);

                string Result = Path.Combine(Folder, "result.txt");
                Ui.Field<TextBox>(Analysis, "ResultFileNametextBox").Text = Result;
                Ui.Field<Button>(Analysis, "SaveResultbutton").PerformClick();
                string[] Lines = File.ReadAllLines(Result);
                Assert.StartsWith("Standard PSTH Analysis Mode", Lines[0]);
                Assert.StartsWith("File Name\tComment\tChannel\t", Lines[1]);
                // The data row starts with the file path, an empty comment and channel 2, and has
                // as many tab-separated fields as the header row.
                Assert.StartsWith(PSTHFile + "\t\t2\t", Lines[2]);
                Assert.Equal(Lines[1].Split('\t').Length, Lines[2].Split('\t').Length);

                string Picture = Path.Combine(Folder, "psth.PNG");
                Ui.Answering(() => Ui.Field<ToolStripMenuItem>(Analysis, "saveAaPictureToolStripMenuItem").PerformClick(), Picture);
                // The saved picture must start with the PNG signature bytes.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Picture).Take(4));

                Analysis.Close();
                File.WriteAllText(Path.Combine(Folder, "notes.txt"), "SBC not a PSTH file");
                // A file beginning with "SBC" that is not a PSTH file is refused with one OpenPSTH
                // message box, and the window it opens has no image.
                Assert.Equal(new[] { "OpenPSTH" }, Ui.Answering(() => Ui.Field<MenuItem>(Form1, "menuItem2").PerformClick(), Path.Combine(Folder, "notes.txt")));
                Assert.Null(Ui.Field<PictureBox>(Ui.OpenForm<OpenPSTH>(), "PSTHpictureBox").Image);

                // A file cut short keeps its whole trials, or its part of one trial; one cut before
                // its trial flags is refused.
                byte[] Bytes = File.ReadAllBytes(PSTHFile);
                // A 353-byte cut keeps 2 whole trials of 100 ms with 4 window 1 spikes. A 153-byte
                // cut keeps one trial cut to 50 ms, which still holds the spikes at 10 and 30 ms.
                // A 40-byte cut is refused.
                foreach (int Length in new[] { 103 + 250, 103 + 50, 40 })
                {
                    string Cut = Path.Combine(Folder, "cut" + Length + ".psth");
                    File.WriteAllBytes(Cut, Bytes.Take(Length).ToArray());
                    List<string> Captions = Ui.Answering(() => Ui.Field<MenuItem>(Form1, "menuItem2").PerformClick(), Cut);
                    // Earlier OpenPSTH windows stay open, so the newest one is the last in
                    // OpenForms.
                    Buffer = Application.OpenForms.OfType<OpenPSTH>().Last().PSTHControl1.FileBuffer;
                    if (Length == 40) Assert.Equal(new[] { "OpenPSTH" }, Captions);
                    else Assert.Equal(Length == 353 ? new[] { 2, 100, 4 } : new[] { 1, 50, 2 }, new[] { Buffer.TrialNumbers, Buffer.RecoringTime, Buffer.buf.Sum() });
                }
            });
        }

        [Fact]
        public void MultiProtocolKeepsOnePSTHARunAndWithoutItEveryRunUsesProtocol1()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(1);
                Spikes(Folder, 3);
                NewExperiment Form1 = Open(Folder, Files.Protocol(Path.Combine(Folder, "three.pro"), 100, 100, 3));
                CheckBox Multi = Ui.Field<CheckBox>(Form1, "checkBox1");
                ComboBox Pick = Ui.Field<ComboBox>(Form1, "PSTHcomboBox");
                // With multi-protocol on, each run gets its own slot: the 3-trial run fills slot 0
                // and the 1-trial run fills slot 1, which becomes ActiveProtocol.
                Multi.Checked = true;
                Run(Form1);
                Ui.Field<TextBox>(Form1, "SFNBox").Text = Files.Protocol(Path.Combine(Folder, "one.pro"), 100, 100, 1, 3);
                Run(Form1);
                Assert.Equal(1, Form1.DataAq.ActiveProtocol);
                Pick.SelectedItem = "Protocol 01";
                // Bin 10 counts are 3 for the 3-trial run and 1 for the 1-trial run; Auto shows
                // the active slot, so window 2's bin 60 reads 1.
                Assert.Equal(3, Form1.DataAq.PSTH[0][10]);
                Pick.SelectedItem = "Protocol 02";
                Assert.Equal(1, Form1.DataAq.PSTH[0][10]);
                Pick.SelectedItem = "Auto";
                Assert.Equal(1, Form1.DataAq.PSTH[1][60]);

                // With multi-protocol off, both runs go to slot 0 and each replaces its counts (3,
                // not 6). Slot 1 keeps the earlier 1, and slot 2 stays null.
                Multi.Checked = false;
                Ui.Field<TextBox>(Form1, "SFNBox").Text = Path.Combine(Folder, "three.pro");
                Run(Form1);
                Run(Form1);
                Assert.Equal(0, Form1.DataAq.ActiveProtocol);
                Assert.Equal(3, Form1.DataAq.Protocol[0].PSTH[0][10]);
                Assert.Equal(1, Form1.DataAq.Protocol[1].PSTH[0][10]);
                Assert.Null(Form1.DataAq.Protocol[2].PSTH);
            });
        }
    }
}
