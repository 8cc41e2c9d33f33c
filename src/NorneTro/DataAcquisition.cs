using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FTD2XX_NET;

namespace NorneTro
{
    /// <summary>
    /// Drives the acquisition board. Port A of the FTDI chip streams ADC frames (two little-endian
    /// Int16, channel 0 and channel 1, at 50 kHz); port B takes command frames. The Start button
    /// it puts on the form runs a protocol: trials of traces drawn and saved by the scopes, and in
    /// NorneTro mode the spike windows and their PSTH.
    /// </summary>
    public class DataAcquisition
    {
        public static int EndAll = 0;
        public static int TraceOrCometOrCardio = 0;
        public const int ProtocolNumbers = 40;

        public struct SpikeWindow
        {
            public int Level1, Level2;
        }
        public static SpikeWindow[] Window = new SpikeWindow[2];

        /// <summary>
        /// ADC counts per volt of each input channel: 16 bits over ±10 V.
        /// </summary>
        public static double[] VerticalScale0 = { 3276.8, 3276.8 };
        public static double DigitalGain = 1;

        public struct StimParameters
        {
            public uint OutputRelay, PolarityRelay;
        }
        public static StimParameters[] StimParam = new StimParameters[2];

        public static class DecodeFIFO
        {
            public static int[][] Sorted = Enumerable.Range(0, 40).Select(i => new int[100]).ToArray();
        }

        public int ScopeNumbers = 1;
        public TraceNewExperiment.Protocols[] Protocol = new TraceNewExperiment.Protocols[ProtocolNumbers];
        public string[] EventComment = new string[5];
        public int[] EventValue = new int[5];
        public int[] EventStatus = new int[5];
        public int PSTHprotocolNumber = -1;
        public double PSTH_Vscale = 1;
        public int PSTH_Hscale = 1;
        public int BinSize = 1;
        public int TimeFrom = 0;
        public int ActiveProtocol = 0;
        public int MultiProtocolEnable = 0;
        public int[][] PSTH;
        public FTDI USBportA = new FTDI();
        public FTDI USBportB = new FTDI();
        public FTDI.FT_STATUS USBportAStatus, USBportBStatus;
        public string ConfigStatus = "";
        public long TimeElapsed = 0;
        public int SampleRate = 10000;
        public int[] MSE = new int[100000];
        public int ActionPotential_Write = 0;
        public int template = 0;

        // Command bytes of the board, each the first byte of a frame on port B.
        public byte data_acquisition_reset = 0x01;
        public byte data_acquisition_start = 0x02;
        public byte adc_sync = 0x03;
        public byte protocol_load = 0x04;
        public byte relay_setting = 0x05;

        private SBscope[] Scope;
        private Form Form1;
        private NumericUpDown Stim1, Stim2;
        private TextBox Events, Message, RFNBox, SFNBox;
        private PictureBox ElapsedTime, PSTH1, PSTH2;
        private Button StartButton;

        // The run: its protocol in ms and trials, its position in 50 kHz frames, and its files.
        private uint RecordingTime, TrialPeriod, TrialNumbers;
        private long Frame, Frames;
        private int CompletedTrials;
        private StreamWriter EventWriter;
        private BinaryWriter PSTHWriter;
        private Audio Sound;
        private byte[] TrialSpikes;
        private bool[] InSpike = new bool[2];
        private double[] Peak = new double[2];
        private int[] SpikeStart = new int[2];
        private int[] SpikeLength = new int[2];
        private int[][] SpikeSamples = { new int[5000], new int[5000] };

        public DataAcquisition(SBscope[] Scope, Form Form1, NumericUpDown Stim1, NumericUpDown Stim2,
            TextBox Events, TextBox Message, TextBox RFNBox, TextBox SFNBox, PictureBox ElapsedTime,
            int X, int Y, PictureBox PSTH1, PictureBox PSTH2)
        {
            this.Scope = Scope;
            this.Form1 = Form1;
            this.Stim1 = Stim1;
            this.Stim2 = Stim2;
            this.Events = Events;
            this.Message = Message;
            this.RFNBox = RFNBox;
            this.SFNBox = SFNBox;
            this.ElapsedTime = ElapsedTime;
            this.PSTH1 = PSTH1;
            this.PSTH2 = PSTH2;

            StartButton = new Button();
            StartButton.Location = new Point(X, Y);
            StartButton.Size = new Size(105, 23);
            StartButton.Name = "StartButton";
            StartButton.Text = "Start";
            StartButton.Click += new EventHandler(this.StartButton_Click);
            Form1.Controls.Add(StartButton);

            Stim1.ValueChanged += new EventHandler(this.Stim1_ValueChanged);
            Stim2.ValueChanged += new EventHandler(this.Stim2_ValueChanged);
        }

