/*
 * Runs one oscilloscope panel on a Windows Form. Incoming samples are mapped to pixel columns and
 * rows and drawn by hand into a 32-bit byte buffer, which is copied into a bitmap on the scope
 * PictureBox every few columns. A second PictureBox holds a settings bar built from texts passed
 * to LoadSettingBar. Left and right clicks cycle each item's state, and InitSetting turns the
 * chosen value into scale, gain, filter, mode or stimulus relay settings. DrawLine and its colored
 * variants clamp their endpoints and then write pixels into PixelBuffer, and Image copies that
 * buffer out. SaveSignal writes samples to a binary file through a small status state machine, and
 * static fields such as RunningStatus are shared by all instances.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;


namespace NorneTro
{
    /// <summary>
    /// Draws traces into PixelBuffer and copies it to PB1, and draws a clickable settings bar on
    /// PB2.
    /// </summary>
    public class TraceSBscope 
    {
        /// <summary>
        /// Color of one pixel as read back by GetPixel; the fourth byte of the buffer is left out.
        /// </summary>
        public struct Pixel
        {
            public byte Red;
            public byte Green;
            public byte Blue;
        }

        /// <summary>
        /// Line holds sample indices that bound the segments DoAnalysis searches, and Backup holds
        /// samples indexed by BackupPointer. Max, Min and their times hold the results for each
        /// segment.
        /// </summary>
        public struct Analysis_Setting
        {
            public int[] Line;      // Analysis Setting
            public int ActiveLine;
            public int[] Backup;    // Backup Sample Values
            public int BackupPointer;
            public int[] Max;       // Analysis Result
            public int[] MaxTime;
            public int[] Min;
            public int[] MinTime;
            public int[] Slope;
        }

        public Analysis_Setting Analysis = new Analysis_Setting();
        /// <summary>
        /// Static, so one value is shared by every scope instance.
        /// </summary>
        public static int ScopeNumbers = 0;
        public int StartFilter = 0;
        /// <summary>
        /// Set to 1 whenever InitSetting rebuilds LPF or HPF, and never cleared in this class.
        /// </summary>
        public int SendCommand = 0;
        /// <summary>
        /// MouseMove sets 10 and MouseLeave sets 30; this class does not read it.
        /// </summary>
        public int WindowsEvent = 0;
        public int MouseX, MouseY, MouseButton = 0;
        /// <summary>
        /// Column used by the previous DrawSignal call; a different value means the pen has moved
        /// to a new column.
        /// </summary>
        public int LastXA = 0;
        public int ParamNumber = 0;
        /// <summary>
        /// Number of setting bar items expected. LoadSettingBar finishes the bar when ParamNumber
        /// reaches this count.
        /// </summary>
        public int ParamNumbers1 = 0;

        /// <summary>
        /// Disposes both picture boxes only when SN is below 4; larger values leave them in place.
        /// </summary>
        public void Remove(int SN)
        { 
            if (SN < 4)
            {
                PB1.Dispose();
                PB2.Dispose();
            }
        }

        /// <summary>
        /// Setting is a field of this struct type, so its members are changed in place; copying
        /// Setting into a local and editing that would change only the copy.
        /// </summary>
        public struct Scope_Setting
        {
            /// <summary>
            /// A value of 1 draws a single sweep and stops at the right edge. A value of 2 wraps
            /// the column around with modulo Width.
            /// </summary>
            public double ShowMode;
            public int SaveChannel;
            public int ShowStep;
            public Color SignalColor;
            public int VerticalOffset;
            public double VerticalScale;
            /// <summary>
            /// HorizentalScale times HorizentalScale0 is the number of time steps that fall into
            /// one pixel column.
            /// </summary>
            public double HorizentalScale, HorizentalScale0;
            /// <summary>
            /// LastSignal is the pixel height of the previous point, so each new point is joined to
            /// it.
            /// </summary>
            public int LastSignal, LastXA;
            /// <summary>
            /// ShowPointer counts new columns since the last copy to the screen; reaching ShowStep
            /// triggers a copy.
            /// </summary>
            public int ShowPointer;
            public double Gain;
            public int Invert;
            public double HPFcutoff;
            public double LPFcutoff;
            public int ScopeGrid;
            public int SavingSampleRate;
            public int RecordingTime;
            public string RecordingFileName;
            public int DataAqSampleRate;
            public FileStream RecordingFileStream;
            public BinaryWriter RecordingBinaryWriter;
            public int SaveMode, FileStatus, ChannelNumber;
            public int DownSamplingRate;
            public long CurrentTime;
            public int NotchFilterEnable;
            public uint OutputRelay1;//variable for stim electrode 1 relay output pins
            public uint OutputRelay2;//variable for stim electrode 2 relay output pins
            public uint PolarityRelay1;//variable for stim electrode 1 polarity relay output pins
            public uint PolarityRelay2;//variable for stim electrode 2 polarity relay output pins
        }

        /// <summary>
        /// Text holds "Name:label,label,…" after parsing, and value holds one number per label.
        /// StateNumber is the index of the current label, and Event is 1 while the item is hovered
        /// and editable.
        /// </summary>
        public struct SettingBarParam
        {
            public int XPosition;
            public int Length;
            public String Text;
            public double[] value;
            public int StateNumber;
            public int Event;
            public int ParameterNumbers;
        }
        public Scope_Setting Setting = new Scope_Setting();

        /// <summary>
        /// Starts with one entry and is resized to ParamNumbers by the constructors.
        /// </summary>
        public SettingBarParam[] SettingBarParameters = new SettingBarParam[1];
        private Pixel[][] Pixels;
        public int Width, Height;
        /// <summary>
        /// Holds B, G, R and a fourth byte per pixel, Width*Height*4 bytes in all. Scope drawing
        /// writes here, and only Image makes it visible.
        /// </summary>
        public Byte[] PixelBuffer;
        public int bytes;
        private PictureBox PB1, PB2;
        /// <summary>
        /// Rebuilt by InitSetting each time the matching setting changes.
        /// </summary>
        public Filter LPF, HPF, NF;
        private TextBox TextBox1;

        /// <summary>
        /// Places an L by W scope box at (X, Y) and a 20-pixel setting bar one pixel below it, then
        /// sizes the buffers and hooks the mouse events. The setting bar is complete after
        /// ParamNumbers calls to LoadSettingBar.
        /// </summary>
        public TraceSBscope(Form frm1, int ScopeNumber, int ParamNumbers, int L, int W, int X, int Y)
        {
            // Create the scope display panel
            PictureBox P1 = new PictureBox();
            P1.BackColor = Color.Black;
            P1.Location = new System.Drawing.Point(X, Y);
            P1.Size = new System.Drawing.Size(L, W);
            P1.TabStop = false;
            frm1.Controls.Add(P1);
            // Create the scope Setting bar
            PictureBox P2 = new PictureBox();
            P2.BackColor = Color.Black;
            P2.Location = new System.Drawing.Point(X, Y + W + 1);
            P2.Size = new System.Drawing.Size(L, 20);
            P2.TabStop = false;
            frm1.Controls.Add(P2);

            // ScopeGrid is the pixel spacing of grid lines, used both for drawing and for vertical
            // scaling.
            Setting.ScopeGrid = 25;//25ms=1 Grid
            Setting.SavingSampleRate = 10;//10kHz
            Setting.DataAqSampleRate = 50000;
            // With the values above, HorizentalScale0 is 10*1000/25 = 400.
            Setting.HorizentalScale0 = (double)Setting.SavingSampleRate * 1000 / Setting.ScopeGrid;

            PB1 = P1;
            PB2 = P2;

            Width = PB1.Width;
            Height = PB1.Height;
            // Puts the zero line on a grid line near mid-screen. With Height 300 it is 25*ceil(6.0)
            // = 150. With Height 310 it is 25*ceil(6.2) = 175.
            Setting.VerticalOffset = Setting.ScopeGrid * (int)Math.Ceiling((Double)Height / Setting.ScopeGrid / 2);  

            // Four bytes per pixel, B, G, R, A, row after row. A row is Width*4 bytes long.
            bytes = Width * Height * 4;
            PixelBuffer = new Byte[bytes];

            // Entering PB1 gives it focus and leaving it passes focus to PB2, so wheel and key
            // input follow the mouse.
            PB1.MouseEnter += new EventHandler(MouseEnter);
            PB1.MouseWheel += new MouseEventHandler(MouseWheel);
            PB1.MouseLeave += new EventHandler(PB1MouseLeave);
            PB1.MouseDown += new MouseEventHandler(PB1MouseDown);
            PB2.MouseMove += new MouseEventHandler(MouseMove);
            PB2.MouseDown += new MouseEventHandler(MouseDown);
            PB2.MouseLeave += new EventHandler(MouseLeave);

            ParamNumbers1 = ParamNumbers;
            // New entries start zeroed, so every item begins at StateNumber 0 with XPosition and
            // Length unset until LoadSettingBar fills them.
            Array.Resize(ref SettingBarParameters, ParamNumbers1);

            Array.Resize(ref Analysis.Line, 16);
            Setting.FileStatus = 0;
            Setting.SaveMode = 0;
            Array.Resize(ref Pixels, 4);
            for (int i = 0; i < 4; i++) Array.Resize(ref Pixels[i], 1000);
            Array.Resize(ref Analysis.Backup, 1000000);
            Analysis.BackupPointer = 0;
            Array.Resize(ref Analysis.Max, 5);
            Array.Resize(ref Analysis.Min, 5);
            Array.Resize(ref Analysis.MaxTime, 5);
            Array.Resize(ref Analysis.MinTime, 5);
            Array.Resize(ref Analysis.Slope, 5);

            // Gives 50000 / (10*1000) = 5 acquired samples per saved sample.
            Setting.DownSamplingRate = Setting.DataAqSampleRate / (Setting.SavingSampleRate * 1000);
            Setting.HorizentalScale0 = (double)Setting.SavingSampleRate * 1000 / Setting.ScopeGrid;
        }

        /// <summary>
        /// Searches three segments of Backup, [Line[0],Line[1]), [Line[1],Line[2]) and
        /// [Line[2],Line[3]), for their maxima and minima and the indices where they occur. It then
        /// writes to TextBox1, as PS, how far the middle segment's minimum lies below the straight
        /// line through the first and third maxima.
        /// </summary>
        private void DoAnalysis()
        {
            double k1, m1, t1;

            for (int i = 0; i < 3; i++)
            {
                // Sentinel below any expected sample. An empty segment keeps it, and its MaxTime
                // keeps the old value.
                Analysis.Max[i] = -1048575;
                // Line values must rise from segment to segment and stay within the million
                // entries of Backup.
                for (int j = Analysis.Line[i]; j < Analysis.Line[i + 1]; j++)
                {
                    if (Analysis.Backup[j] > Analysis.Max[i])
                    {
                        Analysis.Max[i] = Analysis.Backup[j];
                        Analysis.MaxTime[i] = j;
                    }
                }
            }

            for (int i = 0; i < 3; i++)
            {
                Analysis.Min[i] = 1048575;
                for (int j = Analysis.Line[i]; j < Analysis.Line[i + 1]; j++)
                {
                    if (Analysis.Backup[j] < Analysis.Min[i])
                    {
                        Analysis.Min[i] = Analysis.Backup[j];
                        Analysis.MinTime[i] = j;
                    }
                }
            }

            // Both operands are int, so the slope is truncated before it becomes a double; a rise
            // of 7 over 2 samples gives 3. Equal times give a slope of 0 instead of dividing by
            // zero.
            if (Analysis.MaxTime[2] - Analysis.MaxTime[0] != 0) k1 = (Analysis.Max[2] - Analysis.Max[0]) / (Analysis.MaxTime[2] - Analysis.MaxTime[0]);
            else k1 = 0;
            // m1 is the height of the line at the time of the middle minimum, and t1 is how far
            // the line lies above that minimum.
            m1 = k1 * (Analysis.MinTime[1] - Analysis.MaxTime[0]) + Analysis.Max[0];
            t1 = m1 - Analysis.Min[1];
            TextBox1.Text = "";
            TextBox1.Text = TextBox1.Text + " PS:" + Convert.ToString(t1);
            TextBox1.Refresh();



        }

        /// <summary>
        /// Builds only a setting bar on the given PictureBox. PB1 stays null here, so DrawScope
        /// does nothing and the bar bitmap takes this box's size.
        /// </summary>
        public TraceSBscope(PictureBox PictureBox2, int ParamNumbers)
        {   
            Setting.DataAqSampleRate = 50000;
            Setting.HorizentalScale0 = (double)Setting.SavingSampleRate * 1000 / Setting.ScopeGrid;
            PB2 = PictureBox2;

            Width = PB2.Width;
            Height = PB2.Height;
            Setting.VerticalOffset = Setting.ScopeGrid * (int)Math.Ceiling((Double)Height / Setting.ScopeGrid / 2);

            bytes = Width * Height * 4;
            PixelBuffer = new Byte[bytes];

            PB2.MouseMove += new MouseEventHandler(MouseMove);
            PB2.MouseDown += new MouseEventHandler(MouseDown);
            PB2.MouseLeave += new EventHandler(MouseLeave);

            ParamNumbers1 = ParamNumbers;
            Array.Resize(ref SettingBarParameters, ParamNumbers1);
            Setting.FileStatus = 0;
            Setting.SaveMode = 0;
        }

        /// <summary>
        /// Focus lets PB1 receive wheel events while the pointer is over it.
        /// </summary>
        private void MouseEnter(object sender, EventArgs e)
        {
            PB1.Focus();
        }

        private void PB1MouseDown(object sender, MouseEventArgs e)
        {

        }
        
        private void MouseWheel(object sender, MouseEventArgs e)
        {      

        }

        /// <summary>
        /// Reallocates the buffer for PB1's current size, which drops the drawn trace, and then
        /// redraws the empty grid.
        /// </summary>
        public void Resize(object sender, MouseEventArgs e)
        {
            Width = PB1.Width;
            Height = PB1.Height;
            bytes = Width * Height * 4;
            PixelBuffer = new Byte[bytes];
            DrawScope();
        }

        /// <summary>
        /// Draws one sample as a segment from the previous point. The column is X = CurrentTime /
        /// (HorizentalScale * HorizentalScale0); with 400 and scale 1, time 8000 gives column 20
        /// and so does 8001, so many samples share a column and form a vertical stroke. The row is
        /// VerticalOffset minus the scaled sample, so positive samples go up.
        /// </summary>
        public void DrawSignal(int SignalIn, int ChannelNumber)
        {
            int Signal = 0;
            int X = (int)(Setting.CurrentTime / (Setting.HorizentalScale * Setting.HorizentalScale0));
            int X1 = (int)((Setting.CurrentTime + 1) / (Setting.HorizentalScale * Setting.HorizentalScale0));

            // Mode 1 draws only while X is on screen; mode 2 always draws and wraps below.
            if (Setting.ShowMode == 2 || (Setting.ShowMode == 1 && X < Width))
            {
                if (X < Width)
                {
                    Analysis.Backup[Analysis.BackupPointer] = Signal;

                }

                if (Setting.ShowMode == 2)
                {
                    // With Width 400, column 405 becomes 5. At the wrap X1 may be 0 while X is
                    // 399, which fails X1 >= X, so that segment is skipped.
                    X %= Width;
                    X1 %= Width;
                }

                if (X < Width && X1 >= X)
                {
                    // A sample of Setting.VerticalScale times the channel's VerticalScale0,
                    // divided by Gain, spans one grid of ScopeGrid pixels. With Gain 1,
                    // VerticalScale 1 and VerticalScale0 100, a sample of 200 gives 200*25/100 =
                    // 50 pixels.
                    Signal = (int)(SignalIn * (Setting.Gain * Setting.ScopeGrid / (Setting.VerticalScale * DataAcquisition.VerticalScale0[ChannelNumber])));
                    DrawLine(new Pen(Setting.SignalColor), X, Setting.VerticalOffset - Setting.LastSignal, X1, Setting.VerticalOffset - Signal);
                    Setting.LastSignal = Signal;
                }

                if (LastXA != X)
                {
                    Setting.ShowPointer++;
                    // Image copies the whole buffer, so the screen is updated only every ShowStep
                    // new columns.
                    if (Setting.ShowPointer >= Setting.ShowStep)
                    {
                        // The bitmap shown before is released once the new one is on screen.
                        System.Drawing.Image Shown = PB1.Image;
                        PB1.Image = Image();
                        PB1.Refresh();
                        if (Shown != null) Shown.Dispose();
                        Setting.ShowPointer = 0;
                    }

                    // Blanks the column two ahead of the pen, so a wrapping trace erases old data
                    // just before overwriting it. When X+2 is a multiple of ScopeGrid (X % 25 ==
                    // 23), the gray grid line is put back in that column.
                    DrawLine(new Pen(Color.Black), X + 2, 0, X + 2, Height);
                    if ((X % Setting.ScopeGrid) == Setting.ScopeGrid - 2) DrawLine(new Pen(Color.FromArgb(60, 60, 60)), X + 2, 0, X + 2, Height);
                    // Near the right edge DrawLine clamps X+2 to the last column, so columns 0 to
                    // 2 are blanked when the pen returns to column 0.
                    if (X == 0)
                    {
                        DrawLine(new Pen(Color.Black), 0, 0, 0, Height);
                        DrawLine(new Pen(Color.Black), 1, 0, 1, Height);
                        DrawLine(new Pen(Color.Black), 2, 0, 2, Height);
                    }

                    // Restores the horizontal grid dots under the pen. With Height 300 that is 13
                    // rows at 0, 25, …, 300, and the last is clamped to 299.
                    for (int i = 0; i < 1 + Height / Setting.ScopeGrid; i++)
                    {
                        DrawLine(new Pen(Color.FromArgb(60, 60, 60)), X, i * Setting.ScopeGrid, X + 1, i * Setting.ScopeGrid);
                    }
                }
                LastXA = X;
            }
        }

        /// <summary>
        /// Parses "Name:label,value,label,value" into an item. For example, "Gain:x1,1,x2,2"
        /// becomes Text "Gain:x1,x2" with values [1, 2]. The text must contain ':'. Items are
        /// placed left to right in call order, and ParamNumber advances once per call.
        /// </summary>
        public void LoadSettingBar(string Text)
        {
            SettingBarParameters[ParamNumber].Text = Text;
            String[] str = SettingBarParameters[ParamNumber].Text.Split(':');
            string A = str[1];
            String[] B = A.Split(',');
            int ParameterNumbers = B.Length;
            SettingBarParameters[ParamNumber].Text = str[0] + ":";
            // An odd number of fields leaves the last label without a value, since the array
            // length is the count divided by 2, rounded down.
            Array.Resize(ref SettingBarParameters[ParamNumber].value, ParameterNumbers / 2);
            for (int j = 0; j < ParameterNumbers; j++)
            {
                if (j % 2 == 0)
                {
                    if (j != 0) SettingBarParameters[ParamNumber].Text += ",";
                    SettingBarParameters[ParamNumber].Text += B[j];
                }
                else SettingBarParameters[ParamNumber].value[j / 2] = Convert.ToDouble(B[j]);
            }

            string A1 = SettingBarParameters[ParamNumber].Text;
            B = A1.Split(',');
            ParameterNumbers = B.Length;

            // Width estimate of 4 pixels per character. For "Gain:x1,x2" it is (2 + 4) * 4 = 24.
            int Max = 0;
            for (int j = 0; j < ParameterNumbers; j++)
            {
                if (B[j].Length > Max) Max = B[j].Length;
            }
            SettingBarParameters[ParamNumber].Length = (Max + str[0].Length) * 4;

            // Each item starts 10 pixels after the previous one ends. If the first item sits at 5
            // with Length 24, the next starts at 39.
            if (ParamNumber > 0) SettingBarParameters[ParamNumber].XPosition = SettingBarParameters[ParamNumber - 1].XPosition + SettingBarParameters[ParamNumber - 1].Length + 10;
            else SettingBarParameters[ParamNumber].XPosition = 5;
            SettingBarParameters[ParamNumber].ParameterNumbers = ParameterNumbers;
            // A reload keeps the chosen state unless it no longer exists.
            if (SettingBarParameters[ParamNumber].StateNumber >= SettingBarParameters[ParamNumber].ParameterNumbers) SettingBarParameters[ParamNumber].StateNumber = 0;

            // Applies the current choice at once, so loading an item also sets the scope value it
            // controls.
            InitSetting(str[0], ParamNumber);

            ParamNumber++;

            // Only the final expected item draws the bar and the grid.
            if (ParamNumber == ParamNumbers1)
            {
                ShowSettingBar();
                DrawScope();
            }
        }
        /// <summary>
        /// Static request flags, set to 1 when a stimulus relay or polarity setting changes and
        /// never cleared in this class.
        /// </summary>
        public static int Stim1OutputSettingReq = 0;
        public static int Stim2OutputSettingReq = 0;

        /// <summary>
        /// Stores the button and position; ShowSettingBar then does the hit test and changes the
        /// state.
        /// </summary>
        public void MouseDown(Object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left) MouseButton = 1;
            if (e.Button == MouseButtons.Right) MouseButton = 2;
            MouseX = e.X;
            MouseY = e.Y;
            ShowSettingBar();

        }

        /// <summary>
        /// Only records the position, so the highlight does not update until ShowSettingBar runs
        /// again.
        /// </summary>
        public void MouseMove(Object sender, MouseEventArgs e)
        {
            WindowsEvent = 10;
            MouseX = e.X;
            MouseY = e.Y;
        }

        public void PB1MouseLeave(Object sender, System.EventArgs e)
        {
            if (PB2 != null) PB2.Focus();
        }

        /// <summary>
        /// MouseX 0 is left of every item, because the first item starts at 5 and the hit test is
        /// strict, so the redraw highlights nothing.
        /// </summary>
        public void MouseLeave(Object sender, EventArgs e)
        {
            WindowsEvent = 30;
            MouseX = 0;
            MouseY = 0;
            ShowSettingBar();
        }

        /// <summary>
        /// Static flags shared by all scopes. While RunningStatus is nonzero, the stimulus items
        /// are locked and a horizontal scale change does not redraw the grid.
        /// </summary>
        public static int Run = 0;
        public static int RunningStatus = 0;
        public static int RuningMode = 0;

        /// <summary>
        /// Matches the item name exactly, case included, and uses the value at the item's
        /// StateNumber. Names that match no branch change nothing.
        /// </summary>
        public void InitSetting(string Str, int ParamNumber)
        {
            int i = ParamNumber;
            if (Str == "Vertical Scale")
                Setting.VerticalScale = SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
            else if (Str == "Horizental Scale")
            {
                Setting.HorizentalScale = SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
                // The middle cases compare doubles for exact equality. A value such as 0.15 or
                // 0.03 matches no branch and keeps the previous ShowStep.
                if (Setting.HorizentalScale >= 0.2) Setting.ShowStep = 10;
                else if (Setting.HorizentalScale == 0.1) Setting.ShowStep = 20;
                else if (Setting.HorizentalScale == 0.05) Setting.ShowStep = 50;
                else if (Setting.HorizentalScale <= 0.02) Setting.ShowStep = Width - 5;
                if (RunningStatus == 0) DrawScope();
            }
            else if (Str == "Gain") Setting.Gain = SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
            else if (Str == "LPF")
            {
                // The cutoff is divided by the acquisition rate; 5000 with a rate of 50000 gives
                // 0.1.
                Setting.LPFcutoff = SettingBarParameters[i].value[SettingBarParameters[i].StateNumber] / Setting.DataAqSampleRate;
                LPF = new Filter(Setting.LPFcutoff, 2, "Lowpass", 0);
                SendCommand = 1;
            }
            else if (Str == "HPF")
            {
                Setting.HPFcutoff = SettingBarParameters[i].value[SettingBarParameters[i].StateNumber] / Setting.DataAqSampleRate;
                HPF = new Filter(Setting.HPFcutoff, 2, "Highpass", 0);
                SendCommand = 1;
            }
            else if (Str == "Invert")
            {
                Setting.Invert = (int)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
            }
            else if (Str == "Notch")
            {
                Setting.NotchFilterEnable = (int)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
                // The notch filter is rebuilt with 0d whatever the enable value is.
                NF = new Filter(0d);
            }
            else if (Str == "Mode")
                Setting.ShowMode = SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
            else if (Str == "Channel")
                Setting.ChannelNumber = (int)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
            else if (Str == "Line")
                Analysis.ActiveLine = (int)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
            else if (Str == "Stim1")//Output Electrode 1
            {
                Setting.OutputRelay1 = (uint)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
                Stim1OutputSettingReq = 1;
            }
            else if (Str == "Stim2")//Output Electrode 2
            {
                Setting.OutputRelay2 = (uint)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
                Stim2OutputSettingReq = 1;
            }
            else if (Str == "Stim1 Polarity")//Output Electrode 1 polarity
            {
                Setting.PolarityRelay1 = (uint)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];  
                Stim1OutputSettingReq = 1;
            }
            else if (Str == "Stim2 Polarity")//Output Electrode 2 polarity
            {
                Setting.PolarityRelay2 = (uint)SettingBarParameters[i].value[SettingBarParameters[i].StateNumber];
                Stim2OutputSettingReq = 1;
            }
        }

        /// <summary>
        /// Redraws every item as "name:label". It applies a pending click to the item under MouseX,
        /// stepping its state and passing the new value through InitSetting, then shows the result
        /// on PB2.
        /// </summary>
        public void ShowSettingBar()
        {
            int k = 0;
            int Length;
            // The bitmap takes the Width and Height set by the constructor.
            Bitmap bitmap = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(bitmap);
            Color color;

            for (int i = 0; i < SettingBarParameters.Length; i++)
            {

                String[] str = SettingBarParameters[i].Text.Split(':');
                String[] State = str[1].Split(',');
                Length = State.Length;
                color = Color.White;
                SettingBarParameters[i].Event = 0;
                // Strict bounds, so a point exactly on an item's edge hits nothing.
                if (MouseX > SettingBarParameters[i].XPosition && MouseX < SettingBarParameters[i].XPosition + SettingBarParameters[i].Length)
                {
                    // While RunningStatus is nonzero, the four relay and polarity items ignore
                    // clicks and are not highlighted; the current items stay editable.
                    if (RunningStatus == 0 || str[0] != "Stim1 Polarity" && str[0] != "Stim2 Polarity" && str[0] != "Stim1" && str[0] != "Stim2")
                    {
                        SettingBarParameters[i].Event = 1;
                        if (str[0] == "Stim1" || str[0] == "Stim2" || str[0] == "Stim1 Polarity" || str[0] == "Stim2 Polarity" || str[0] == "Stim1 Current(µA)" || str[0] == "Stim2 Current(µA)")
                            color = Color.Yellow;
                        else
                            color = Color.FromArgb(255, 0, 0);

                        // A left click moves to the next label and wraps to 0 after the last. A
                        // right click moves back and wraps to the last label.
                        if (MouseButton == 1)
                        {
                            SettingBarParameters[i].StateNumber += 1;
                            if (SettingBarParameters[i].StateNumber >= Length) SettingBarParameters[i].StateNumber = 0;
                            k = 1;
                            // Clearing the button means one click changes at most one item, and
                            // the redraw from MouseLeave cannot repeat it.
                            MouseButton = 0;
                            // Blocks the calling thread for 200 ms after each change.
                            Thread.Sleep(200);
                        }
                        if (MouseButton == 2)
                        {
                            SettingBarParameters[i].StateNumber -= 1;
                            if (SettingBarParameters[i].StateNumber < 0) SettingBarParameters[i].StateNumber = Length - 1;
                            k = 1;
                            MouseButton = 0;
                            Thread.Sleep(200);
                        }
                    }
                    if (k == 1)
                    {
                        InitSetting(str[0], i);
                        k = 0;
                    }

                }
                // Uses the item's stored XPosition, so LoadSettingBar must have run for every item
                // first.
                g.DrawString(str[0] + ":" + State[SettingBarParameters[i].StateNumber], new Font("Microsoft Sans Serif", 10), new SolidBrush(color), SettingBarParameters[i].XPosition, 1);
            }
            PB2.Image = bitmap;
            PB2.Refresh();
        }
        /// <summary>
        /// Clears the buffer to black, draws the grid, and shows it on PB1; it does nothing when
        /// PB1 is null.
        /// </summary>
        public void DrawScope()
        {
            int i, j1, j2;
            if (PB1 != null)
            {

                // With Width 400 and grid 25 that is 17 vertical lines at 0…400, and the last is
                // clamped to 399.
                j1 = 1 + Width / Setting.ScopeGrid;
                j2 = 1 + Height / Setting.ScopeGrid;
                Clear(Color.Black);

                for (i = 0; i < j1; i++)
                {
                    DrawLine(new Pen(Color.FromArgb(60, 60, 60)), i * Setting.ScopeGrid, 0, i * Setting.ScopeGrid, j2 * Setting.ScopeGrid);
                }
                for (i = 0; i < j2; i++)
                {
                    DrawLine(new Pen(Color.FromArgb(60, 60, 60)), 0, i * Setting.ScopeGrid, j1 * Setting.ScopeGrid, i * Setting.ScopeGrid);
                }
                PB1.Image = Image();
                PB1.Refresh();
            }
        }

        /// <summary>
        /// Returns a new bitmap on each call; the caller owns it.
        /// </summary>
        public Bitmap Image()
        {
            // Format32bppRgb ignores the fourth byte. Its stride is Width*4, so one block copy of
            // PixelBuffer fills the bitmap.
            Bitmap bitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, Width, Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            System.Runtime.InteropServices.Marshal.Copy(PixelBuffer, 0, bitmapData.Scan0, bytes);
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }

        /// <summary>
        /// No bounds check, so x and y must lie inside the buffer. DrawLine clamps its endpoints
        /// before calling this.
        /// </summary>
        public void SetPixel(Color color, int x, int y)
        {
            // This is row-major addressing. With Width 400, pixel (3,2) starts at 3*4 + 2*400*4 =
            // 3212.
            int offset = x * 4 + y * Width * 4;
            PixelBuffer[offset++] = color.B;     //B
            PixelBuffer[offset++] = color.G;     //G
            PixelBuffer[offset++] = color.R;     //R
            PixelBuffer[offset++] = 255;          //A
        }

        /// <summary>
        /// Reads back the three color bytes written by SetPixel or Clear.
        /// </summary>
        public Pixel GetPixel(int x, int y)
        {
            Pixel color;
            int offset = x * 4 + y * Width * 4;
            color.Blue = PixelBuffer[offset];     //B
            color.Green = PixelBuffer[offset + 1];     //G
            color.Red = PixelBuffer[offset + 2];     //R
            return color;
        }

        /// <summary>
        /// The result always has 1000 entries, so PB1.Height must not exceed 1000.
        /// </summary>
        private Pixel[] GetLine(int x)
        {
            int i = 0;
            Pixel[] pixels = new Pixel[1000];
            for (i = 0; i < PB1.Height; i++)
            {
                pixels[i] = GetPixel(x, i);
            }
            return pixels;
        }

        /// <summary>
        /// Writes a column read by GetLine back into the buffer, with full alpha.
        /// </summary>
        private void SetLine(int x, Pixel[] pixels)
        {
            int i = 0;
            for (i = 0; i < PB1.Height; i++)
            {
                SetPixel(Color.FromArgb(pixels[i].Red, pixels[i].Green, pixels[i].Blue), x, i);
            }
        }

        /// <summary>
        /// Rasterizes a line into PixelBuffer in pen.Color. Endpoints are clamped first, then
        /// vertical, horizontal and sloped lines are handled separately.
        /// </summary>
        public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
        {
            int i, j, k, Y1, Y2;
            double Slope;

            // Clamping moves off-screen points to the edge, so a trace beyond the top is drawn
            // along row 0 instead of being dropped.
            if (y1 >= Height) y1 = Height - 1;
            if (y2 >= Height) y2 = Height - 1;
            if (x1 >= Width) x1 = Width - 1;
            if (x2 >= Width) x2 = Width - 1;
            if (y1 < 0) y1 = 0;
            if (y2 < 0) y2 = 0;
            if (x1 < 0) x1 = 0;
            if (x2 < 0) x2 = 0;

            i = x2 - x1;
            j = y2 - y1;
            Y1 = y1;
            Y2 = y2;
            if (y2 < y1)
            {
                Y1 = y2;
                Y2 = y1;
            }
            if (y1 >= 0 && y2 >= 0)
            {
                // A vertical line fills from the smaller to the larger y. The horizontal loop runs
                // only when x1 <= x2.
                if (i == 0)
                    for (k = Y1; k <= Y2; k++) SetPixel(pen.Color, x1, k);

                if (j == 0)
                    for (k = x1; k <= x2; k++) SetPixel(pen.Color, k, y1);

                // Sloped lines step along the longer axis, one pixel per step. A steep line from
                // (0,0) to (1,3) steps y from 0 to 3 with x = round(y/3), giving x values 0, 0, 1,
                // 1.
                if (j != 0 && i != 0)
                {
                    Slope = (double)j / (double)i;
                    // For (0,0) to (4,2) the slope is 0.5, so y = round(0.5k). Math.Round rounds
                    // halves to even, giving y values 0, 0, 1, 2, 2.
                    if (i >= Math.Abs(j)) for (k = x1; k <= x2; k++) { Y2 = (int)Math.Round((Slope * (k - x1)) + y1); SetPixel(pen.Color, k, Y2); }
                    else for (k = Y1; k <= Y2; k++) SetPixel(pen.Color, (int)Math.Round(((k - y1) / (Slope)) + x1), k);
                }
            }
        }

        /// <summary>
        /// Uses the same clamping and stepping as DrawLine, but sets only the green byte to 255 and
        /// leaves the others. On black it gives pure green; on a red pixel it gives yellow.
        /// </summary>
        public void DrawGreenLine(int x1, int y1, int x2, int y2)
        {
            int i, j, k, Y1, Y2;
            double Slope;
            if (y1 >= Height) y1 = Height - 1;
            if (y2 >= Height) y2 = Height - 1;
            if (x1 >= Width) x1 = Width - 1;
            if (x2 >= Width) x2 = Width - 1;
            if (y1 < 0) y1 = 0;
            if (y2 < 0) y2 = 0;
            if (x1 < 0) x1 = 0;
            if (x2 < 0) x2 = 0;

            i = x2 - x1;
            j = y2 - y1;
            Y1 = y1;
            Y2 = y2;
            if (y2 < y1)
            {
                Y1 = y2;
                Y2 = y1;
            }
            if (y1 >= 0 && y2 >= 0)
            {
                if (i == 0)
                    for (k = Y1; k <= Y2; k++) SetGreenPixel(x1, k);

                if (j == 0)
                    for (k = x1; k <= x2; k++) SetGreenPixel(k, y1);

                if (j != 0 && i != 0)
                {
                    Slope = (double)j / (double)i;
                    if (i >= Math.Abs(j)) for (k = x1; k <= x2; k++) { Y2 = (int)Math.Round((Slope * (k - x1)) + y1); SetGreenPixel(k, Y2); }
                    else for (k = Y1; k <= Y2; k++) SetGreenPixel((int)Math.Round(((k - y1) / (Slope)) + x1), k);
                }
            }
        }

        /// <summary>
        /// Uses the same stepping as DrawGreenLine, but sets only the red byte, so it too mixes
        /// with what is already there.
        /// </summary>
        public void DrawRedLine(int x1, int y1, int x2, int y2)
        {
            int i, j, k, Y1, Y2;
            double Slope;
            if (y1 >= Height) y1 = Height - 1;
            if (y2 >= Height) y2 = Height - 1;
            if (x1 >= Width) x1 = Width - 1;
            if (x2 >= Width) x2 = Width - 1;
            if (y1 < 0) y1 = 0;
            if (y2 < 0) y2 = 0;
            if (x1 < 0) x1 = 0;
            if (x2 < 0) x2 = 0;

            i = x2 - x1;
            j = y2 - y1;
            Y1 = y1;
            Y2 = y2;
            if (y2 < y1)
            {
                Y1 = y2;
                Y2 = y1;
            }
            if (y1 >= 0 && y2 >= 0)
            {
                if (i == 0)
                    for (k = Y1; k <= Y2; k++) SetRedPixel(x1, k);

                if (j == 0)
                    for (k = x1; k <= x2; k++) SetRedPixel(k, y1);

                if (j != 0 && i != 0)
                {
                    Slope = (double)j / (double)i;
                    if (i >= Math.Abs(j)) for (k = x1; k <= x2; k++) { Y2 = (int)Math.Round((Slope * (k - x1)) + y1); SetRedPixel(k, Y2); }
                    else for (k = Y1; k <= Y2; k++) SetRedPixel((int)Math.Round(((k - y1) / (Slope)) + x1), k);
                }
            }
        }

        /// <summary>
        /// No bounds check; coordinates must be inside the buffer.
        /// </summary>
        public void SetGreenPixel(int x, int y)
        {
            int offset = x * 4 + y * Width * 4;
            PixelBuffer[offset + 1] = 255;     //G
        }

        public void SetRedPixel(int x, int y)
        {
            int offset = x * 4 + y * Width * 4;
            PixelBuffer[offset + 2] = 255;     //R
        }
        /// <summary>
        /// Fills every pixel with one color and a fourth byte of 255, which wipes the trace and the
        /// grid.
        /// </summary>
        public void Clear(Color color)
        {
            int i, j;
            int offset = 0;
            for (j = 0; j < Height; j++)
                for (i = 0; i < Width; i++)
                {
                    PixelBuffer[offset++] = color.B;     //B
                    PixelBuffer[offset++] = color.G;     //G
                    PixelBuffer[offset++] = color.R;     //R
                    PixelBuffer[offset++] = 255;          //A
                }
        }

        /// <summary>
        /// FileStatus steps from 0 (open the file on the first call while saving) to 1 (write) to 2
        /// (close) to 3 (done). This method never sets 2, and nothing is written while SaveMode is
        /// 0.
        /// </summary>
        public void SaveSignal(int Data, int CurrentTime)
        {
            if (Setting.SaveMode != 0)
            {
                if (Setting.FileStatus == 0)
                {
                    // FileMode.Create overwrites an existing file of the same name.
                    Setting.RecordingFileStream = new System.IO.FileStream(Setting.RecordingFileName + ".Trace", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    Setting.RecordingBinaryWriter = new System.IO.BinaryWriter(Setting.RecordingFileStream);
                    Setting.FileStatus = 1;
                }
                if (Setting.FileStatus == 1)
                {
                    // BinaryWriter writes each int as 4 little-endian bytes. With RecordingTime 5
                    // and SavingSampleRate 10, times 0 to 49 are saved and later ones are skipped.
                    if (CurrentTime < Setting.RecordingTime * Setting.SavingSampleRate) Setting.RecordingBinaryWriter.Write(Data);
                }
                if (Setting.FileStatus == 2)
                {
                    Setting.RecordingFileStream.Close();
                    Setting.FileStatus = 3;
                }
            }
        }
    }
}
