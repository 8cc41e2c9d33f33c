/*
 * Drives the NeuroTrace window and the Protocol design window on the UI thread, reaching private
 * controls through Ui.Field. It then checks what the windows show, which commands they write to
 * the log that Ui.Log reads from the test folder, and what they save. Each test starts from
 * Ui.NewFolder and builds its forms directly; the first test goes through Program.Main instead.
 * User input is simulated by setting control values, clicking menu items and calling the setting
 * bar's mouse handler at computed coordinates. Ui.Answering runs an action while answering its
 * dialogs and returns the captions of the message boxes it met, which is how the protocol tests
 * tell accepted files from refused ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NorneTro.Tests
{
    public class NeuroTraceWindowTests
    {
        /// <summary>
        /// These are expected command log lines, compared as whole strings: on close the window
        /// writes the two relay lines and then Reset, and Reset is also the second command sent at
        /// start-up.
        /// </summary>
        const string RelaysOff0 = "B 11 05 00 05 00 00 00 00 00", RelaysOff1 = "B 11 05 00 05 01 00 00 00 00", Reset = "B 11 00 00 01";

        [Fact]
        public void MainOpensTheNeuroTraceWindowWithScopesStimBarAndPortStatus()
        {
            string Folder = null;
            Ui.Run(() => Folder = Ui.NewFolder(0));
            string Before = Environment.CurrentDirectory;
            // Main starts with the test folder as its working directory, and that folder is where
            // NeuroTraceSetting.cfg is expected afterwards.
            Environment.CurrentDirectory = Folder;
            // Main is private and static, so it is reached by reflection and invoked with no
            // arguments.
            Ui.Post(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            TraceNewExperiment Form1 = Program.NeuroTraceForm;
            // The form is built on the UI thread, so this thread polls FirstLoad every 10 ms and
            // gives up after 3000 tries (30 s).
            for (int i = 0; i < 3000 && Form1.FirstLoad == 0; i++) System.Threading.Thread.Sleep(10);
            string Message = null, Title = null;
            SBscope[] Scope = null;
            // Control reads and Close have to run on the form's thread, hence Invoke; the values
            // are copied out here and asserted only after the window is gone.
            Form1.Invoke(new Action(() =>
            {
                Message = Ui.Field<TextBox>(Form1, "Message1").Text;
                Title = Form1.Text;
                Scope = Ui.Field<SBscope[]>(Form1, "Scope");
                Form1.Close();
            }));
            Ui.Run(() => { });
            Environment.CurrentDirectory = Before;

            Assert.Equal("NeuroTrace", Title);
            Assert.Contains("USB port A: FT_OK", Message);
            Assert.Contains("USB port B: FT_OK", Message);
            // The two scopes in use have nine setting bar items each and the stimulus bar in slot
            // 4 has six; slot 2 is left null.
            Assert.Equal(new[] { 9, 9, 6 }, new[] { Scope[0], Scope[1], Scope[4] }.Select(s => s.ParamNumber));
            Assert.Null(Scope[2]);
            // Start-up sends three commands, and the second of them is Reset.
            Assert.Equal(new[] { "B 86 01 00", Reset, "B 11 00 00 03" }, Ui.Log(Folder).Take(3));
            Assert.True(File.Exists(Path.Combine(Folder, "NeuroTraceSetting.cfg")));
        }

        [Fact]
        public void ClosingSavesTheSettingsThatTheNextStartRestoresAndTurnsTheBoardOff()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                TraceNewExperiment Form1 = new TraceNewExperiment();
                Form1.Show();
                // Every value set here is read back from a second window built in the same folder
                // after this one closes.
                Form1.RFNBox.Text = Path.Combine(Folder, "rec");
                Ui.Field<TextBox>(Form1, "SFNBox").Text = Path.Combine(Folder, "a.pro");
                Ui.Field<TextBox>(Form1, "EventtextBox").Text = "drug in\ndrug out\nwash";
                Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value = 120;
                Ui.Field<NumericUpDown>(Form1, "Stim2NumericUpDown").Value = 4095;
                SBscope[] Scope = Ui.Field<SBscope[]>(Form1, "Scope");
                // One left click moves scope 0's item 2 to state 1, and two clicks move scope 1's
                // item 5 to state 2. The second window shows these as a vertical scale of 0.005
                // and a gain of 10.
                Click(Scope[0], 2);
                Click(Scope[1], 5);
                Click(Scope[1], 5);
                Click(Scope[4], 0);
                Form1.Close();

                // Skip(3) drops the three start-up commands, leaving only what Close sent.
                Assert.Equal(new[] { RelaysOff0, RelaysOff1, Reset }, Ui.Log(Folder).Skip(3));

                // The second window is built in the same folder, so it starts from the settings
                // the first one saved.
                Form1 = new TraceNewExperiment();
                Form1.Show();
                Scope = Ui.Field<SBscope[]>(Form1, "Scope");
                Assert.Equal(Path.Combine(Folder, "rec"), Form1.RFNBox.Text);
                Assert.Equal(Path.Combine(Folder, "a.pro"), Ui.Field<TextBox>(Form1, "SFNBox").Text);
                Assert.Equal("drug in\ndrug out\nwash", Ui.Field<TextBox>(Form1, "EventtextBox").Text.Replace("\r\n", "\n").TrimEnd());
                Assert.Equal(120, Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value);
                Assert.Equal(4095, Ui.Field<NumericUpDown>(Form1, "Stim2NumericUpDown").Value);
                Assert.Equal(1, Scope[0].SettingBarParameters[2].StateNumber);
                Assert.Equal(0.005, Scope[0].Setting.VerticalScale);
                Assert.Equal(2, Scope[1].SettingBarParameters[5].StateNumber);
                Assert.Equal(10, Scope[1].Setting.Gain);
                Assert.Equal(1, Scope[4].SettingBarParameters[0].StateNumber);
                // Item 0 of the stimulus bar at state 1 comes back as output relay 1 of the first
                // stimulus.
                Assert.Equal(1u, DataAcquisition.StimParam[0].OutputRelay);
            });
        }

        [Fact]
        public void ASettingBarClickStepsItsItemAndAppliesIt()
        {
            Ui.Run(() =>
            {
                Ui.NewFolder(0);
                TraceNewExperiment Form1 = new TraceNewExperiment();
                Form1.Show();
                SBscope S = Ui.Field<SBscope[]>(Form1, "Scope")[0];
                // Every item of scope 0 gets one left click from its starting state, and each
                // setting checked below is what that item's next state applies. The gain is also
                // copied to DataAcquisition.DigitalGain, and the filter cutoffs are held as
                // fractions of 50000, so 1 and 40 become 1/50000 and 40/50000.
                for (int Item = 0; Item < 9; Item++) Click(S, Item);
                Assert.Equal(1, S.Setting.ChannelNumber);
                Assert.Equal(1, S.Setting.ShowMode);
                Assert.Equal(0.005, S.Setting.VerticalScale);
                Assert.Equal(0.005, S.Setting.HorizentalScale);
                Assert.Equal(-1, S.Setting.Invert);
                Assert.Equal(5, S.Setting.Gain);
                Assert.Equal(5, DataAcquisition.DigitalGain);
                Assert.Equal(1.0 / 50000, S.Setting.HPFcutoff);
                Assert.Equal(40.0 / 50000, S.Setting.LPFcutoff);
                Assert.Equal(1, S.Setting.NotchFilterEnable);

                // A right click steps back, and from the first state wraps to the last.
                Click(S, 1, MouseButtons.Right);
                // After the left click above, ShowMode is 1. The first right click steps back to
                // 0, and the second wraps to the last state, which sets ShowMode to 2.
                Click(S, 1, MouseButtons.Right);
                Assert.Equal(2, S.Setting.ShowMode);
            });
        }

        [Fact]
        public void TheScopeNumbersComboRebuildsOneToFourScopes()
        {
            Ui.Run(() =>
            {
                Ui.NewFolder(0);
                TraceNewExperiment Form1 = new TraceNewExperiment();
                Form1.Show();
                ComboBox Combo = Ui.Field<ComboBox>(Form1, "Combo_ScopeNumbers");
                // Picture boxes are counted before the change so the asserts can be relative. The
                // figures fit two boxes per scope: going from two scopes to four adds 4, and going
                // to one leaves 2 fewer than at start.
                int Boxes = Form1.Controls.OfType<PictureBox>().Count();
                // Index 3 stands for four scopes and index 0 for one; setting SelectedIndex
                // triggers the rebuild just as a user's pick would.
                Combo.SelectedIndex = 3;
                SBscope[] Scope = Ui.Field<SBscope[]>(Form1, "Scope");
                Assert.Equal(4, Form1.DataAq.ScopeNumbers);
                Assert.All(Scope.Take(4), s => Assert.Equal(9, s.ParamNumber));
                Assert.Equal(Boxes + 4, Form1.Controls.OfType<PictureBox>().Count());
                Combo.SelectedIndex = 0;
                Assert.Equal(1, Form1.DataAq.ScopeNumbers);
                Assert.Equal(Boxes - 2, Form1.Controls.OfType<PictureBox>().Count());
            });
        }

        [Fact]
        public void AProtocolSavedInDesignProtocolOpensAgainAndOtherFilesAreRefused()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                TraceNewExperiment Form1 = new TraceNewExperiment();
                Form1.Show();
                // The button opens the design window as a separate form, which Ui.OpenForm then
                // finds.
                Ui.Field<Button>(Form1, "MakePatternButton").PerformClick();
                Protocol Design = Ui.OpenForm<Protocol>();
                string[] Boxes = { "RecordingTimeNumericUpDown", "TrialPeriodNumericUpDown", "TrialNumbersNumericUpDown",
                    "NumericUpDown_T1", "NumericUpDown_T2", "NumericUpDown_T3", "NumericUpDown_N1" };
                decimal[] Values = { 150, 200, 3, 10, 1, 5, 4 };
                // Boxes and Values are paired by index. The same Boxes array is reused later for
                // the version 4 check, which compares only the first six.
                for (int i = 0; i < Boxes.Length; i++) Ui.Field<NumericUpDown>(Design, Boxes[i]).Value = Values[i];
                Ui.Field<CheckBox>(Design, "selecti1").Checked = true;
                Ui.Field<CheckBox>(Design, "is12").Checked = true;
                string File1 = Path.Combine(Folder, "a.pro");
                Ui.Field<SaveFileDialog>(Design, "saveFileDialog1").FileName = File1;
                // Saving goes through the menu, with the dialog's file name already set so the
                // save lands in the test folder.
                Ui.Answering(() => Ui.Field<MenuItem>(Design, "SaveMenu").PerformClick());
                Design.Close();

                Protocol Again = new Protocol();
                Again.Show();
                Ui.Field<OpenFileDialog>(Again, "openFileDialog1").FileName = File1;
                // An empty list means no message box came up while opening, so the file was
                // accepted.
                Assert.Empty(Ui.Answering(() => Ui.Field<MenuItem>(Again, "OpenMenu").PerformClick()));
                Assert.Equal(Values, Boxes.Select(b => Ui.Field<NumericUpDown>(Again, b).Value));
                Assert.True(Ui.Field<CheckBox>(Again, "selecti1").Checked);
                Assert.True(Ui.Field<CheckBox>(Again, "is12").Checked);
                Assert.False(Ui.Field<CheckBox>(Again, "is11").Checked);

                // A version 4 file opens in advanced mode, and saves and opens again as version 4.
                string Advanced = Files.Protocol(Path.Combine(Folder, "b.pro"), 70, 90, 6, 4);
                for (int Pass = 0; Pass < 2; Pass++)
                {
                    Protocol Fourth = new Protocol();
                    Fourth.Show();
                    Ui.Field<OpenFileDialog>(Fourth, "openFileDialog1").FileName = Advanced;
                    Assert.Empty(Ui.Answering(() => Ui.Field<MenuItem>(Fourth, "OpenMenu").PerformClick()));
                    // Files.Protocol fills the 24 pattern words with 1 to 24, so T1 to T3 read
                    // back as 1, 2 and 3, alongside the 70, 90 and 6 given to it.
                    Assert.Equal(new decimal[] { 70, 90, 6, 1, 2, 3 }, Boxes.Take(6).Select(b => Ui.Field<NumericUpDown>(Fourth, b).Value));
                    Assert.True(Ui.Field<RadioButton>(Fourth, "Saveradio2").Checked);
                    // The file saved by one pass is the one the next pass opens, so the second
                    // pass checks a round trip of the window's own version 4 output.
                    Advanced = Path.Combine(Folder, "c" + Pass + ".pro");
                    Ui.Field<SaveFileDialog>(Fourth, "saveFileDialog1").FileName = Advanced;
                    Ui.Answering(() => Ui.Field<MenuItem>(Fourth, "SaveMenu").PerformClick());
                    // The version is the int at byte 8, after the 4-character tag and the int 5.
                    Assert.Equal(4, BitConverter.ToInt32(File.ReadAllBytes(Advanced), 8));
                    Fourth.Close();
                }

                string Other = Path.Combine(Folder, "notes.txt");
                File.WriteAllText(Other, "not a protocol");
                Protocol Third = new Protocol();
                Third.Show();
                Ui.Field<OpenFileDialog>(Third, "openFileDialog1").FileName = Other;
                // A file that is not a protocol brings up one message box captioned OpenProtocol,
                // and the window ends up disposed.
                Assert.Equal(new[] { "OpenProtocol" }, Ui.Answering(() => Ui.Field<MenuItem>(Third, "OpenMenu").PerformClick()));
                Assert.True(Third.IsDisposed);
            });
        }

        [Fact]
        public void OpeningAProtocolKeepsEachPatternAndRoutingAndSavesInTheFormatShown()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(0);
                // Routing words are patched after each file is built. Word 1 of the version 4 file
                // gets bits 1 and 7. The version 3 file gets bits 14 and 20 in word 0, and 1 in
                // word 4, which is the first of its two extra words.
                string Advanced = Files.Protocol(Path.Combine(Folder, "b.pro"), 70, 90, 6, 4);
                Word(Advanced, 1, (1u << 1) | (1u << 7));
                string Third = Files.Protocol(Path.Combine(Folder, "v3.pro"), 70, 90, 6, 3);
                Word(Third, 0, (1u << 14) | (1u << 20));
                Word(Third, 4, 1);
                Protocol Design = new Protocol();
                Design.Show();
                // Stim1to4 index n shows pattern n + 1, and t4N2_lock applies to the pattern
                // currently shown.
                ComboBox Pattern = Ui.Field<ComboBox>(Design, "Stim1to4");
                CheckBox Lock = Ui.Field<CheckBox>(Design, "t4N2_lock");
                Func<string, decimal> Box = Name => Ui.Field<NumericUpDown>(Design, "NumericUpDown_" + Name).Value;

                // Patterns 4 and 1 synced to the trial and pattern 3 shown before the file opens.
                Pattern.SelectedIndex = 3;
                Lock.Checked = true;
                Pattern.SelectedIndex = 0;
                Lock.Checked = true;
                Pattern.SelectedIndex = 2;
                Open(Design, Advanced);
                Pattern.SelectedIndex = 3;
                // Pattern 4 (index 3) shows 22 and 24 in T4 and N2, and pattern 3 (index 2) shows
                // 13 in T1; these numbers lie among the 1 to 24 written by Files.Protocol.
                Assert.Equal(new decimal[] { 22, 24 }, new[] { Box("T4"), Box("N2") });
                Pattern.SelectedIndex = 2;
                Assert.Equal(13, Box("T1"));

                // Showing output 2's mixer changes no routing.
                Ui.Field<CheckedListBox>(Design, "MixercomboBox").SelectedIndex = 1;
                string Saved = Path.Combine(Folder, "saved.pro");
                Save(Design, Saved);
                // Words at index 24 and 25 are the first two routing words, so the saved file
                // keeps 0 and bits 1 and 7 exactly as opened.
                Assert.Equal(new uint[] { 0, (1u << 1) | (1u << 7) }, Words(Saved).Skip(24).Take(2));

                // A version 3 file shows its routing and fixed current, and saves as version 1 over
                // the longer file.
                Open(Design, Third);
                Assert.True(Ui.Field<CheckBox>(Design, "is11").Checked);
                Assert.True(Ui.Field<CheckBox>(Design, "selecti1").Checked);
                Assert.True(Ui.Field<CheckBox>(Design, "FixedCurrent1").Checked);
                // The 1000 zero bytes check that saving replaces the whole file: the result is 200
                // bytes long, not 1000.
                File.WriteAllBytes(Saved, new byte[1000]);
                Save(Design, Saved);
                Assert.Equal(1, BitConverter.ToInt32(File.ReadAllBytes(Saved), 8));
                Assert.Equal(200, new FileInfo(Saved).Length);
                // The version 3 routing bits 14 and 20 are written as bits 0 and 6 in the first
                // routing word of the version 1 file.
                Assert.Equal((1u << 0) | (1u << 6), Words(Saved)[24]);
            });
        }

        /// <summary>
        /// The 12-byte header plus 96 bytes for the 24 pattern words puts Index 0 on the first
        /// routing word. File.OpenWrite leaves the rest of the file as it is.
        /// </summary>
        static void Word(string FileName, int Index, uint Value)
        {
            using (BinaryWriter w = new BinaryWriter(File.OpenWrite(FileName)))
            {
                w.Seek(12 + 96 + 4 * Index, SeekOrigin.Begin);
                w.Write(Value);
            }
        }

        /// <summary>
        /// Reading starts after the 12-byte header, so index 24 is the first routing word; a
        /// trailing partial word is dropped.
        /// </summary>
        static uint[] Words(string FileName)
        {
            byte[] Bytes = File.ReadAllBytes(FileName);
            uint[] Result = new uint[(Bytes.Length - 12) / 4];
            Buffer.BlockCopy(Bytes, 12, Result, 0, Result.Length * 4);
            return Result;
        }

        static void Open(Protocol Design, string FileName)
        {
            Ui.Field<OpenFileDialog>(Design, "openFileDialog1").FileName = FileName;
            // This asserts that no message box came up, so a file the window refuses fails the
            // test here.
            Assert.Empty(Ui.Answering(() => Ui.Field<MenuItem>(Design, "OpenMenu").PerformClick()));
        }

        /// <summary>
        /// Saves as a user does who answers Yes when asked to replace a file.
        /// </summary>
        static void Save(Protocol Design, string FileName)
        {
            // With the replace prompt turned off, the dialog needs no answer when the file already
            // exists.
            Ui.Field<SaveFileDialog>(Design, "saveFileDialog1").OverwritePrompt = false;
            Ui.Field<SaveFileDialog>(Design, "saveFileDialog1").FileName = FileName;
            Ui.Answering(() => Ui.Field<MenuItem>(Design, "SaveMenu").PerformClick());
        }

        [Fact]
        public void TheAboutMenuShowsTheVersionText()
        {
            Ui.Run(() =>
            {
                Ui.NewFolder(0);
                // VersionCode is static and is set before the window is built; the About label
                // must show exactly this text.
                About.VersionCode = "NeuroTrace : Version 1.84,  November 26 ,  2012";
                TraceNewExperiment Form1 = new TraceNewExperiment();
                Form1.Show();
                Ui.Field<MenuItem>(Form1, "menuItem1").PerformClick();
                About About1 = Ui.OpenForm<About>();
                Assert.True(About1.Visible);
                Assert.Contains(About1.Controls.OfType<Label>(), l => l.Text == About.VersionCode);
            });
        }

        /// <summary>
        /// A click on the setting bar item, where the user sees it.
        /// </summary>
        internal static void Click(SBscope Scope, int Item, MouseButtons Button = MouseButtons.Left)
        {
            // The mouse handler is called directly with a null sender for one click, at x 2 pixels
            // right of the item's XPosition and y 5.
            Scope.PB2MouseDown(null, new MouseEventArgs(Button, 1, Scope.SettingBarParameters[Item].XPosition + 2, 5, 0));
        }
    }
}