        /// <summary>
        /// Opens port A (data) and port B (commands), puts B in MPSSE mode at a 3 MHz clock and
        /// resets the board. Returns each port's status.
        /// </summary>
        public string ConfigFPGA()
        {
            USBportAStatus = USBportA.OpenByIndex(0);
            USBportBStatus = USBportB.OpenByIndex(1);
            USBportB.SetBitMode(0x00, FTDI.FT_BIT_MODES.FT_BIT_MODE_RESET);
            USBportB.SetBitMode(0xfb, FTDI.FT_BIT_MODES.FT_BIT_MODE_MPSSE);
            SPIinit(3000);
            WriteCommand(data_acquisition_reset);
            return "USB port A: " + USBportAStatus + "\r\nUSB port B: " + USBportBStatus + "\r\n";
        }

        public void ADC_Sync()
        {
            WriteCommand(adc_sync);
        }

        public void WriteCommand(byte Command)
        {
            SendFrame(new byte[] { Command });
        }

        /// <summary>
        /// Sets the MPSSE clock: 12 MHz / ((1 + divisor) * 2), so 3000 kHz gives divisor 1.
        /// </summary>
        public void SPIinit(int kHz)
        {
            int Divisor = 6000 / kHz - 1;
            uint Written = 0;
            USBportBStatus = USBportB.Write(new byte[] { 0x86, (byte)(Divisor % 256), (byte)(Divisor / 256) }, 3, ref Written);
        }

        /// <summary>
        /// Sets one stimulator channel: output relay, polarity relay and its 12-bit current.
        /// </summary>
        public void SetRelays(uint Output, uint Polarity, uint Current, int Channel)
        {
            SendFrame(new byte[] { relay_setting, (byte)Channel, (byte)Output, (byte)Polarity, (byte)(Current % 256), (byte)(Current / 256) });
        }

        /// <summary>
        /// One command frame on port B: byte 17, n-1 as two little-endian bytes, then the n bytes.
        /// </summary>
        private void SendFrame(byte[] Data)
        {
            byte[] Bytes = new byte[Data.Length + 3];
            Bytes[0] = 17;
            Bytes[1] = (byte)((Data.Length - 1) % 256);
            Bytes[2] = (byte)((Data.Length - 1) / 256);
            Data.CopyTo(Bytes, 3);
            uint Written = 0;
            USBportBStatus = USBportB.Write(Bytes, Bytes.Length, ref Written);
        }

        private void Stim1_ValueChanged(object sender, EventArgs e)
        {
            SBscope.Stim1OutputSettingReq = 1;
        }

        private void Stim2_ValueChanged(object sender, EventArgs e)
        {
            SBscope.Stim2OutputSettingReq = 1;
        }

