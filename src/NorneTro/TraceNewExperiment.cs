/*
 * Runs the main recording window. On load it builds a DataAcquisition object wired to the form's
 * controls, lays out the signal scopes and a stimulator bar, configures the FPGA and syncs the
 * ADC. Settings go through the ConfigStr buffer in a fixed order: two file names, the event text,
 * two stimulator values, four scope blocks, then the stimulator-bar block. LoadSetting fills that
 * buffer from NeuroTraceSetting.cfg and SaveSetting writes it back. Changing the scope count
 * saves, rebuilds and reloads the scopes. Closing raises DataAcquisition.EndAll, clears relays,
 * saves and closes both USB ports.
 */
namespace NorneTro
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Management;
    using FTD2XX_NET;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    public partial class TraceNewExperiment : Form
    {
        /// <summary>
        /// Sets the length of the per-protocol arrays below and of the Stimulator resize loop in
        /// NewExpriment_Load, so only Protocol[0] is used here.
        /// </summary>
        private const int ProtocolNumbers = 1;
        /// <summary>
        /// Stays 0 until NewExpriment_Load finishes. While it is 0, Load_Scopes and LoadSetting
        /// also build and fill the stimulator bar, and the scope-count handler neither saves nor
        /// reloads settings.
        /// </summary>
        public int FirstLoad = 0;
        public int[][] LoadSettingBar_Param;
        public DataAcquisition DataAq;
        /// <summary>
        /// Slots 0–3 hold the signal scopes and slot 4 holds the stimulator bar, so
        /// NewExpriment_Load resizes this array to 5.
        /// </summary>
        private SBscope[] Scope;
        public struct SavelLoadSetting
        {
            public int[] StateNumber;
        }
        /// <summary>
        /// Keeps the saved state numbers for all four scope slots, including inactive ones. This
        /// lets SaveSetting write back settings of scopes that are not shown.
        /// </summary>
        public SavelLoadSetting[] ScopeLoad = new SavelLoadSetting[ProtocolNumbers];
        public struct Protocols
        {
            public int Enable;
            public int BinSize;
            public double Scale;
            public uint TrialNumbers;
            public uint TrialPeriod;
            public uint RecordingTime;
            public int TimeFrom;
            public int TimeTo;
            public uint[] Stimulator;
            public string StimulationFile;
            public string RecordingFile;
            public int[][] PSTH;
        }
        public int ProtocolNumber = 0;
        public int GraphsOff = 0;
        FileStream[] TraceFile = new FileStream[ProtocolNumbers];
        BinaryWriter[] TraceWriter = new BinaryWriter[ProtocolNumbers];
        public string SystemMessage = "";
        public string LineString = "\r\n-------------------------------------------------------------- \r\n";
        FileStream[] EventFileStream = new FileStream[ProtocolNumbers];
        /// <summary>
        /// Holds one entry per line of the settings file. LoadSetting reads 600 entries and
        /// SaveSetting writes the first 300.
        /// </summary>
        private string[] ConfigStr = new string[1000];

        private Button RFNBrowsebutton;
        private Button SFNBrowsebutton;
        private Button MakePatternButton;
        private Label label6;
        private TextBox SFNBox;
        private SaveFileDialog saveFileDialog2;
        private OpenFileDialog openFileDialog2;
        public TextBox RFNBox;
        private Label label39;
        private NumericUpDown Stim1NumericUpDown;
        private NumericUpDown Stim2NumericUpDown;
        public PictureBox StimBarPictureBox;
        private GroupBox groupBox2;
        private ComboBox Combo_ScopeNumbers;
        private PictureBox pictureBoxElapsedTime;
        private Label label1;
        private TextBox Message1;
        private Label label2;
        private TextBox EventtextBox;
        private MenuItem menuItem1;
        private MainMenu mainMenu1;

        public TraceNewExperiment()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters here. Arrays are sized before DataAcquisition is built,
        /// scopes are loaded before the protocol buffers, the FPGA is configured before ADC_Sync,
        /// and FirstLoad is raised last.
        /// </summary>
        private void NewExpriment_Load(object sender, EventArgs e)
        {
            FirstLoad = 0;
            // Index 4 must exist before Load_Scopes places the stimulator bar there.
            Array.Resize(ref Scope, 5);
            // Grows ScopeLoad from one entry to one per scope slot, each with 20 state numbers,
            // because LoadSetting indexes four slots.
            Array.Resize(ref ScopeLoad, 4);

            for (int i = 0; i < 4; i++)
            {
                Array.Resize(ref ScopeLoad[i].StateNumber, 20);
            }

            // Sends key presses to the form before the focused control, so NewExperiment_KeyDown
            // sees F1–F5 wherever the focus is.
            KeyPreview = true;
            DataAq = new DataAcquisition(
Scope, this, Stim1NumericUpDown, Stim2NumericUpDown, EventtextBox,
Message1, RFNBox, SFNBox,  pictureBoxElapsedTime, 
5, 560, null, null);


            DataAq.ScopeNumbers = 2;
            Load_Scopes(DataAq.ScopeNumbers);


            for (int i = 0; i < ProtocolNumbers; i++)
            {
                Array.Resize(ref DataAq.Protocol[i].Stimulator, 1000);
            }
            // The status string returned here is shown in the message box.
            DataAq.ConfigStatus = DataAq.ConfigFPGA();
            Message1.Text = DataAq.ConfigStatus;

            DataAq.ADC_Sync();
            FirstLoad = 1;
        }
        /// <summary>
        /// Splits 480 pixels of height among the requested scopes, with 20-pixel gaps.
        /// </summary>
        private void Load_Scopes(int ScopeNumbers)
        {
            int ScopeWidth = Width - 20;
            int n;
            // Integer division: 2 scopes give (480-20)/2 = 230 each, 3 give 440/3 = 146, 4 give
            // 105.
            int ScopeHeight = ((480 - 20 * (ScopeNumbers - 1)) / ScopeNumbers);
            for (n = 0; n < ScopeNumbers; n++)
            {
                // Each scope sits (height + 22) pixels below the previous one. With two scopes of
                // 230, the tops are at 0 and 252.
                Scope[n] = new SBscope(this, 9, 1, ScopeWidth,
                    ScopeHeight, 0, (ScopeHeight + 22) * n);
            }
            // The stimulator bar survives scope-count changes, so it is created, sized to the
            // scope width, and given its setting bars only once.
            if (FirstLoad == 0)
            {
                StimBarPictureBox.Width = ScopeWidth;
                Scope[4] = new SBscope(StimBarPictureBox, 6);
            }

                // Runs after the scopes exist but before their setting bars are added below.
                LoadSetting();

            for (n = 0; n < ScopeNumbers; n++)
            {
                // Each string is a bar name, a colon, then comma-separated label/value pairs, such
                // as "Off,1,On,-1".
                Scope[n].LoadSettingBar("Channel:1,0,2 ,1");
                Scope[n].LoadSettingBar("Mode:Off,0,One Trace             ,1,Free Run,2");

                Scope[n].LoadSettingBar("V/D:2mv         ,0.002,5mv,0.005,10mv,0.010,20mv,0.020,50mv,0.050,100mv,0.100,200mv,0.200,500mv,0.500,1v,1,2v,2,5v,5,10v,10");
                Scope[n].LoadSettingBar("T/D:2ms         ,0.002,5ms,0.005,10ms,0.010,20ms,0.020,50ms,0.050,100ms,0.100,200ms,0.200,500ms,0.500,1S,1,2S,2,5S,5,10S,10,1min,60");
                Scope[n].LoadSettingBar("Invert:Off,1,On,-1");
                Scope[n].LoadSettingBar("Gain:1,1,5,5,10,10,20,20,50,50,100,100,200,200,500,500,1000,1000,2000,2000,10000        ,10000");
                Scope[n].LoadSettingBar("LF:0.1Hz           ,0.1,1Hz,1,10Hz,10,100Hz,100,300Hz ,300");
                Scope[n].LoadSettingBar("HF:30Hz          ,30,40Hz,40,50Hz,50,100Hz,100,1000Hz,1000,2000Hz,2000,3000Hz,3000,5000Hz,5000");
                Scope[n].LoadSettingBar("Notch:Off,0,On,1");


                Scope[n].Setting.SignalColor = Color.FromArgb(0, 255, 0);

            }
            {
                if (FirstLoad == 0)//Stim
                {
                    Scope[4].LoadSettingBar("Stim1:Off,0,On,1");
                    Scope[4].LoadSettingBar("Stim1 Polarity:Normal,0,Invert,1");
                    Scope[4].LoadSettingBar("Stim1 Current(µA):                  ,1");

                    Scope[4].LoadSettingBar("Stim2:Off,0,On,1");
                    Scope[4].LoadSettingBar("Stim2 Polarity:Normal,0,Invert,1");
                    Scope[4].LoadSettingBar("Stim2 Current(µA):,1");
                }
            }
        }
        /// <summary>
        /// Missing or empty lines fall back to "0". Blocks are read in the order SaveSetting writes
        /// them, so the two methods must stay in step.
        /// </summary>
        private void LoadSetting()
        {
            StreamReader RFile;
            int Counter;
            string path;
            path = Program.working_path;
            path += "\\NeuroTraceSetting.cfg";
            // Defaults are set first, so a missing file still yields "0" for every value parsed
            // below.
            for (Counter = 0; Counter < 600; Counter++)
            {
                ConfigStr[Counter] = "0";
            }
            if (System.IO.File.Exists(path))
            {
                using (RFile = System.IO.File.OpenText(path))
                {
                    for (Counter = 0; Counter < 600; Counter++)
                    {
                        ConfigStr[Counter] = RFile.ReadLine();
                        if (ConfigStr[Counter] == "") ConfigStr[Counter] = "0";
                    }
                }
            }
            int x;
            x = 0;
            RFNBox.Text = ConfigStr[x];
            x++;
            SFNBox.Text = ConfigStr[x];
            x++;
            // The event list is stored on one line, with " End;" in place of each line break; this
            // restores the breaks.
            EventtextBox.Text = ConfigStr[x].Replace(" End;", "\r\n");
            x++;
            // Both stimulator boxes allow 0–4095; a stored value outside that range throws when it
            // is assigned.
            Stim1NumericUpDown.Value = System.Convert.ToDecimal(ConfigStr[x]);
            x++;

            Stim2NumericUpDown.Value = System.Convert.ToDecimal(ConfigStr[x]);
            x++;




            // All four scope blocks are read, each ParamNumbers1 long as taken from Scope[0]. Only
            // active scopes get the values applied, but all are kept in ScopeLoad. With P
            // parameters per scope, the stimulator block starts at index 5 + 4P, for example 41
            // when P is 9.
            for (int w = 0; w < 4; w++)
            {
                for (int i = 0; i < Scope[0].ParamNumbers1; i++)
                {
                    ScopeLoad[w].StateNumber[i] = System.Convert.ToInt32(ConfigStr[x]);
                    if (w < DataAq.ScopeNumbers) Scope[w].SettingBarParameters[i].StateNumber = System.Convert.ToInt32(ConfigStr[x]);
                    x++;
                }
            }


            // The stimulator-bar block is read only on first load. Later reloads leave the bar's
            // current states alone.
            if (FirstLoad == 0)
            {
                for (int i = 0; i < Scope[4].ParamNumbers1; i++)
                {
                    Scope[4].SettingBarParameters[i].StateNumber = System.Convert.ToInt32(ConfigStr[x]);
                    x++;
                }
            }



        }

        /// <summary>
        /// Writes entries in the same order LoadSetting reads them and overwrites
        /// NeuroTraceSetting.cfg.
        /// </summary>
        private void SaveSetting()
        {
            string path = Program.working_path;
            path += "\\NeuroTraceSetting.cfg";
            int i;
            int counter = 0;
            ConfigStr[counter] = RFNBox.Text;
            counter++;
            ConfigStr[counter] = SFNBox.Text;
            counter++;
            // CRLF is first reduced to LF so each break becomes exactly one " End;". "a\r\nb" is
            // stored as "a End;b".
            ConfigStr[counter] = EventtextBox.Text.Replace("\r\n", "\n").Replace("\n", " End;");
            counter++;
            ConfigStr[counter] = System.Convert.ToString(Stim1NumericUpDown.Value);
            counter++;
            ConfigStr[counter] = System.Convert.ToString(Stim2NumericUpDown.Value);
            counter++;
            for (int w = 0; w < 4; w++)
            {
                // Active scopes save their live states. Inactive slots save the values remembered
                // in ScopeLoad, so hiding a scope does not lose its settings.
                if (w < DataAq.ScopeNumbers)
                {
                    for (i = 0; i < Scope[w].ParamNumbers1; i++)
                    {
                        ConfigStr[counter] = System.Convert.ToString(Scope[w].SettingBarParameters[i].StateNumber);
                        counter++;
                    }
                }
                else
                {
                    for (i = 0; i < Scope[0].ParamNumbers1; i++)
                    {
                        ConfigStr[counter] = System.Convert.ToString(ScopeLoad[w].StateNumber[i]);
                        counter++;
                    }
                }
            }

                // Unlike loading, the stimulator-bar block is written on every save.
                for (i = 0; i < Scope[4].ParamNumbers1; i++)
                {
                    ConfigStr[counter] = System.Convert.ToString(Scope[4].SettingBarParameters[i].StateNumber);
                    counter++;
                }



            // Only the first 300 entries are written; LoadSetting turns the remaining lines it
            // reads into "0".
            using (StreamWriter RFile = System.IO.File.CreateText(path))
            {
                for (counter = 0; counter < 300; counter++)
                {
                    RFile.WriteLine(ConfigStr[counter]);
                }
            }
        }

        /// <summary>
        /// Opens the save dialog in the folder of the current recording path when that folder
        /// exists, then copies the box into Protocol[0].
        /// </summary>
        private void RFNBrowsebutton_Click(object sender, EventArgs e)
        {
            int Counter;
            string str2 = RFNBox.Text;
            string[] words = str2.Split(new char[] { '\\' });
            string InitialFolder;
            InitialFolder = "";
            // Drops the last backslash-separated part and keeps the trailing backslash.
            // "C:\data\run1.bin" gives "C:\data\", while a name with no backslash gives "".
            for (Counter = 0; Counter < words.Length - 1; Counter++)
            {
                InitialFolder = InitialFolder + words[Counter] + "\\";
            }
            // An empty or missing folder fails this check, and the dialog keeps its own start
            // directory.
            if (System.IO.Directory.Exists(InitialFolder)) saveFileDialog2.InitialDirectory = InitialFolder;
            if (saveFileDialog2.ShowDialog() == DialogResult.OK) RFNBox.Text = saveFileDialog2.FileName;

            // Runs whether the dialog was accepted or cancelled.
            DataAq.Protocol[0].RecordingFile = RFNBox.Text;
        }

        private void SFNBrowsebutton_Click(object sender, EventArgs e)
        {
            int Counter;
            string str2 = SFNBox.Text;
            string[] words = str2.Split(new char[] { '\\' });
            string InitialFolder;
            InitialFolder = "";
            for (Counter = 0; Counter < words.Length - 1; Counter++)
            {
                InitialFolder = InitialFolder + words[Counter] + "\\";
            }
            if (System.IO.Directory.Exists(InitialFolder)) openFileDialog2.InitialDirectory = InitialFolder;
            // Setting the text fires SFNBox_TextChanged, which copies the path into
            // Protocol[0].StimulationFile.
            if (openFileDialog2.ShowDialog() == DialogResult.OK) SFNBox.Text = openFileDialog2.FileName;
        }
        /// <summary>
        /// Opens the protocol designer as a separate, non-modal window.
        /// </summary>
        private void MakePatternButton_Click(object sender, EventArgs e)
        {
            Protocol Newprotocol = new Protocol();
            Newprotocol.Show();
        }
        /// <summary>
        /// Settings are saved after the relays are set and before the ports are closed.
        /// </summary>
        private void NewExperiment_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataAcquisition.EndAll = 1;
            // Waits 100 ms after raising the shared EndAll flag before sending further hardware
            // commands.
            Thread.Sleep(100);
                DataAq.SetRelays(0, 0, 0, 0);
                DataAq.SetRelays(0, 0, 0, 1);
            SaveSetting();

            // The reset command is sent only while SBscope reports no running acquisition. Both
            // ports are closed again below in either case.
            if (SBscope.RunningStatus == 0)
            {
                DataAq.WriteCommand(DataAq.data_acquisition_reset);
                DataAq.USBportAStatus = DataAq.USBportA.Close();
                DataAq.USBportBStatus = DataAq.USBportB.Close();
            }
            DataAq.USBportB.Close();
            DataAq.USBportA.Close();
        }
        private void RFNBox_TextChanged(object sender, EventArgs e)
        {
            DataAq.Protocol[0].RecordingFile = RFNBox.Text;
        }
        private void SFNBox_TextChanged(object sender, EventArgs e)
        {
            DataAq.Protocol[0].StimulationFile = SFNBox.Text;
        }
        /// <summary>
        /// Records one of five event slots. F1–F5 map to indices 0–4, each taking that line of the
        /// event list, the elapsed seconds, and a status of 1.
        /// </summary>
        private void NewExperiment_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            string KeyMessage = Convert.ToString(key);
            // TimeElapsed is cast to int before it is divided by SampleRate.
            int Seconds = (int)DataAq.TimeElapsed / DataAq.SampleRate;
            // Five "e" lines are appended and blank lines are dropped, so EventList always has at
            // least five entries. The text "start\r\n\r\ndrug" gives start, drug, e, e, e…, so F3
            // records "e".
            string TextTemp = EventtextBox.Text + "\r\ne" + "\r\n" + "e" + "\r\n" + "e" + "\r\n" + "e" + "\r\n" + "e" + "\r\n";
            string[] EventList = TextTemp.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (KeyMessage == "F1")
            {
                DataAq.EventComment[0] = EventList[0];
                DataAq.EventValue[0] = Seconds;
                DataAq.EventStatus[0] = 1;
            }
            else if (KeyMessage == "F2")
            {
                DataAq.EventComment[1] = EventList[1];
                DataAq.EventValue[1] = Seconds;
                DataAq.EventStatus[1] = 1;
            }
            else if (KeyMessage == "F3")
            {
                DataAq.EventComment[2] = EventList[2];
                DataAq.EventValue[2] = Seconds;
                DataAq.EventStatus[2] = 1;
            }
            else if (KeyMessage == "F4")
            {
                DataAq.EventComment[3] = EventList[3];
                DataAq.EventValue[3] = Seconds;
                DataAq.EventStatus[3] = 1;
            }
            else if (KeyMessage == "F5")
            {
                DataAq.EventComment[4] = EventList[4];
                DataAq.EventValue[4] = Seconds;
                DataAq.EventStatus[4] = 1;
            }

        }
        /// <summary>
        /// Scopes are rebuilt only when SBscope reports nothing running. Otherwise the count stays
        /// as it was, and settings are only saved and reloaded.
        /// </summary>
        private void Combo_ScopeNumbers_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Counter;
            // Saving first puts the live scope states in the file, so the rebuilt layout starts
            // from them.
            if (FirstLoad != 0) SaveSetting();
            if (SBscope.RunningStatus == 0)
            {

                for (Counter = 0; Counter < DataAq.ScopeNumbers; Counter++)
                {
                    Scope[Counter].Remove(Counter);
                }
                // Text matching none of the four items, such as the designer's initial "2 Scope",
                // falls back to two scopes.
                DataAq.ScopeNumbers = 2;
                if (Combo_ScopeNumbers.Text == "1 Scope")
                {
                    DataAq.ScopeNumbers = 1;
                }
                if (Combo_ScopeNumbers.Text == "2 Scopes") DataAq.ScopeNumbers = 2;
                if (Combo_ScopeNumbers.Text == "3 Scopes") DataAq.ScopeNumbers = 3;
                if (Combo_ScopeNumbers.Text == "4 Scopes") DataAq.ScopeNumbers = 4;
                Load_Scopes(DataAq.ScopeNumbers);
            }

            Thread.Sleep(10);
            // Reapplies the file's states to the new set of scopes once the layout has changed.
            if (FirstLoad != 0) LoadSetting();
        }
        /// <summary>
        /// Shows the About window as a non-modal, topmost window in the screen center.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            About About1 = new About();
            About1.TopMost = true;
            About1.StartPosition = FormStartPosition.CenterScreen;
            About1.Show();
        }
    }
}
