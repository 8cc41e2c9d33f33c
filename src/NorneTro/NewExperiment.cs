/*
 * Main acquisition window. When the form loads it builds the DataAcquisition object and five
 * SBscope views, restores settings from a 1000-line positional file under Program.working_path,
 * configures the FPGA and sizes the PSTH buffers. After that, control edits become parameters on
 * DataAq. PSTH boxes and the protocol combo go through small digit-only readers and, while
 * SBscope.RunningStatus is 0, call DataAq.PSTHRefresh for the active protocol. F1 to F5 store
 * timed, labelled events, and on close the settings are saved before the USB ports are reset and
 * closed. DataAq is null until Load runs, so handlers that touch it rely on Load having happened
 * first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Media;
using System.Diagnostics;
using System.Management;
using FTD2XX_NET;

namespace NorneTro
{
    public partial class NewExperiment : Form
    {
        /// <summary>
        /// Built in Load and null before it. It is given the Scope array, both stimulator spinners,
        /// the event and message boxes, both file-name boxes and the three picture boxes.
        /// </summary>
        public DataAcquisition DataAq;
        /// <summary>
        /// Resized to five slots in Load. Slot 0 is the full-width trace, slots 1 to 3 are 280x150
        /// scopes, and slot 4 is bound to StimBarPictureBox for stimulator settings. Slots 0 to 2
        /// and slot 4 are written to the settings file.
        /// </summary>
        public SBscope[] Scope;
        /// <summary>
        /// Form width minus 20, used as the width of scope 0.
        /// </summary>
        public int WScreen;

        public int runMicrodrive = 0;

        MyGraphics g1 = new MyGraphics(984, 211);
        Pen pg = new Pen(Color.FromArgb(60, 60, 60), 1);
        Pen pr = new Pen(Color.FromArgb(0, 255, 0), 1);
        Pen py = new Pen(Color.Yellow, 1);
        Pen pb = new Pen(Color.FromArgb(0, 0, 255), 1);
        Pen pbl = new Pen(Color.Black, 1);
        Pen pw = new Pen(Color.White, 1);

        public double eigen = 0;
        public double eigen0 = 0;
        public double eigen1 = 0;

        public double[,] eigenvector = new double[2, 2];
        /// <summary>
        /// Each of these two arrays holds 2 x 10,000,100 doubles, about 160 MB apiece, and both are
        /// allocated when the form object is constructed.
        /// </summary>
        public double[,] Features = new double[2, 10000100];
        public double[,] FeaturesToClustering = new double[2, 10000100];

        public int[] ControlTextPositions = new int[30];
        public int[] ControlTextLengths = new int[30];
        public string[] ControlText = new string[30];

        MyGraphics g7 = new MyGraphics(500, 140);
        MyGraphics g12 = new MyGraphics(1050, 140);

        public int DigitalScopeOfssetMin = 70;
        public int DigitalScopeHeightMin = 280;
        public int DigitalScopeOfsset0 = 70;
        public int DigitalScopeHeight0 = 280;
        public int DigitalScopeOfsset1 = 70;
        public int DigitalScopeHeight1 = 280;

        public Color[] color1 = new Color[30];
        public Color[] DefaultColor = new Color[30];

        public int show_pointer = 0;
        public int show_pointer_limit = 10;
        public int PSTHchannel = 0;
        public int AngleCounter = 0;
        public int OldAngle1 = 0;
        public int OldAngle2 = 0;

        public static int Event1 = 0;

        /// <summary>
        /// Starts at 1 and becomes 0 once the form is first activated. Deactivate sets it back to
        /// 1.
        /// </summary>
        public int GraphsOff = 1;
        /// <summary>
        /// Set by the scroll bar as 205 minus its value, so the designer default of 205 gives an
        /// offset of 0.
        /// </summary>
        public short VerticalOffset = 0;

        public static int TemplateNumber = 0;

        /// <summary>
        /// Scope2VDn selects the ScopeVD entry that ShowTemplate uses for vertical scaling.
        /// Scope2TDn is reloaded from Scope2TDn1 before each time-scale lookup.
        /// </summary>
        private int Scope2VDn = 4;
        private int Scope2TDn = 1;
        private int Scope2TDn1 = 1;

        /// <summary>
        /// Static index into DataAq.Protocol that SFNBox_TextChanged writes through. LoadSetting
        /// resets it to 0.
        /// </summary>
        public static int ProtocolNumber = 0;

        /// <summary>
        /// These scale tables are zero-filled here and are read only by ShowTemplate in this class.
        /// </summary>
        public double[] ScopeVD = new double[10];
        public string[] ScopeVDt = new string[10];

        public double[] ScopeTD = new double[20];
        public double[] Scope2TD = new double[20];
        public double[] Scope3TD = new double[20];
        public string[] ScopeTDt = new string[20];
        public string[] Scope2TDt = new string[20];
        public string[] Scope3TDt = new string[20];
        public int[] ScopeShowLimit = new int[20];

        public int AudioSource = 1;
        public string SystemMessage = "";
        /// <summary>
        /// Static bitmaps and their Graphics are created once for the type and shared by every
        /// NewExperiment instance.
        /// </summary>
        public static Bitmap b2 = new Bitmap(984, 20);
        public static Graphics g2 = Graphics.FromImage(b2);
        public static Bitmap b9 = new Bitmap(440, 20);
        public static Graphics g9 = Graphics.FromImage(b9);

        /// <summary>
        /// Four slots, all null here.
        /// </summary>
        public static Graphics[] PSTH1dc = new Graphics[4];

        public static long DemoFilePosition = 0;
        public static long DemoFileLenght = 0;
        public static int DemoFilePositionChanged = 0;

        public string LineString = "\r\n-------------------------------------------------------------- \r\n";

        /// <summary>
        /// One entry per line of the settings file. LoadSetting and SaveSetting both walk it with
        /// the same running index, so a field's line number is its position in that sequence.
        /// </summary>
        private string[] ConfigStr = new string[1000];

        /// <summary>
        /// Remembers the last positive value ReadDoubleNumber parsed. It is returned when the new
        /// text parses to zero or less.
        /// </summary>
        public static double scale = 1;

        public int error = 0;
        public int stimError = 0;

        public static byte PSTHShowReq = 0;

        private struct SpikeSortingSetting
        {
            public int Refresh;
            public int Triger;
            public int ColorMode;
            public int ColorCounter;
            public int SpikeCount;
            public int SpikeFrequency;
            public int SpikeError;
            public int X;
            public int Data;
            public int LastData;
        }

        public static int SelectedControl = 0;
        public static int OldSelectedControl = 0;
        public static byte sample_rate = 10;
        public static byte channel_numbers = 1;
        public static int TrigerSource = 0;
        public static uint current_time = 0;
        public static uint current_time1 = 0;
        public static uint current_trial_number = 0;
        public static uint trial_numbers;
        public static uint trial_period;
        public static uint recording_time;
        public static int MyWidth;

        private System.Windows.Forms.VScrollBar vScrollBar1;
        private PictureBox pictureBox7;
        private Label current_trial_number_label;
        private Button MakePatternButton;
        private SaveFileDialog saveFileDialog2;
        private OpenFileDialog openFileDialog2;
        private GroupBox ProtocolGroup;
        private PictureBox pictureBox8;
        private ComboBox PSTHcomboBox;
        private PictureBox pictureBoxElapsedTime;
        public PictureBox StimBarPictureBox;
        private GroupBox groupBox4;
        private TextBox DemotextBox;
        private Label label4;
        private Button Demobutton;
        private GroupBox PSTHgroupBox;
        private TextBox ShowFromtextBox;
        private TextBox PSTH_VscaleBox;
        private TextBox textBox_BS;
        private Label label3;
        private Label label5;
        private Label label7;
        private Label label10;
        private Button button1;
        private TextBox RFNBox;

        public static short[] DemoBuffer;
        public static BinaryReader DemoFileReader;
        public FileStream DemoFile;
        private Button BrowseProtocolbutton;
        private GroupBox groupBox2;
        private Button Browsefilebutton;
        private NumericUpDown Stim2NumericUpDown;
        private NumericUpDown Stim1NumericUpDown;
        private CheckBox checkBox1;
        private TextBox SFNBox;
        private Label label1;
        private TextBox Message1;
        private TextBox EventtextBox;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label label2;
        private TextBox HscaleBox;
        private Label label8;


        /// <summary>
        /// Builds only the designer controls. DataAq and the scopes are created later, in the Load
        /// handler.
        /// </summary>
        public NewExperiment()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parses a digit-only string and falls back to 1. "25" gives 25, while "", "0", "-3" and
        /// "2a" all give 1. "00" passes both checks and gives 0.
        /// </summary>
        private int ReadIntNumber(String text)
        {
            int i;
            int ok = 0;

            char[] TempString = text.ToCharArray();

            // Sets ok to 1 at the first character that is not 0 to 9, and stops scanning there.
            for (i = 0; (i < text.Length) && (ok == 0); i++) { if (!((TempString[i] == '0') || (TempString[i] == '1') || (TempString[i] == '2') || (TempString[i] == '3') || (TempString[i] == '4') || (TempString[i] == '5') || (TempString[i] == '6') || (TempString[i] == '7') || (TempString[i] == '8') || (TempString[i] == '9'))) ok = 1; }
            if (text.Length == 0) ok = 1; else if ((TempString[0] == '0') && (text.Length == 1)) ok = 1;
            if (ok == 0) return Convert.ToInt32(text); else return 1;
        }

        /// <summary>
        /// Same digit check as ReadIntNumber, but the fallback is 0: "" or "2a" gives 0, "0" gives
        /// 0 and "40" gives 40.
        /// </summary>
        private int ReadIntNumber2(String text)
        {
            int i;
            int ok = 0;

            char[] TempString = text.ToCharArray();

            for (i = 0; (i < text.Length) && (ok == 0); i++) { if (!((TempString[i] == '0') || (TempString[i] == '1') || (TempString[i] == '2') || (TempString[i] == '3') || (TempString[i] == '4') || (TempString[i] == '5') || (TempString[i] == '6') || (TempString[i] == '7') || (TempString[i] == '8') || (TempString[i] == '9'))) ok = 1; }
            if ((text.Length == 0) || (ok == 1)) return 0; else return Convert.ToInt32(text);
        }

        /// <summary>
        /// Accepts digits with at most one dot. "2.5" stores 2.5 in scale and returns it. "1.2.3",
        /// "", "." and "x" return 1. "0" keeps the previous scale and returns that value.
        /// </summary>
        private double ReadDoubleNumber(String text)
        {
            int i, count;
            int ok = 0;

            count = 0;

            char[] TempString = text.ToCharArray();

            // Each character first sets ok to 1 and then clears it only for a digit or dot, so the
            // loop ends at the first other character. Dots are counted along the way.
            for (i = 0; (i < text.Length) && (ok == 0); i++) { ok = 1; if (TempString[i] == '.') count++; if ((TempString[i] == '.') || (TempString[i] == '0') || (TempString[i] == '1') || (TempString[i] == '2') || (TempString[i] == '3') || (TempString[i] == '4') || (TempString[i] == '5') || (TempString[i] == '6') || (TempString[i] == '7') || (TempString[i] == '8') || (TempString[i] == '9')) ok = 0; }
            if (text.Length == 0) ok = 1; else if ((TempString[0] == '.') && (text.Length == 1)) ok = 1;
            if ((ok == 0) && (count < 2))
            {
                if (Convert.ToDouble(text) > 0) scale = Convert.ToDouble(text);
                return scale;
            }
            else return 1;
        }

        /// <summary>
        /// Reads NorneTroSetting.cfg into ConfigStr and hands the values out in a fixed order that
        /// must match SaveSetting field for field. This order includes the per-parameter pairs
        /// whose count comes from each scope's ParamNumbers1 at the moment of the call.
        /// </summary>
        void LoadSetting()
        {
            ProtocolNumber = 0;

            int i, k, j;

            string fileName2 = Program.working_path;
            fileName2 += "\\NorneTroSetting.cfg";

            // With no file present, every field reads as "1": the text boxes show "1", both
            // stimulator values are 1 and multi-protocol is on.
            for (i = 0; i < 1000; i++) ConfigStr[i] = "1";

            if (File.Exists(fileName2))
            {
                using (StreamReader file1 = File.OpenText(fileName2))
                {
                    for (i = 0; i < 1000; i++)
                    {
                        ConfigStr[i] = file1.ReadLine();
                        // A blank line, such as the unused tail SaveSetting writes, becomes "0" so
                        // the numeric conversions below get a number.
                        if (ConfigStr[i] == "") ConfigStr[i] = "0";
                    }
                }
            }
            
            j = 0;
            RFNBox.Text = ConfigStr[j]; j++;
            SFNBox.Text = ConfigStr[j]; j++;
            // The event list is stored on one line with " End;" between entries, and this turns it
            // back into separate lines.
            EventtextBox.Text = ConfigStr[j].Replace(" End;","\r\n"); j++;
            // Values must lie in 0 to 4095, the spinners' range, or the Value setter throws.
            Stim1NumericUpDown.Value = Convert.ToDecimal(ConfigStr[j]); j++;
            Stim2NumericUpDown.Value = Convert.ToDecimal(ConfigStr[j]); j++;

            // Scopes 0 to 2 store two lines per setting-bar parameter: Scroll, then StateNumber.
            for (i = 0; i < 3; i++)
            {
                for (k = 0; k < Scope[i].ParamNumbers1; k++)
                {
                    Scope[i].SettingBarParameters[k].Scroll = Convert.ToInt32(ConfigStr[j]); j++;
                    Scope[i].SettingBarParameters[k].StateNumber = Convert.ToInt32(ConfigStr[j]); j++;
                }
            }

            // Scope 4 stores only StateNumber for each parameter.
            for (k = 0; k < Scope[4].ParamNumbers1; k++)
            {
                Scope[4].SettingBarParameters[k].StateNumber = Convert.ToInt32(ConfigStr[j]); j++;
            }

            DataAcquisition.Window[0].Level1 = Convert.ToInt32(ConfigStr[j]); j++;
            DataAcquisition.Window[0].Level2 = Convert.ToInt32(ConfigStr[j]); j++;

            DataAcquisition.Window[1].Level1 = Convert.ToInt32(ConfigStr[j]); j++;
            DataAcquisition.Window[1].Level2 = Convert.ToInt32(ConfigStr[j]); j++;
            // This is the last field, so j is not advanced.
            DataAq.MultiProtocolEnable = Convert.ToInt32(ConfigStr[j]);
        }

        private void MakePatternButton_Click(object sender, EventArgs e)
        {
            Protocol protocol1 = new Protocol();
            protocol1.Show();
        }

        /// <summary>
        /// Setup order matters. The Scope array is sized, then DataAq is built with it, then the
        /// scopes are created, then settings are loaded. LoadSetting needs both the scopes and
        /// DataAq, because assigning SFNBox.Text fires SFNBox_TextChanged, which writes into
        /// DataAq.Protocol.
        /// </summary>
        private void NewExpriment_Load(object sender, EventArgs e)
        {
            KeyPreview = true;

            Array.Resize(ref Scope, 5);
            // The array passed here already has five slots, but they are filled only in the lines
            // that follow.
            DataAq = new DataAcquisition(Scope, this, Stim1NumericUpDown, Stim2NumericUpDown, EventtextBox, Message1, RFNBox,SFNBox, pictureBoxElapsedTime, 568, 275, pictureBox7, pictureBox8);

            Thread.Sleep(100);

            WScreen = this.Width - 20;
            Scope[0] = new SBscope(this, 10, 0, WScreen, 201, 3, 0);
           
            Scope[1] = new SBscope(this, 2, 1, 280, 150, 3, 245);
            Scope[2] = new SBscope(this, 2, 1, 280, 150, 285, 245);
            Scope[3] = new SBscope(this, 2, 1, 280, 150, 285, 245);
            Scope[4] = new SBscope(StimBarPictureBox, 6);
            

            Scope[0].Setting.Gain = 1;
            Scope[1].Setting.Gain = 1;
            Scope[2].Setting.Gain = 1;

            LoadSetting();

            // If the stored value is 1, this raises CheckedChanged, which writes the same value
            // back to DataAq.
            checkBox1.Checked = Convert.ToBoolean(DataAq.MultiProtocolEnable);

            // Each bar definition is "Name:label,value,label,value,..." with pairs after the
            // colon. For example, "Invert:Off,1,On,-1" gives two states whose values are 1 and -1.
            Scope[0].LoadSettingBar("Mode:Off,0,One Trace             ,1,Free Run,2");
            Scope[0].LoadSettingBar("V/D:5mv         ,0.005,10mv,0.010,20mv,0.020,50mv,0.050,100mv,0.100,200mv,0.200,500mv,0.500,1v,1,2v,2,5v,5,10v,10", Color.Red);
            Scope[0].LoadSettingBar("T/D:5ms        ,0.005,10ms,0.010,20ms,0.020,50ms,0.050,100ms,0.100,200ms,0.200,500ms,0.500,1S,1,2S,2,5S,5,10S,10,1min,60", Color.Red);
            Scope[0].LoadSettingBar("Invert:Off  ,1,On,-1", Color.Red);
            Scope[0].LoadSettingBar("Gain:1,1,10,10,100,100,200,200,500,500,1000,1000,10000             ,10000", Color.Red);
            Scope[0].LoadSettingBar("LF:0.1Hz           ,0,1Hz,1,10Hz,10,100Hz,100,300Hz,300", Color.Red);
            Scope[0].LoadSettingBar("HF:50Hz          ,50,100Hz,100,1000Hz,1000,3000Hz,3000,5000Hz                 ,5000,10000Hz,10000", Color.Red);
            Scope[0].LoadSettingBar("Level:Lock,-1,Window1.Level1,0,Window1.Level2,1,Window2.Level1,2,Window2.Level2               ,3", Color.Red);
            Scope[0].LoadSettingBar("Audio:Mute,0,Raw,1,Win1,2,Win2  ,3", Color.Red);
            Scope[0].LoadSettingBar("Volume:1,1,5,5,10,10,20,20,50,50");

            Scope[0].Setting.SignalColor = Color.FromArgb(0, 255, 0);

            Scope[1].LoadSettingBar("V/D:5mv          ,0.005,10mv,0.010,20mv,0.020,50mv,0.050,100mv,0.100,200mv,0.200,500mv,0.500,1v,1,2v,2,5v,5,10v,10", Color.Red);
            Scope[1].LoadSettingBar("T/D:100µs        ,0.0005,200µs,0.001,500µs,0.0025,1ms,0.005,2ms,0.01,10ms,0.05", Color.Red);

            Scope[2].LoadSettingBar("V/D:5mv          ,0.005,10mv,0.010,20mv,0.020,50mv,0.050,100mv,0.100,200mv,0.200,500mv,0.500,1v,1,2v,2,5v,5,10v,10", Color.Red);
            Scope[2].LoadSettingBar("T/D:100µs        ,0.0005,200µs,0.001,500µs,0.0025,1ms,0.005,2ms,0.01,10ms,0.05", Color.Red);

            Scope[4].LoadSettingBar("Stim1:Off,0,On   ,1");
            Scope[4].LoadSettingBar("Stim1 Polarity:Normal,0,Invert,1");
            Scope[4].LoadSettingBar("Stim1 Current(µA):                  ,1");
            Scope[4].LoadSettingBar("Stim2:Off,0,On   ,1");
            Scope[4].LoadSettingBar("Stim2 Polarity:Normal,0,Invert,1");
            Scope[4].LoadSettingBar("Stim2 Current(µA):,         1");

            Scope[0].LevelColor[0] = Color.Yellow;
            Scope[0].LevelColor[1] = Color.Red;
            Scope[0].LevelColor[2] = Color.Violet;
            Scope[0].LevelColor[3] = Color.Blue;

            MyWidth = this.Size.Width;

            // ConfigFPGA returns a status text, which is shown in Message1 before the ADC is
            // synchronised.
            DataAq.ConfigStatus = DataAq.ConfigFPGA();
            Message1.Text = DataAq.ConfigStatus;
            DataAq.ADC_Sync();

            DataAq.PSTH_Vscale = 1;
            DataAq.BinSize = 1;

            // Gives every protocol a 1000-entry stimulator table.
            for (int i = 0; i < DataAcquisition.ProtocolNumbers; i++)
            {
                Array.Resize(ref DataAq.Protocol[i].Stimulator, 1000);
            }

            int tt;

            // Two PSTH rows of 10001 entries each, with indices 0 to 9999 cleared.
            Array.Resize(ref DataAq.PSTH, 2);

            int j;
            for (j = 0; j < 2; j++)
            {
                Array.Resize(ref DataAq.PSTH[j], 10001);

                for (tt = 0; tt < 10000; tt++)
                {
                    DataAq.PSTH[j][tt] = 0;
                }
            }

            // Protocol 0 gets three one-element PSTH rows.
            Array.Resize(ref DataAq.Protocol[0].PSTH, 3);
            Array.Resize(ref DataAq.Protocol[0].PSTH[0], 1);
            Array.Resize(ref DataAq.Protocol[0].PSTH[1], 1);
            Array.Resize(ref DataAq.Protocol[0].PSTH[2], 1);
            

            Scope[0].DrawScope();

            // The PSTH boxes had their designer text assigned before their TextChanged handlers
            // were attached, so those handlers never ran. The same parsing is repeated here to
            // apply the initial "1", "0", "1" and "1".
            int ip;
            ip = ReadIntNumber(textBox_BS.Text);
            // ReadIntNumber never returns a negative value, so BinSize ends up 1 or more. For
            // example, "00" parses to 0 and is raised to 1.
            if (ip == 0) ip = 1;
            if (ip > 0) DataAq.BinSize = ip;

            ip = ReadIntNumber2(ShowFromtextBox.Text);
            if (ip >= 0) DataAq.TimeFrom = Convert.ToInt32(ip);

            // Unlike PSTH_HscaleBox_TextChanged, this path stores a parsed 0 as it is instead of
            // turning it into 1.
            ip = ReadIntNumber2(HscaleBox.Text);
            if (ip >= 0) DataAq.PSTH_Hscale = ip;

            

            double d = 0;
            d = ReadDoubleNumber(PSTH_VscaleBox.Text);
            if (PSTH_VscaleBox.Text == ".") DataAq.PSTH_Vscale = 1;
            if (d > 0)
            {
                DataAq.PSTH_Vscale = d;
            }
            if (d == 0)
            {
                DataAq.PSTH_Vscale = 1;
            }

            // Draws the PSTH for protocol 0 once all the scale values are in place.
            DataAq.PSTHRefresh(0);
        }

        /// <summary>
        /// Recomputes WScreen and reloads scope 0's bars with HPF, LPF, Notch and the four
        /// window-level scroll bars.
        /// </summary>
        private void NewExprimentResize()
        {
            WScreen = this.Width - 20;
            Scope[0].Height = WScreen;
            Scope[0].Setting.Gain = 1;

            Scope[0].LoadSettingBar("V/D:5mv      ,0.005,10mv,0.010,20mv,0.020,50mv,0.050,100mv,0.100,200mv,0.200,500mv,0.500,1v,1,2v,2,5v,5,10v,10", Color.Red);
            Scope[0].LoadSettingBar("T/D:5ms      ,0.005,10ms,0.010,20ms,0.020,50ms,0.050,100ms,0.100,200ms,0.200,500ms,0.500,1S,1,2S,2,5S,5,10S,10,1min,60", Color.Red);
            Scope[0].LoadSettingBar("Invert:Off,1,On,-1", Color.Red);
            Scope[0].LoadSettingBar("Gain:1,1,10,10,100,100,200,200,500,500,1000,1000,10000        ,10000", Color.Red);
            Scope[0].LoadSettingBar("HPF:0.1Hz,0.1,1Hz,1,10Hz,10,100Hz,100,300Hz            ,300", Color.Red);
            Scope[0].LoadSettingBar("LPF:50Hz,50,100Hz,100,1000Hz,1000,3000Hz,3000,5000Hz          ,5000", Color.Red);
            Scope[0].LoadSettingBar("Notch:Off,0,On,1", Color.Red);
            Scope[0].LoadSettingBar("Win1-L1:Scroll,0", Color.Red);
            Scope[0].LoadSettingBar("Win1-L2:Scroll,0", Color.Yellow);
            Scope[0].LoadSettingBar("Win2-L1:Scroll,0", Color.LightBlue);
            Scope[0].LoadSettingBar("Win2-L2:Scroll,0", Color.Violet);
            Scope[0].LoadSettingBar("Audio:Mute,0,Raw,1,Win1,2,Win2,3", Color.Red);

            Scope[0].Setting.SignalColor = Color.FromArgb(0, 255, 0);
        }

        private void NewExperiment_Deactivate(object sender, EventArgs e)
        {
            GraphsOff = 1;
        }

        private void NewExperiment_Activated(object sender, EventArgs e)
        {
            GraphsOff = 0;
        }

        /// <summary>
        /// Writes ConfigStr in the order LoadSetting reads it. Every line is cleared first, so the
        /// unused tail of the 1000 lines is written blank and reads back as "0".
        /// </summary>
        void SaveSetting()
        {
            int i, j;

            string fileName2;
            fileName2 = Program.working_path;

            fileName2 += "\\NorneTroSetting.cfg";

            j = 0;

            for (i = 0; i < 1000; i++) ConfigStr[i] = "";

            ConfigStr[j] = RFNBox.Text; j++;
            ConfigStr[j] = SFNBox.Text; j++;
            // Line breaks become " End;" so the list fits on one line. For example, "Drug\r\nWash"
            // is saved as "Drug End;Wash".
            ConfigStr[j] = EventtextBox.Text.Replace("\r\n","\n").Replace("\n"," End;"); j++;
            ConfigStr[j] = Convert.ToString(Stim1NumericUpDown.Value); j++;
            ConfigStr[j] = Convert.ToString(Stim2NumericUpDown.Value); j++;

            for (i = 0; i < 3; i++)
            {
                for (int k = 0; k < Scope[i].ParamNumbers1; k++)
                {
                    ConfigStr[j] = Convert.ToString(Scope[i].SettingBarParameters[k].Scroll); j++;
                    ConfigStr[j] = Convert.ToString(Scope[i].SettingBarParameters[k].StateNumber); j++;
                }
            }

            for (int k = 0; k < Scope[4].ParamNumbers1; k++)
            {
                ConfigStr[j] = Convert.ToString(Scope[4].SettingBarParameters[k].StateNumber); j++;
            }

            ConfigStr[j] = Convert.ToString(DataAcquisition.Window[0].Level1); j++;
            ConfigStr[j] = Convert.ToString(DataAcquisition.Window[0].Level2); j++;

            ConfigStr[j] = Convert.ToString(DataAcquisition.Window[1].Level1); j++;
            ConfigStr[j] = Convert.ToString(DataAcquisition.Window[1].Level2); j++;

            ConfigStr[j] = Convert.ToString(DataAq.MultiProtocolEnable);

            // CreateText replaces any existing file.
            using (StreamWriter file1 = System.IO.File.CreateText(fileName2))
            {
                for (i = 0; i < 1000; i++)
                {
                    file1.WriteLine(ConfigStr[i]);
                }
            }
        }

        private void NewExperiment_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void NewExperiment_Resize(object sender, EventArgs e)
        {
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Scroll value 0 gives +205, 205 gives 0, and values above 205 give a negative offset.
            VerticalOffset = (short)(205 - vScrollBar1.Value);
        }

        /// <summary>
        /// Clears every MSE entry and sets ActionPotential_Write to 1.
        /// </summary>
        private void textBox6_TextChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < DataAq.MSE.Length; i++) DataAq.MSE[i] = 0;
            DataAq.ActionPotential_Write = 1;
        }

        private void ShowTemplate()
        {
            int i, j;
            int zeroLine = 70;
            double d, d1;
            int k = 0;
            int ds, dss;
            int dy = 0;

            // This local g2 hides the static g2 field for the rest of the method.
            MyGraphics g2 = new MyGraphics(280, 140);

            for (i = 0; i < 40; i++)
            {
                dy = (int)(DataAcquisition.DecodeFIFO.Sorted[i][0] * ScopeVD[Scope2VDn]);
                for (j = 0; j < 100; j++)
                {
                    Scope2TDn = Scope2TDn1;
                    // X position is j * 1.4 / ScopeTD[Scope2TDn]. With a ScopeTD entry of 0.7,
                    // sample 10 lands at pixel 20.
                    d = j; d = d * 1.4 / ScopeTD[Scope2TDn]; k = (int)d;
                    d1 = j + 1; d1 = d1 * 1.4 / ScopeTD[Scope2TDn]; dss = (int)d1;
                    ds = (int)(DataAcquisition.DecodeFIFO.Sorted[i][j] * ScopeVD[Scope2VDn]);
                    // Each segment runs from the previous sample's height at x(j) to the current
                    // sample's height at x(j+1). The first segment repeats sample 0, because dy
                    // was primed with it.
                    g2.DrawLine(new Pen(Color.LightGreen), (int)d, zeroLine - dy, (int)d1, zeroLine - ds);
                    dy = ds;
                }
            }
            // The red template is drawn last so it stays on top of the green traces.
            dy = (int)(DataAcquisition.DecodeFIFO.Sorted[TemplateNumber][0] * ScopeVD[Scope2VDn]);
            for (j = 0; j < 100; j++)
            {
                Scope2TDn = Scope2TDn1;
                d = j; d = d * 1.4 / ScopeTD[Scope2TDn]; k = (int)d;
                d1 = j + 1; d1 = d1 * 1.4 / ScopeTD[Scope2TDn]; dss = (int)d1;
                ds = (int)(DataAcquisition.DecodeFIFO.Sorted[TemplateNumber][j] * ScopeVD[Scope2VDn]);
                g2.DrawLine(new Pen(Color.Red), (int)d, zeroLine - dy, (int)d1, zeroLine - ds);
                dy = ds;
            }
        }

        private void Wavesbutton_Click(object sender, EventArgs e)
        {
            DataAq.template = 0;
        }

        /// <summary>
        /// Same effect as textBox6_TextChanged: it clears MSE and sets ActionPotential_Write to 1.
        /// </summary>
        private void pictureBox12_Click(object sender, EventArgs e)
        {
            DataAq.ActionPotential_Write = 1;
            for (int i = 0; i < DataAq.MSE.Length; i++) DataAq.MSE[i] = 0;
        }

        /// <summary>
        /// Also runs when LoadSetting or the browse button sets the text.
        /// </summary>
        private void SFNBox_TextChanged(object sender, EventArgs e)
        {
            DataAq.Protocol[ProtocolNumber].StimulationFile = SFNBox.Text;
        }

        /// <summary>
        /// Maps the combo text to DataAq.PSTHprotocolNumber and redraws the PSTH only when
        /// acquisition is stopped.
        /// </summary>
        private void PSTHcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            int OK = 1;

            // "Auto" selects -1. "Protocol 01" to "Protocol 09" and "Protocol 10" to "Protocol 40"
            // select a zero-based protocol index. Any other text is reset to "Auto".
            if (PSTHcomboBox.Text == "Auto")
            {
                DataAq.PSTHprotocolNumber = -1;
                OK = 0;
            }
            else
            {
                for (i = 1; i < 10; i++)
                {
                    if (PSTHcomboBox.Text == "Protocol 0" + Convert.ToString(i)) { DataAq.PSTHprotocolNumber = i - 1; OK = 0; }
                }
                // Two-digit names are matched only up to DataAcquisition.ProtocolNumbers. For
                // example, "Protocol 12" selects index 11.
                for (i = 10; i <= DataAcquisition.ProtocolNumbers; i++)
                {
                    if (PSTHcomboBox.Text == "Protocol " + Convert.ToString(i)) { DataAq.PSTHprotocolNumber = i - 1; OK = 0; }
                }
            }
            if (OK == 1)
            {
                PSTHcomboBox.Text = "Auto";
                DataAq.PSTHprotocolNumber = -1;
            }

            // While recording runs, nothing is redrawn here.
            if (SBscope.RunningStatus == 0) DataAq.PSTHRefresh(DataAq.ActiveProtocol);
        }

        /// <summary>
        /// Runs on each keystroke in the combo. Unlike the selection handler, it compares without
        /// zero padding: typed "Protocol 3" selects index 2, while typed "Protocol 03" names no
        /// protocol.
        /// </summary>
        private void PSTHcomboBox_TextUpdate(object sender, EventArgs e)
        {
            int i;
            int OK = 1;

            if (PSTHcomboBox.Text == "Auto")
            {
                DataAq.PSTHprotocolNumber = -1;
                OK = 0;
            }
            else
            {
                for (i = 1; i <= DataAcquisition.ProtocolNumbers; i++)
                {
                    if (PSTHcomboBox.Text == "Protocol " + Convert.ToString(i)) { DataAq.PSTHprotocolNumber = i - 1; OK = 0; }
                }
            }
            // Text typed so far that names no protocol selects "Auto" and stays as typed.
            if (OK == 1)
            {
                DataAq.PSTHprotocolNumber = -1;
            }

            if (SBscope.RunningStatus == 0) DataAq.PSTHRefresh(DataAq.ActiveProtocol);
        }

        /// <summary>
        /// Settings are saved first, so they are written even when the hardware branch below is
        /// skipped.
        /// </summary>
        private void NewExperiment_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSetting();
            
            // Set before the port work, whether or not acquisition is running.
            DataAcquisition.EndAll = 1;
            if (SBscope.RunningStatus == 0)
            {
                // The port reset runs only when acquisition is stopped. Port A is opened again at
                // device index 0 so the reset command can be sent twice, and then both ports are
                // closed with their statuses kept.
                DataAq.USBportA.CyclePort();
                DataAq.USBportB.CyclePort();

                DataAq.USBportA.OpenByIndex(0);
                DataAq.WriteCommand(DataAq.data_acquisition_reset);
                DataAq.WriteCommand(DataAq.data_acquisition_reset);

                DataAq.USBportAStatus = DataAq.USBportA.Close();
                DataAq.USBportBStatus = DataAq.USBportB.Close();
            }
        }

        /// <summary>
        /// KeyPreview makes the form see F1 to F5 even when a text box has focus.
        /// </summary>
        private void NewExperiment_KeyDown(object sender, KeyEventArgs e)
        {
            Keys keyCode1 = e.KeyCode;
            String SelectStr1 = Convert.ToString(keyCode1);
            int current_time2;
            // The cast applies to TimeElapsed before the division. For example, 150000 with
            // SampleRate 10 gives 15000.
            current_time2 = (int)DataAq.TimeElapsed / DataAq.SampleRate;
            // Padding with e1 to e5 guarantees at least five entries. With "Drug\r\nWash" in the
            // box, the split gives Drug, Wash, e1, e2, e3, e4, e5, so F3 stores "e1".
            string EventTemp = EventtextBox.Text+"\r\ne1\r\ne2\r\ne3\r\ne4\r\ne5\r\n";
            char[] delimiterChars = { '\r', '\n' };
            string[] EventStr;
            // Blank lines are dropped, so the entries after a gap shift up one F-key slot.
            EventStr = EventTemp.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);


            // Key Fn fills slot n-1 with its label and time and sets its status to 1. A repeated
            // press overwrites that slot.
            if (SelectStr1 == "F1")
            {
                DataAq.EventComment[0] = EventStr[0];
                DataAq.EventValue[0] = current_time2;
                DataAq.EventStatus[0] = 1;
            }
            else
                if (SelectStr1 == "F2")
                {
                    DataAq.EventComment[1] = EventStr[1];
                    DataAq.EventValue[1] = current_time2;
                    DataAq.EventStatus[1] = 1;
                }
                else
                    if (SelectStr1 == "F3")
                    {
                        DataAq.EventComment[2] = EventStr[2];
                        DataAq.EventValue[2] = current_time2;
                        DataAq.EventStatus[2] = 1;
                    }
                    else
                        if (SelectStr1 == "F4")
                        {
                            DataAq.EventComment[3] = EventStr[3];
                            DataAq.EventValue[3] = current_time2;
                            DataAq.EventStatus[3] = 1;
                        }
                        else
                            if (SelectStr1 == "F5")
                            {
                                DataAq.EventComment[4] = EventStr[4];
                                DataAq.EventValue[4] = current_time2;
                                DataAq.EventStatus[4] = 1;
                            }
        }

        /// <summary>
        /// Opens the protocol picker in the folder of the current SFNBox path when that folder
        /// exists. Choosing a file sets SFNBox.Text, and its TextChanged handler then stores it in
        /// the current protocol.
        /// </summary>
        private void BrowseProtocolbutton_Click(object sender, EventArgs e)
        {
            int i;
            string ss1 = SFNBox.Text;
            string[] words = ss1.Split('\\');
            string path1 = "";
            // Rebuilds every part except the last, each with a trailing backslash. For example,
            // "D:\runs\a.txt" gives "D:\runs\". Text with no backslash gives "", which
            // Directory.Exists rejects.
            for (i = 0; i < (words.Length-1); i++) path1 = path1 + words[i] + "\\";
            if (System.IO.Directory.Exists(path1)) openFileDialog2.InitialDirectory = path1;
            // Cancel leaves the box unchanged.
            if (openFileDialog2.ShowDialog() == DialogResult.OK) SFNBox.Text = openFileDialog2.FileName;
        }

        /// <summary>
        /// Same folder logic as BrowseProtocolbutton_Click, for the recording file, using the save
        /// dialog.
        /// </summary>
        private void Browsefilebutton_Click(object sender, EventArgs e)
        {
            int i;
            string ss1 = RFNBox.Text;
            string[] words = ss1.Split('\\');
            string path1 = "";
            for (i = 0; i < (words.Length - 1); i++) path1 = path1 + words[i] + "\\";
            if (System.IO.Directory.Exists(path1)) saveFileDialog2.InitialDirectory = path1;
            if (saveFileDialog2.ShowDialog() == DialogResult.OK) RFNBox.Text = saveFileDialog2.FileName;
        }

        /// <summary>
        /// Parses a base-2 string, so "10010000" gives 144. A non-binary character makes Convert
        /// throw, and a value above 255 keeps only its low byte.
        /// </summary>
        public static byte BinToByte(string bin)
        {
            return (byte)Convert.ToInt32(bin, 2);
        }

        /// <summary>
        /// Sends n bytes from buf through port B in one packet: the byte 17, then n-1 as a low byte
        /// and a high byte, then the data. With n = 3, the bytes 17, 2, 0 are followed by three
        /// data bytes, six in all. n must be at least 1, buf must hold n bytes, and the 65000-byte
        /// buffer allows up to 64997 data bytes.
        /// </summary>
        public void SendSPI(int n, byte[] buf)
        {
            UInt32 t = 0;
            n--;
            int i;

            byte[] WriteBuffer1 = new byte[65000];

            WriteBuffer1[0] = 17;
            WriteBuffer1[1] = (byte)(n % 256);
            WriteBuffer1[2] = (byte)(n / 256);

            for (i = 0; i < (n + 1); i++)
            {
                WriteBuffer1[i + 3] = buf[i];
            }

            // After the decrement, n + 4 equals the original count plus the 3 header bytes.
            DataAq.USBportBStatus = DataAq.USBportB.Write(WriteBuffer1, n + 4, ref t);
            Thread.Sleep(10);
        }

        /// <summary>
        /// Writes three bytes to port B: 128, the output byte and 0xfb. The status is kept in
        /// USBportBStatus.
        /// </summary>
        public void SetPins(byte output)
        {
            uint t = 0;
            byte[] WriteBuffer1 = new byte[650000];
            WriteBuffer1[0] = 128;
            WriteBuffer1[1] = output;
            WriteBuffer1[2] = 0xfb;
            DataAq.USBportBStatus = DataAq.USBportB.Write(WriteBuffer1, 3, ref t);
            Thread.Sleep(1);
        }

        /// <summary>
        /// Initialises SPI with 3000, then writes pin pattern 144 followed by 209, with short
        /// pauses so each step is applied before the next.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            DataAq.SPIinit(3000);
            Thread.Sleep(20);
            SetPins(BinToByte("10010000"));
            Thread.Sleep(10);
            SetPins(BinToByte("11010001"));
        }

        /// <summary>
        /// The value is written by SaveSetting as the last field of the settings file.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked) DataAq.MultiProtocolEnable = 1; else DataAq.MultiProtocolEnable = 0;
        }

        /// <summary>
        /// A non-modal, topmost About window centred on screen.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            About about1 = new About();
            about1.TopMost = true;
            about1.StartPosition = FormStartPosition.CenterScreen;
            about1.Show();
        }

        /// <summary>
        /// Opens a separate, non-modal PSTH analysis window.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            OpenPSTH PSTHAnalysis = new OpenPSTH();
            PSTHAnalysis.Show();
        }

        /// <summary>
        /// "2.5" sets the vertical scale to 2.5. Text with letters or more than one dot gives 1.
        /// "0" leaves the last positive scale, because ReadDoubleNumber returns its stored scale.
        /// </summary>
        private void PSTH_VscaleBox_TextChanged(object sender, EventArgs e)
        {
            double d = 0;
            d = ReadDoubleNumber(PSTH_VscaleBox.Text);
            if (PSTH_VscaleBox.Text==".")  DataAq.PSTH_Vscale = 1;
            if (d > 0)
            {
                DataAq.PSTH_Vscale = d;
            }
            if (d == 0)
            {
                DataAq.PSTH_Vscale =1;
            }

            if (SBscope.RunningStatus == 0) DataAq.PSTHRefresh(DataAq.ActiveProtocol);
        }

        /// <summary>
        /// "" and "0" both read as 1, "00" reads as 0 and is raised to 1, and "20" gives 20.
        /// BinSize never goes below 1.
        /// </summary>
        private void textBox_BS_TextChanged(object sender, EventArgs e)
        {
            int ip;
            ip = ReadIntNumber(textBox_BS.Text);
            if (ip == 0) ip = 1;
            if (ip > 0) DataAq.BinSize = ip;

            if (SBscope.RunningStatus == 0) DataAq.PSTHRefresh(DataAq.ActiveProtocol);
        }

        /// <summary>
        /// Empty or non-digit text reads as 0, so TimeFrom falls back to 0.
        /// </summary>
        private void ShowFromtextBox_TextChanged(object sender, EventArgs e)
        {
            int ip;
            ip = ReadIntNumber2(ShowFromtextBox.Text);
            if (ip >= 0) DataAq.TimeFrom = Convert.ToInt32(ip);

            if (SBscope.RunningStatus == 0) DataAq.PSTHRefresh(DataAq.ActiveProtocol);
        }

        /// <summary>
        /// Empty or non-digit text, or "0", gives a horizontal scale of 1, and "3" gives 3.
        /// </summary>
        private void PSTH_HscaleBox_TextChanged(object sender, EventArgs e)
        {
            int ip;
            ip = ReadIntNumber2(HscaleBox.Text);
            if (PSTH_VscaleBox.Text == ".") DataAq.PSTH_Hscale = 1;
            if (ip > 0)
            {
                DataAq.PSTH_Hscale = ip;
            }
            if (ip == 0)
            {
                DataAq.PSTH_Hscale = 1;
            }
            if (SBscope.RunningStatus == 0) DataAq.PSTHRefresh(DataAq.ActiveProtocol);
        }
    }
}