        /// <summary>
        /// The UInt32 words after the 12-byte header of a protocol file of version 1, 3 or 4, or
        /// null. Timing is the index of the recording time, followed by the trial period and the
        /// trial numbers: after the 24 pattern words, the routing words (5 in version 1, 4 in the
        /// others) and the two fixed-current flags.
        /// </summary>
        private static uint[] ReadProtocol(string FileName, out int Timing)
        {
            Timing = 0;
            byte[] Bytes;
            try
            {
                Bytes = File.ReadAllBytes(FileName);
            }
            catch (Exception)
            {
                return null;
            }
            if (Bytes.Length < 12 || Encoding.ASCII.GetString(Bytes, 0, 4) != "SBC ") return null;
            int Version = BitConverter.ToInt32(Bytes, 8);
            if (BitConverter.ToInt32(Bytes, 4) != 5 || (Version != 1 && Version != 3 && Version != 4)) return null;
            Timing = Version == 1 ? 31 : 30;
            uint[] Words = new uint[(Bytes.Length - 12) / 4];
            Buffer.BlockCopy(Bytes, 12, Words, 0, Words.Length * 4);
            if (Words.Length < Timing + 3 || Words[Timing + 1] == 0 || Words[Timing + 2] == 0) return null;
            return Words;
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            if (SBscope.RunningStatus == 1)
            {
                EndAll = 1;
                return;
            }
            int Timing;
            uint[] Words = ReadProtocol(SFNBox.Text, out Timing);
            if (Words == null)
            {
                Message.Text = "Protocol file is invalid: " + SFNBox.Text;
                return;
            }

            if (MultiProtocolEnable == 0) ActiveProtocol = 0;
            else if (Protocol[ActiveProtocol].Enable == 1) ActiveProtocol = (ActiveProtocol + 1) % ProtocolNumbers;
            int p = ActiveProtocol;
            RecordingTime = Words[Timing];
            TrialPeriod = Words[Timing + 1];
            TrialNumbers = Words[Timing + 2];
            Protocol[p].Enable = 1;
            Protocol[p].Stimulator = Words;
            Protocol[p].RecordingTime = RecordingTime;
            Protocol[p].TrialPeriod = TrialPeriod;
            Protocol[p].TrialNumbers = TrialNumbers;
            Protocol[p].StimulationFile = SFNBox.Text;
            Protocol[p].RecordingFile = RFNBox.Text;
            Protocol[p].PSTH = new int[][] { new int[RecordingTime], new int[RecordingTime] };

            for (int n = 0; n < ScopeNumbers; n++)
            {
                Scope[n].Setting.RecordingFileName = RFNBox.Text + "-" + (n + 1);
                Scope[n].Setting.RecordingTime = (int)RecordingTime;
                Scope[n].Setting.FileStatus = 0;
                Scope[n].Setting.SaveMode = 1;
            }
            Array.Clear(EventStatus, 0, EventStatus.Length);
            EventWriter = new StreamWriter(RFNBox.Text + ".evt");
            PSTHWriter = null;
            Sound = null;
            if (TraceOrCometOrCardio != 0)
            {
                // PSTH file version 1/1: header, one enable byte per trial from byte 100, then one
                // byte per ms of each trial with bit w set when window w fired in that ms.
                PSTHWriter = new BinaryWriter(new FileStream(RFNBox.Text + ".psth", FileMode.Create, FileAccess.Write));
                PSTHWriter.Write(Encoding.ASCII.GetBytes("SBC "));
                foreach (uint Value in new uint[] { 1, 1, 100 + TrialNumbers, TrialNumbers, TrialPeriod, RecordingTime, 2 })
                    PSTHWriter.Write(Value);
                PSTHWriter.Seek(100, SeekOrigin.Begin);
                for (int k = 0; k < TrialNumbers; k++) PSTHWriter.Write((byte)1);
                TrialSpikes = new byte[RecordingTime];
                Sound = new Audio();
            }

            byte[] Load = new byte[1 + Words.Length * 4];
            Load[0] = protocol_load;
            Buffer.BlockCopy(Words, 0, Load, 1, Words.Length * 4);
            SendFrame(Load);
            SetRelays(StimParam[0].OutputRelay, StimParam[0].PolarityRelay, (uint)Stim1.Value, 0);
            SetRelays(StimParam[1].OutputRelay, StimParam[1].PolarityRelay, (uint)Stim2.Value, 1);
            SBscope.Stim1OutputSettingReq = 0;
            SBscope.Stim2OutputSettingReq = 0;
            USBportAStatus = USBportA.Purge(FTDI.FT_PURGE.FT_PURGE_RX);
            WriteCommand(data_acquisition_start);

            Frame = 0;
            Frames = (long)TrialPeriod * 50 * TrialNumbers;
            CompletedTrials = 0;
            TimeElapsed = 0;
            EndAll = 0;
            SBscope.RunningStatus = 1;
            StartButton.Text = "Stop";
            Thread Worker = new Thread(new ThreadStart(this.Run));
            Worker.IsBackground = true;
            Worker.Start();
        }

