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
        const string RelaysOff0 = "B 11 05 00 05 00 00 00 00 00", RelaysOff1 = "B 11 05 00 05 01 00 00 00 00", Reset = "B 11 00 00 01";

        [Fact]
        public void MainOpensTheNeuroTraceWindowWithScopesStimBarAndPortStatus()
        {
            string Folder = null;
            Ui.Run(() => Folder = Ui.NewFolder(0));
            string Before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Folder;
            Ui.Post(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            TraceNewExperiment Form1 = Program.frm2;
            for (int i = 0; i < 3000 && Form1.FirstLoad == 0; i++) System.Threading.Thread.Sleep(10);
            string Message = null, Title = null;
            SBscope[] Scope = null;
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
            Assert.Equal(new[] { 9, 9, 6 }, new[] { Scope[0], Scope[1], Scope[4] }.Select(s => s.ParamNumber));
            Assert.Null(Scope[2]);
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
                Form1.RFNBox.Text = Path.Combine(Folder, "rec");
                Ui.Field<TextBox>(Form1, "SFNBox").Text = Path.Combine(Folder, "a.pro");
                Ui.Field<TextBox>(Form1, "EventtextBox").Text = "drug in\r\nwash";
                Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value = 120;
                Ui.Field<NumericUpDown>(Form1, "Stim2NumericUpDown").Value = 4095;
                SBscope[] Scope = Ui.Field<SBscope[]>(Form1, "Scope");
                Click(Scope[0], 2);
                Click(Scope[1], 8);
                Click(Scope[1], 8);
                Click(Scope[4], 0);
                Form1.Close();

                Assert.Equal(new[] { RelaysOff0, RelaysOff1, Reset }, Ui.Log(Folder).Skip(3));

                Form1 = new TraceNewExperiment();
                Form1.Show();
                Scope = Ui.Field<SBscope[]>(Form1, "Scope");
                Assert.Equal(Path.Combine(Folder, "rec"), Form1.RFNBox.Text);
                Assert.Equal(Path.Combine(Folder, "a.pro"), Ui.Field<TextBox>(Form1, "SFNBox").Text);
                Assert.Equal("drug in\r\nwash", Ui.Field<TextBox>(Form1, "EventtextBox").Text.TrimEnd());
                Assert.Equal(120, Ui.Field<NumericUpDown>(Form1, "Stim1NumericUpDown").Value);
                Assert.Equal(4095, Ui.Field<NumericUpDown>(Form1, "Stim2NumericUpDown").Value);
                Assert.Equal(1, Scope[0].SettingBarParameters[2].StateNumber);
                Assert.Equal(0.005, Scope[0].Setting.VerticalScale);
                Assert.Equal(0, Scope[1].SettingBarParameters[8].StateNumber);
                Assert.Equal(1, Scope[4].SettingBarParameters[0].StateNumber);
                Assert.Equal(1u, DataAcquisition.StimParam[0].OutputRelay);
            });
        }

        /// <summary>
        /// A left click on the setting bar item, where the user sees it.
        /// </summary>
        internal static void Click(SBscope Scope, int Item)
        {
            Scope.PB2MouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, Scope.SettingBarParameters[Item].XPosition + 2, 5, 0));
        }
    }
}