        /// <summary>
        /// The worker: reads port A until the last trial ends, Stop is pressed or EndAll is 1.
        /// </summary>
        private void Run()
        {
            long FramesPerTrial = (long)TrialPeriod * 50;
            byte[] Buffer = new byte[4000];
            uint Read = 0;
            short[] Channel = new short[2];
            while (Frame < Frames && EndAll == 0)
            {
                USBportAStatus = USBportA.Read(Buffer, (uint)Buffer.Length, ref Read);
                if (USBportAStatus != FTDI.FT_STATUS.FT_OK) break;
                for (int i = 0; i + 3 < Read && Frame < Frames; i += 4, Frame++)
                {
                    Channel[0] = BitConverter.ToInt16(Buffer, i);
                    Channel[1] = BitConverter.ToInt16(Buffer, i + 2);
                    int Trial = (int)(Frame / FramesPerTrial);
                    int t = (int)(Frame % FramesPerTrial);
                    if (t == 0) TrialStart(Trial);
                    double Signal0 = 0;
                    for (int n = 0; n < ScopeNumbers; n++)
                    {
                        SBscope S = Scope[n];
                        double x = Channel[S.Setting.ChannelNumber];
                        if (S.HPF != null) x = S.HPF.OnLineFilter(x);
                        if (S.LPF != null) x = S.LPF.OnLineFilter(x);
                        if (S.NF != null) x = S.NF.NotchFilter(S.Setting.NotchFilterEnable, x);
                        x = x * S.Setting.Invert;
                        if (n == 0) Signal0 = x;
                        if (t % S.Setting.ScopeDownSample == 0)
                        {
                            S.Setting.CurrentTime = t / S.Setting.ScopeDownSample;
                            S.DrawSignal((int)x, S.Setting.ChannelNumber);
                            S.SaveSignal((int)x, S.Setting.CurrentTime);
                        }
                    }
                    // The trace is pushed to the screen when the recording time ends; it stays
                    // there while the next trial's sweep erases ahead of its pen.
                    if (t == RecordingTime * 50 - 1) for (int n = 0; n < ScopeNumbers; n++) Scope[n].Refresh();
                    if (TraceOrCometOrCardio != 0) SpikeWindows(Signal0, t);
                    if (t % 5 == 0)
                    {
                        if (Sound != null && Audio.AudioMode == 1) Sound.Add((int)Signal0);
                        else if (Sound != null && (Audio.AudioMode == 0 || !InSpike[Audio.AudioMode - 2])) Sound.Add(0);
                        TimeElapsed++;
                        if (t % 5000 == 0) ShowElapsedTime(Trial);
                    }
                    if (t == FramesPerTrial - 1) TrialEnd();
                }
                Requests();
            }
            Requests();
            EndRun();
        }

        private void TrialStart(int Trial)
        {
            if (Trial == 0) for (int n = 0; n < ScopeNumbers; n++) Scope[n].DrawScope();
            InSpike[0] = InSpike[1] = false;
            if (TrialSpikes != null) Array.Clear(TrialSpikes, 0, TrialSpikes.Length);
            ShowElapsedTime(Trial);
        }

        private void TrialEnd()
        {
            CompletedTrials++;
            if (PSTHWriter != null)
            {
                PSTHWriter.Write(TrialSpikes);
                PSTHRefresh(ActiveProtocol);
            }
        }

        /// <summary>
        /// Window w counts a spike when the signal rises above the lower of its two levels and its
        /// peak stays below the upper one before it falls back.
        /// </summary>
        private void SpikeWindows(double x, int t)
        {
            for (int w = 0; w < 2; w++)
            {
                int Low = Math.Min(Window[w].Level1, Window[w].Level2);
                int High = Math.Max(Window[w].Level1, Window[w].Level2);
                if (!InSpike[w])
                {
                    if (x <= Low) continue;
                    InSpike[w] = true;
                    Peak[w] = x;
                    SpikeStart[w] = t;
                    SpikeLength[w] = 0;
                }
                if (x > Low)
                {
                    Peak[w] = Math.Max(Peak[w], x);
                    if (SpikeLength[w] < SpikeSamples[w].Length) SpikeSamples[w][SpikeLength[w]++] = (int)x;
                    continue;
                }
                InSpike[w] = false;
                // The audio of this window gets the spike's samples at 10 kHz, or silence as long.
                if (Sound != null && Audio.AudioMode == 2 + w)
                    for (int i = 0; i < SpikeLength[w]; i += 5) Sound.Add(Peak[w] < High ? SpikeSamples[w][i] : 0);
                if (Peak[w] >= High) continue;
                int Ms = SpikeStart[w] / 50;
                if (Ms < RecordingTime)
                {
                    Protocol[ActiveProtocol].PSTH[w][Ms]++;
                    TrialSpikes[Ms] |= (byte)(1 << w);
                }
                SBscope S = Scope[1 + w];
                S.DrawDigitalScope(Scope[0].LevelColor[2 * w], Scope[0].LevelColor[2 * w + 1], w);
                for (int i = 0; i < SpikeLength[w]; i++) S.DrawDigitalSignal(SpikeSamples[w][i], i, 0, Scope[0].Setting.SignalColor);
                S.Refresh();
            }
        }

        /// <summary>
        /// Stimulation requests from the setting bar and the current boxes, and event keys.
        /// </summary>
        private void Requests()
        {
            if (SBscope.Stim1OutputSettingReq == 1)
            {
                SBscope.Stim1OutputSettingReq = 0;
                SetRelays(StimParam[0].OutputRelay, StimParam[0].PolarityRelay, (uint)Stim1.Value, 0);
            }
            if (SBscope.Stim2OutputSettingReq == 1)
            {
                SBscope.Stim2OutputSettingReq = 0;
                SetRelays(StimParam[1].OutputRelay, StimParam[1].PolarityRelay, (uint)Stim2.Value, 1);
            }
            for (int k = 0; k < 5; k++)
            {
                if (EventStatus[k] != 1) continue;
                EventWriter.WriteLine("F" + (k + 1) + "\t" + EventValue[k] + "\t" + EventComment[k]);
                EventStatus[k] = 0;
            }
        }

        private void ShowElapsedTime(int Trial)
        {
            Bitmap b = new Bitmap(ElapsedTime.Width, ElapsedTime.Height);
            Graphics g = Graphics.FromImage(b);
            g.FillRectangle(Brushes.LightGreen, 0, 0, (int)(b.Width * Frame / Frames), b.Height);
            g.DrawString("Trial " + (Trial + 1) + " / " + TrialNumbers, Form1.Font, Brushes.Black, 2, 1);
            ElapsedTime.Image = b;
        }

        private void EndRun()
        {
            WriteCommand(data_acquisition_reset);
            for (int n = 0; n < ScopeNumbers; n++)
            {
                if (Scope[n].Setting.FileStatus == 1)
                {
                    Scope[n].Setting.FileStatus = 2;
                    Scope[n].SaveSignal(0, 0);
                }
                Scope[n].Setting.SaveMode = 0;
            }
            EventWriter.Close();
            if (PSTHWriter != null)
            {
                // A stopped run keeps the trials it completed.
                PSTHWriter.Seek(16, SeekOrigin.Begin);
                PSTHWriter.Write((uint)CompletedTrials);
                PSTHWriter.Close();
                PSTHRefresh(ActiveProtocol);
            }
            if (Sound != null) Sound.Dispose();
            SBscope.RunningStatus = 0;
            StartButton.Text = "Start";
        }

        /// <summary>
        /// Shows protocol PSTHprotocolNumber (p when it is -1): window 0 in PSTH1, window 1 in
        /// PSTH2, bins of BinSize ms from TimeFrom ms, PSTH_Hscale pixels a bin and PSTH_Vscale
        /// pixels a count.
        /// </summary>
        public void PSTHRefresh(int p)
        {
            if (PSTHprotocolNumber != -1) p = PSTHprotocolNumber;
            PictureBox[] Box = { PSTH1, PSTH2 };
            for (int w = 0; w < 2; w++)
            {
                if (Box[w] == null) continue;
                int[] Counts = Protocol[p].PSTH != null && Protocol[p].PSTH.Length > w ? Protocol[p].PSTH[w] : new int[0];
                Bitmap b = new Bitmap(Box[w].Width, Box[w].Height);
                Graphics g = Graphics.FromImage(b);
                g.Clear(Color.Black);
                for (int Bin = 0; Bin < PSTH[w].Length; Bin++)
                {
                    PSTH[w][Bin] = 0;
                    for (int Ms = TimeFrom + Bin * BinSize; Ms < TimeFrom + (Bin + 1) * BinSize && Ms < Counts.Length; Ms++)
                        PSTH[w][Bin] += Counts[Ms];
                    int Height = (int)(PSTH[w][Bin] * PSTH_Vscale);
                    if (Height > 0) g.FillRectangle(Brushes.Yellow, Bin * PSTH_Hscale, b.Height - Height, PSTH_Hscale, Height);
                }
                Box[w].Image = b;
            }
        }
    }
}
