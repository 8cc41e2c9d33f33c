/*
 * Edits a stimulation protocol made of four pulse patterns, output mixer settings and recording
 * parameters, and saves or loads it as a little-endian binary record that starts with the
 * characters "SBC " and the ints 5 and 3. The Stim array is the model. Each timing control's
 * handler calls Onchange to copy the six timing controls into Stim[ActiveChannel] and then redraws
 * a preview, while DoUpdate pushes the stored pattern back into those controls.
 * ActiveChannelChanged is the guard shared between them: it is set before each programmatic
 * assignment so that the next Onchange skips its copy. Saving calls SimpleSave after a dialog, and
 * opening checks the header before SBC_Ver1file_open rereads the file from its start and restores
 * the controls.
 */
namespace NorneTro
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// All protocol state lives in these fields and controls. Several fields are static, so every
    /// instance of the form shares them.
    /// </summary>
    public class TraceProtocol : System.Windows.Forms.Form
    {
        /// <summary>
        /// Timing of one pattern. Each save path writes the six numbers per pattern in the order
        /// T1, T2, T3, T4, N1, N2, and writes key later as a separate 0 or 1 word.
        /// </summary>
        public struct StimPattern
        {
            /// <summary>
            /// Offset of the first pulse: the preview draws a flat line from 0 to T1 before the
            /// first rising edge.
            /// </summary>
            public uint T1;
            /// <summary>
            /// Width of the raised part of each drawn pulse.
            /// </summary>
            public uint T2;
            /// <summary>
            /// Distance between the rising edges of successive pulses; the preview advances by T3
            /// per pulse.
            /// </summary>
            public uint T3;
            /// <summary>
            /// While key is set, N2T4lock overwrites this with the trial period control times 1000.
            /// </summary>
            public uint T4;
            /// <summary>
            /// Number of pulses drawn in the preview.
            /// </summary>
            public uint N1;
            /// <summary>
            /// While key is set, N2T4lock copies the trial numbers control into this.
            /// </summary>
            public uint N2;
            /// <summary>
            /// Sync flag shown by t4N2_lock; when true, T4 and N2 follow the trial controls and
            /// their own fields are disabled.
            /// </summary>
            public bool key;
        };
        public TraceProtocol()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Holds the pattern being previewed: StimDraw copies the active pattern's T1, T2, T3 and
        /// N1 here before scaling, and StimDraw0 reads them.
        /// </summary>
        public static uint Ch1_T1 = 0, Ch1_T2 = 0, Ch1_T3 = 0, Ch1_T4 = 0, Ch1_N1 = 0, Ch1_N2 = 0;
        public static uint Ch2_T1 = 0, Ch2_T2 = 0, Ch2_T3 = 0, Ch2_T4 = 0, Ch2_N1 = 0, Ch2_N2 = 0;
        /// <summary>
        /// StimDraw2 reads these two sets to lay out two traces on one scale.
        /// </summary>
        public static uint Ch3_T1 = 0, Ch3_T2 = 0, Ch3_T3 = 0, Ch3_T4 = 0, Ch3_T5 = 0, Ch3_N1 = 0, Ch3_N2 = 0;
        public static uint Ch4_T1 = 0, Ch4_T2 = 0, Ch4_T3 = 0, Ch4_T4 = 0, Ch4_T5 = 0, Ch4_N1 = 0, Ch4_N2 = 0;
        /// <summary>
        /// Every save path writes these five words in this order: recording time, trial period,
        /// trial numbers, then the two currents. The loader reads them back into the same controls.
        /// </summary>
        public static uint[] Stimulator = new uint[5];
        public static uint output_mode = 0;
        /// <summary>
        /// Multiplier from time to pixels in the previews. StimDraw sets it to 2 on each call, and
        /// StimDraw2 uses whatever value it holds.
        /// </summary>
        public static uint ZoomScale = 1;
        /// <summary>
        /// Mirrors UpDownRiseTime1 through its ValueChanged handler. Each save path writes it after
        /// the sync flags, and the loader restores it.
        /// </summary>
        public uint RiseTime1;
        public uint RiseTime2;
        /// <summary>
        /// Four patterns indexed by ActiveChannel, 0 to 3, matching the combo box choices
        /// "Pattern1" to "Pattern4".
        /// </summary>
        public StimPattern[] Stim = new StimPattern[4];
        /// <summary>
        /// Flat table of mixer flags. SimpleSave and the loader use seven slots per output at i*7+j
        /// (Pattern1 to Pattern4, Digital Input 1 and 2, then the output's enable box), with slots
        /// 35 and 36 for the two fixed-current boxes. SimpleSaveVer3 instead uses 21 slots per
        /// output plus slots 84 and 85.
        /// </summary>
        public static bool[] mix = new bool[300];
        /// <summary>
        /// Same 21-slots-per-output layout as SimpleSaveVer3, plus slots 84 and 85; only
        /// AdvancedSave reads it.
        /// </summary>
        public static bool[] Advancedmix = new bool[300];
        /// <summary>
        /// AdvancedSave writes these currents and the rise times below in place of the values from
        /// the Current and rise-time controls.
        /// </summary>
        public static UInt32[] AdvancedCurrentValue = new UInt32[2];
        public static UInt32[] AdvancedRiseTimeValue = new UInt32[2];
        /// <summary>
        /// Index into Stim of the pattern whose values the timing controls show and edit.
        /// </summary>
        public int ActiveChannel = 0;
        /// <summary>
        /// Guard flag. A value of 1 makes the next Onchange skip copying controls into Stim, and
        /// Onchange resets it to 0 on every call, so each set covers only the one handler call that
        /// follows a programmatic assignment.
        /// </summary>
        public int ActiveChannelChanged = 0;
        public int SelectChannel = 0;
        /// <summary>
        /// Path chosen in the open dialog; SBC_Ver1file_open opens the file again by this name.
        /// </summary>
        string Protocolfilename = "";

        private System.Windows.Forms.MenuItem SaveMenu;
        private System.Windows.Forms.MenuItem OpenMenu;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox Stim1to4;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown TrialPeriodNumericUpDown;
        private System.Windows.Forms.NumericUpDown TrialNumbersNumericUpDown;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown NumericUpDown_T1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown RecordingTimeNumericUpDown;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBoxd3;
        private System.Windows.Forms.CheckBox ddi32;
        private System.Windows.Forms.CheckBox ddi31;
        private System.Windows.Forms.CheckBox ds34;
        private System.Windows.Forms.CheckBox ds33;
        private System.Windows.Forms.CheckBox ds32;
        private System.Windows.Forms.CheckBox ds31;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.CheckBox selectd3;
        private System.Windows.Forms.PictureBox pictureLockT4;
        private System.Windows.Forms.PictureBox pictureLockN2;
        private System.Windows.Forms.CheckBox t4N2_lock;
        private System.Windows.Forms.NumericUpDown NumericUpDown_N2;
        private System.Windows.Forms.NumericUpDown NumericUpDown_T4;
        private System.Windows.Forms.NumericUpDown NumericUpDown_T3;
        private System.Windows.Forms.NumericUpDown NumericUpDown_N1;
        private System.Windows.Forms.NumericUpDown NumericUpDown_T2;
        private System.Windows.Forms.GroupBox groupBoxd4;
        private System.Windows.Forms.CheckBox ddi42;
        private System.Windows.Forms.CheckBox ddi41;
        private System.Windows.Forms.CheckBox ds44;
        private System.Windows.Forms.CheckBox ds43;
        private System.Windows.Forms.CheckBox ds42;
        private System.Windows.Forms.CheckBox ds41;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox selectd4;
        private System.Windows.Forms.GroupBox groupBoxi1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown Current1;
        private System.Windows.Forms.CheckBox idi12;
        private System.Windows.Forms.CheckBox idi11;
        private System.Windows.Forms.CheckBox is14;
        private System.Windows.Forms.CheckBox is13;
        private System.Windows.Forms.CheckBox is12;
        private System.Windows.Forms.CheckBox is11;
        private System.Windows.Forms.CheckBox selecti1;
        private System.Windows.Forms.GroupBox groupBoxi2;
        private System.Windows.Forms.CheckBox idi22;
        private System.Windows.Forms.NumericUpDown Current2;
        private System.Windows.Forms.CheckBox idi21;
        private System.Windows.Forms.CheckBox is24;
        private System.Windows.Forms.CheckBox is23;
        private System.Windows.Forms.CheckBox is22;
        private System.Windows.Forms.CheckBox is21;
        private System.Windows.Forms.CheckBox selecti2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox FixedCurrent1;
        private System.Windows.Forms.CheckBox FixedCurrent2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox SaveModegroup;
        private System.Windows.Forms.RadioButton Saveradio2;
        private System.Windows.Forms.RadioButton Saveradio1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.NumericUpDown UpDownRiseTime1;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.NumericUpDown UpDownRiseTime2;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.RadioButton Mixer1radio2;
        private System.Windows.Forms.RadioButton Mixer1radio1;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.RadioButton Mixer2radio2;
        private System.Windows.Forms.RadioButton Mixer2radio1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Draws the pattern held in the Ch1 fields into a 900 by 60 bitmap, using the integer
        /// scale 1 + total/900 so the train ends inside the width. With T1=100, T3=200 and N1=5 the
        /// total is 1100 and the scale is 2, so the delay ends at x=50 and each cycle takes 100 px,
        /// finishing at 550. Each cycle draws a rising edge from y=55 to y=5, the top for T2, a
        /// falling edge, and the low line up to the next cycle.
        /// </summary>
        public void StimDraw0()
        {
            Bitmap BmpImage = new Bitmap(900, 60);
            Graphics ZBmpImage = Graphics.FromImage(BmpImage);

            UInt32 scale = 1 + (Ch1_T1 + Ch1_N1 * Ch1_T3) / 900;
            UInt32 T1c = Ch1_T1 / scale;
            UInt32 T2c = Ch1_T2 / scale;
            UInt32 T3c = Ch1_T3 / scale;
            UInt32 N1c = Ch1_N1 / scale;

            ZBmpImage.DrawLine(new Pen(Color.Red), 0, 55, Ch1_T1 / scale, 55);

            for (UInt32 i = 0; i < Ch1_N1; ++i)
            {
                ZBmpImage.DrawLine(new Pen(Color.Red), T1c + i * T3c, 5, T1c + i * T3c, 55);
                ZBmpImage.DrawLine(new Pen(Color.Red), T1c + i * T3c, 5, T1c + T2c + i * T3c, 5);
                ZBmpImage.DrawLine(new Pen(Color.Red), T1c + T2c + i * T3c, 5, T1c + T2c + i * T3c, 55);
                ZBmpImage.DrawLine(new Pen(Color.Red), T1c + T2c + i * T3c, 55, T1c + T3c + i * T3c, 55);
            }

            pictureBox1.Image = BmpImage;
        }
        /// <summary>
        /// Previews the active pattern. Its timing is copied into the Ch1 fields, multiplied by
        /// ZoomScale 2, divided by 1 + total/100, and drawn as a yellow delay line, red pulse edges
        /// and tops, and a green low gap up to the next cycle.
        /// </summary>
        public void StimDraw()
        {
            UInt32 num = 0;
            Bitmap BmpImage = new Bitmap(1000, 50);
            Graphics ZBmpImage = Graphics.FromImage(BmpImage);
            Bitmap BmpImage2 = new Bitmap(1000, 50);
            Graphics ZBmpImage2 = Graphics.FromImage(BmpImage2);

            Ch1_T1 = Stim[ActiveChannel].T1;
            Ch1_T2 = Stim[ActiveChannel].T2;
            Ch1_T3 = Stim[ActiveChannel].T3;
            Ch1_N1 = Stim[ActiveChannel].N1;
            ZoomScale = 2;

            // Example: T1=100, T3=200 and N1=5 give a total of 1100 and a scale of 12, so T1c =
            // 200/12 = 16 px, T3c = 400/12 = 33 px, and the train ends at 16 + 5×33 = 181 px.
            // Because the scale always exceeds total/100, the drawn train stays under 200 px of
            // the 1000 px bitmap.
            UInt32 scale = 1 + (Ch1_T1 + Ch1_N1 * Ch1_T3) / 100;
            UInt32 T1c = Ch1_T1 * ZoomScale / scale;
            UInt32 T2c = Ch1_T2 * ZoomScale / scale;
            UInt32 T3c = Ch1_T3 * ZoomScale / scale;
            // num stays 0, so the T4c*num term adds nothing and T4 does not change the picture.
            UInt32 T4c = Ch1_T4 * ZoomScale / scale;

            ZBmpImage.DrawLine(new Pen(Color.Yellow), 0, 30, T1c, 30);
            // With N1 = 0 only the yellow delay line is drawn.
            for (uint k = 0; k < Ch1_N1; ++k)
            {
                ZBmpImage.DrawLine(new Pen(Color.Red), T4c * num + T1c + k * T3c, 5, T4c * num + T1c + k * T3c, 30);
                ZBmpImage.DrawLine(new Pen(Color.Red), T4c * num + T1c + k * T3c, 5, T4c * num + T1c + T2c + k * T3c, 5);
                ZBmpImage.DrawLine(new Pen(Color.Red), T4c * num + T1c + T2c + k * T3c, 5, T4c * num + T1c + T2c + k * T3c, 30);
                ZBmpImage.DrawLine(new Pen(Color.Green), T4c * num + T1c + T2c + k * T3c, 30, T4c * num + T1c + T3c + k * T3c, 30);
            }
            pictureBox1.Image = BmpImage;
        }
        /// <summary>
        /// Computes one scale shared by the Ch3 and Ch4 patterns so their traces are comparable,
        /// then draws Ch3's pulse train and Ch4's delay line into two separate bitmaps.
        /// </summary>
        public void StimDraw2()
        {
            Bitmap BmpImage = new Bitmap(1000, 40);
            Graphics ZBmpImage = Graphics.FromImage(BmpImage);
            Bitmap BmpImage2 = new Bitmap(1000, 40);
            Graphics ZBmpImage2 = Graphics.FromImage(BmpImage2);
            UInt32 scale;
            UInt32 scale1;
            UInt32 scale2;
            UInt32 T1c, T2c, T3c, T4c;
            UInt32 T1cc, T2cc, T3cc, T4cc;
            UInt32 num = 0;

            scale1 = 1 + (Ch3_T1 + Ch3_N1 * Ch3_T3) / 1000;
            scale2 = 1 + (Ch4_T1 + Ch4_N1 * Ch4_T3) / 1000;

            // f1 keeps Ch3's scale when it is at least Ch4's, or when Ch4 has no pulses, but only
            // if Ch3 has pulses; otherwise Ch4's scale is used. Example: totals of 3000 and 5000
            // give scale1 = 4 and scale2 = 6, so f1 is false and both traces use 6.
            bool f1 = ((scale2 <= scale1) || (Ch4_N1 == 0)) && (Ch3_N1 != 0);
            if (!f1) scale1 = scale2;
            scale = scale1;
            T1c = Ch3_T1 * ZoomScale / scale;
            T2c = Ch3_T2 * ZoomScale / scale;
            T3c = Ch3_T3 * ZoomScale / scale;
            T4c = Ch3_T4 * ZoomScale / scale;
            num = 0;
            ZBmpImage.DrawLine(new Pen(Color.Yellow), 0, 30, T1c, 30);
            for (uint k = 0; k < Ch3_N1; ++k)
            {
                ZBmpImage.DrawLine(new Pen(Color.Red), T4c * num + T1c + k * T3c, 5, T4c * num + T1c + k * T3c, 30);
                ZBmpImage.DrawLine(new Pen(Color.Red), T4c * num + T1c + k * T3c, 5, T4c * num + T1c + T2c + k * T3c, 5);
                ZBmpImage.DrawLine(new Pen(Color.Red), T4c * num + T1c + T2c + k * T3c, 5, T4c * num + T1c + T2c + k * T3c, 30);
                ZBmpImage.DrawLine(new Pen(Color.Green), T4c * num + T1c + T2c + k * T3c, 30, T4c * num + T1c + T3c + k * T3c, 30);
            }

            T1cc = Ch4_T1 * ZoomScale / scale;
            T2cc = Ch4_T2 * ZoomScale / scale;
            T3cc = Ch4_T3 * ZoomScale / scale;
            T4cc = Ch4_T4 * ZoomScale / scale;

            ZBmpImage2.DrawLine(new Pen(Color.Yellow), 0, 30, T1cc, 30);
        }
        /// <summary>
        /// Reads one text line of the form name=value and returns the decimal integer after the
        /// first '='. A line without '=' throws IndexOutOfRangeException, and a non-numeric value
        /// throws FormatException. At the end of the stream ReadLine returns null, and Split then
        /// throws.
        /// </summary>
        private int ReadPattern(StreamReader streamReader)
        {

            string strLine = streamReader.ReadLine();
            string line = strLine;
            string[] results = line.Split('=');
            return Convert.ToInt32(results[1], 10);
        }
        private void RecordingTimeNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Onchange first stores pending edits of the active pattern, then N2T4lock overwrites T4
        /// and N2 of every synced pattern with the new trial period, and DoUpdate shows the result.
        /// In the reverse order, Onchange would copy the stale T4 and N2 controls over the synced
        /// values.
        /// </summary>
        private void TrialPeriodNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            Onchange();
            N2T4lock();
            DoUpdate();
        }
        /// <summary>
        /// The guard is set before every assignment because each assignment raises a ValueChanged
        /// handler that calls Onchange. Without the guard, the first assignment would copy the
        /// other controls, which still show the previous pattern, into Stim[ActiveChannel].
        /// Assigning t4N2_lock can run its handler, which calls DoUpdate once more; that second
        /// pass assigns the same values, so no further change event follows.
        /// </summary>
        private void DoUpdate()
        {
            ActiveChannelChanged = 1;
            UpDownRiseTime1.Value = RiseTime1;
            ActiveChannelChanged = 1;
            UpDownRiseTime2.Value = RiseTime2;
            ActiveChannelChanged = 1;
            NumericUpDown_T1.Value = Stim[ActiveChannel].T1;
            ActiveChannelChanged = 1;
            NumericUpDown_T2.Value = Stim[ActiveChannel].T2;
            ActiveChannelChanged = 1;
            NumericUpDown_T3.Value = Stim[ActiveChannel].T3;
            ActiveChannelChanged = 1;
            NumericUpDown_N1.Value = Stim[ActiveChannel].N1;
            ActiveChannelChanged = 1;
            NumericUpDown_T4.Value = Stim[ActiveChannel].T4;
            ActiveChannelChanged = 1;
            NumericUpDown_N2.Value = Stim[ActiveChannel].N2;
            ActiveChannelChanged = 1;
            t4N2_lock.Checked = Stim[ActiveChannel].key;
        }
        /// <summary>
        /// Text that matches none of the four names leaves ActiveChannel unchanged. The new pattern
        /// is loaded into the controls before drawing, since StimDraw reads Stim[ActiveChannel].
        /// </summary>
        private void Stim1to4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Stim1to4.Text == "Pattern1")
                ActiveChannel = 0;
            if (Stim1to4.Text == "Pattern2")
                ActiveChannel = 1;
            if (Stim1to4.Text == "Pattern3")
                ActiveChannel = 2;
            if (Stim1to4.Text == "Pattern4")
                ActiveChannel = 3;
            DoUpdate();
            StimDraw();
        }
        /// <summary>
        /// The first branch only shows the active pattern's key: when it is set, the T4 and N2
        /// fields are disabled and the lock images shown. The loop then syncs every pattern whose
        /// key is set. A trial period of 50 gives T4 = 50 × 1000 = 50000, and N2 takes the trial
        /// count unchanged. Unsynced patterns keep their own T4 and N2.
        /// </summary>
        private void N2T4lock()
        {
            int i = 0;
            if (Stim[ActiveChannel].key == true)
            {
                NumericUpDown_T4.Enabled = false;
                NumericUpDown_N2.Enabled = false;
                pictureLockT4.Visible = true;
                pictureLockN2.Visible = true;
                Stim[ActiveChannel].T4 = ((UInt32)TrialPeriodNumericUpDown.Value) * 1000;
                Stim[ActiveChannel].N2 = (UInt32)TrialNumbersNumericUpDown.Value;
            }
            else
            {
                NumericUpDown_T4.Enabled = true;
                NumericUpDown_N2.Enabled = true;
                pictureLockT4.Visible = false;
                pictureLockN2.Visible = false;
            }
            for (i = 0; i < 4; i++)
            {
                if (Stim[i].key != false)
                {
                    Stim[i].T4 = ((UInt32)TrialPeriodNumericUpDown.Value) * 1000;
                    Stim[i].N2 = (UInt32)TrialNumbersNumericUpDown.Value;
                }
            }
        }
        /// <summary>
        /// Enables each output's pattern and input boxes only while that output's enable box is
        /// checked, and leaves every checked state as it was. For the two internal stimulators, the
        /// current field is enabled only if its FixedCurrent box is also checked.
        /// </summary>
        void select()
        {
            if (!selectd3.Checked)
            {
                ds31.Enabled = false;
                ds32.Enabled = false;
                ds33.Enabled = false;
                ds34.Enabled = false;
                ddi31.Enabled = false;
                ddi32.Enabled = false;
            }
            else
            {
                ds31.Enabled = true;
                ds32.Enabled = true;
                ds33.Enabled = true;
                ds34.Enabled = true;
                ddi31.Enabled = true;
                ddi32.Enabled = true;
            }
            if (!selectd4.Checked)
            {
                ds41.Enabled = false;
                ds42.Enabled = false;
                ds43.Enabled = false;
                ds44.Enabled = false;
                ddi41.Enabled = false;
                ddi42.Enabled = false;
            }
            else
            {
                ds41.Enabled = true;
                ds42.Enabled = true;
                ds43.Enabled = true;
                ds44.Enabled = true;
                ddi41.Enabled = true;
                ddi42.Enabled = true;
            }
            if (!selecti1.Checked)
            {
                is11.Enabled = false;
                is12.Enabled = false;
                is13.Enabled = false;
                is14.Enabled = false;
                idi11.Enabled = false;
                idi12.Enabled = false;
                FixedCurrent1.Enabled = false;
                Current1.Enabled = false;
            }
            else
            {
                is11.Enabled = true;
                is12.Enabled = true;
                is13.Enabled = true;
                is14.Enabled = true;
                idi11.Enabled = true;
                idi12.Enabled = true;
                FixedCurrent1.Enabled = true;
                if (FixedCurrent1.Checked)
                    Current1.Enabled = true;
                else Current1.Enabled = false;
            }
            if (!selecti2.Checked)
            {
                is21.Enabled = false;
                is22.Enabled = false;
                is23.Enabled = false;
                is24.Enabled = false;
                idi21.Enabled = false;
                idi22.Enabled = false;
                FixedCurrent2.Enabled = false;
                Current2.Enabled = false;
            }
            else
            {
                is21.Enabled = true;
                is22.Enabled = true;
                is23.Enabled = true;
                is24.Enabled = true;
                idi21.Enabled = true;
                idi22.Enabled = true;
                FixedCurrent2.Enabled = true;
                if (FixedCurrent2.Checked)
                    Current2.Enabled = true;
                else Current2.Enabled = false;
            }
        }
        /// <summary>
        /// Copies all six timing controls into the active pattern unless the guard is set, then
        /// clears the guard. The decimal-to-UInt32 casts drop any fraction.
        /// </summary>
        void Onchange()
        {
            if (ActiveChannelChanged == 0)
            {
                Stim[ActiveChannel].T1 = (UInt32)NumericUpDown_T1.Value;
                Stim[ActiveChannel].T2 = (UInt32)NumericUpDown_T2.Value;
                Stim[ActiveChannel].T3 = (UInt32)NumericUpDown_T3.Value;
                Stim[ActiveChannel].T4 = (UInt32)NumericUpDown_T4.Value;
                Stim[ActiveChannel].N1 = (UInt32)NumericUpDown_N1.Value;
                Stim[ActiveChannel].N2 = (UInt32)NumericUpDown_N2.Value;
            }
            ActiveChannelChanged = 0;
        }
        /// <summary>
        /// Also wired to the control's Leave event, so a typed value is stored and drawn when focus
        /// leaves; the T2, T3, N1, T4 and N2 handlers are wired the same way.
        /// </summary>
        private void NumericUpDown_T1_ValueChanged(object sender, System.EventArgs e)
        {
            Onchange();
            StimDraw();
        }
        private void NumericUpDown_T2_ValueChanged(object sender, System.EventArgs e)
        {
            Onchange();
            StimDraw();
        }
        private void NumericUpDown_T3_ValueChanged(object sender, System.EventArgs e)
        {
            Onchange();
            StimDraw();
        }
        /// <summary>
        /// T4 and N2 are stored but not redrawn, since the preview does not depend on them.
        /// </summary>
        private void NumericUpDown_T4_ValueChanged_1(object sender, System.EventArgs e)
        {
            Onchange();
        }
        private void NumericUpDown_N1_ValueChanged(object sender, System.EventArgs e)
        {
            Onchange();
            StimDraw();
        }
        private void NumericUpDown_N2_ValueChanged_1(object sender, System.EventArgs e)
        {
            Onchange();
        }
        /// <summary>
        /// The box's state becomes the active pattern's key before syncing, so N2T4lock sees the
        /// new setting; DoUpdate then shows the synced T4 and N2.
        /// </summary>
        private void t4TrialPeriod_lock_CheckedChanged(object sender, System.EventArgs e)
        {
            Stim[ActiveChannel].key = t4N2_lock.Checked;
            Onchange();
            N2T4lock();
            DoUpdate();
        }
        /// <summary>
        /// Same store, sync and show sequence as for the trial period.
        /// </summary>
        private void TrialNumbersNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            Onchange();
            N2T4lock();
            DoUpdate();
        }
        private void groupBox1_Enter(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// select() re-enables all of this output's boxes, so while AND mode is on,
        /// UpdateAndMixerObject2 runs again to force Pattern1 and Pattern2 checked and disable the
        /// other boxes.
        /// </summary>
        private void selectd3_CheckedChanged(object sender, System.EventArgs e)
        {
            select();
            if (selectd3.Checked && Mixer2radio2.Checked) UpdateAndMixerObject2();
        }
        private void selectd4_CheckedChanged(object sender, System.EventArgs e)
        {
            select();
        }
        private void groupBoxi1_Enter(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Same reapplication of AND mode for the first internal stimulator.
        /// </summary>
        private void selecti1_CheckedChanged(object sender, System.EventArgs e)
        {
            select();
            if (selecti1.Checked && Mixer1radio2.Checked)
            {
                UpdateAndMixerObject1();
            }
        }
        /// <summary>
        /// In OR mode, enables all of the first stimulator's boxes and unchecks Pattern1 and
        /// Pattern2. In AND mode, checks those two and disables the others without changing their
        /// checked state. It reads the radios' current state rather than the sender, so the calls
        /// from both radio handlers give the same result.
        /// </summary>
        private void UpdateAndMixerObject1()
        {
            if (Mixer1radio1.Checked)
            {
                is11.Enabled = true;
                is12.Enabled = true;
                is11.Checked = false;
                is12.Checked = false;
                is13.Enabled = true;
                is14.Enabled = true;
                idi11.Enabled = true;
                idi12.Enabled = true;
            }
            else
            {
                is11.Enabled = true;
                is12.Enabled = true;
                is11.Checked = true;
                is12.Checked = true;
                is13.Enabled = false;
                is14.Enabled = false;
                idi11.Enabled = false;
                idi12.Enabled = false;
            }
        }
        /// <summary>
        /// Same rule as UpdateAndMixerObject1, applied to the third output's boxes and the Mixer2
        /// radios.
        /// </summary>
        private void UpdateAndMixerObject2()
        {
            if (Mixer2radio1.Checked)
            {
                ds31.Enabled = true;
                ds32.Enabled = true;
                ds31.Checked = false;
                ds32.Checked = false;
                ds33.Enabled = true;
                ds34.Enabled = true;
                ddi31.Enabled = true;
                ddi32.Enabled = true;
            }
            else
            {
                ds31.Enabled = true;
                ds32.Enabled = true;
                ds31.Checked = true;
                ds32.Checked = true;
                ds33.Enabled = false;
                ds34.Enabled = false;
                ddi31.Enabled = false;
                ddi32.Enabled = false;
            }
        }
        private void selecti2_CheckedChanged(object sender, System.EventArgs e)
        {
            select();
        }
        /// <summary>
        /// New Protocol reuses the reset performed by Pattern_Load.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            Pattern_Load(sender, e);
        }
        private void groupBox4_Enter(object sender, System.EventArgs e)
        {

        }
        private void groupBox3_Enter(object sender, System.EventArgs e)
        {

        }
        private void pictureLockN2_Click(object sender, System.EventArgs e)
        {

        }
        private void pictureBox1_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// FixedCurrent1 only decides whether Current1 can be edited; SimpleSave writes Current1's
        /// value either way.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (FixedCurrent1.Checked)
                Current1.Enabled = true;
            else Current1.Enabled = false;
        }
        private void label10_Click(object sender, System.EventArgs e)
        {

        }
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (FixedCurrent2.Checked)
                Current2.Enabled = true;
            else Current2.Enabled = false;
        }

        private void groupBox2_Enter(object sender, System.EventArgs e)
        {

        }
        private void ds41_CheckedChanged(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Onchange stores any pending edit of the active pattern before anything is written;
        /// cancelling the dialog writes nothing.
        /// </summary>
        private void SaveMenu_Click(object sender, System.EventArgs e)
        {
            Onchange();
            StimDraw();
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SimpleSave();
            }
        }
        /// <summary>
        /// Writes the same header and pattern block as SimpleSave, then one word per output that
        /// packs Advancedmix slots i*21+0 to i*21+20 into bits 0 to 20, so each bit number equals
        /// its slot offset. For output 0 with slots 0 and 13 set, the word is 1 + 8192 = 8193. Then
        /// come a zero word, the two fixed-current flags as 4-byte ints, the five stimulator words
        /// with currents from AdvancedCurrentValue, the four sync flags, and the advanced rise
        /// times.
        /// </summary>
        private void AdvancedSave()
        {
            int i = 0, j = 0, k = 0;

            FileStream fileStream = new FileStream(saveFileDialog1.FileName, FileMode.Create, FileAccess.Write);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            this.Text = saveFileDialog1.FileName;
            binaryWriter.Write('S');
            binaryWriter.Write('B');
            binaryWriter.Write('C');
            binaryWriter.Write(' ');
            binaryWriter.Write(5);
            binaryWriter.Write(3);
            for (i = 0; i < 4; ++i)
            {
                binaryWriter.Write(Stim[i].T1);
                binaryWriter.Write(Stim[i].T2);
                binaryWriter.Write(Stim[i].T3);
                binaryWriter.Write(Stim[i].T4);
                binaryWriter.Write(Stim[i].N1);
                binaryWriter.Write(Stim[i].N2);
            }
            UInt32 TEMP = 0;
            uint temp1 = 0;
            int num = 0;
            for (i = 0; i < 4; i++)
            {
                TEMP = 0;
                for (j = 0; j <= 1; j++)
                {
                    for (k = 0; k < 6; k++)
                        if (Advancedmix[i * 21 + j * 6 + k])
                            TEMP = TEMP + (UInt32)Math.Pow(2, j * 6 + k);
                }
                for (k = 0; k < 8; k++)
                    if (Advancedmix[i * 21 + 12 + k])
                        TEMP = TEMP + (UInt32)Math.Pow(2, 12 + k);
                if (Advancedmix[i * 21 + 20])
                    TEMP = TEMP + (UInt32)Math.Pow(2, 20);
                binaryWriter.Write(TEMP);
            }

            temp1 = 0x00;
            binaryWriter.Write(temp1);

            num = 0;
            if (Advancedmix[84])
                num = 1;
            binaryWriter.Write(num);
            num = 0;
            if (Advancedmix[85])
                num = 1;
            binaryWriter.Write(num);

            Stimulator[0] = (UInt32)RecordingTimeNumericUpDown.Value;
            Stimulator[1] = (UInt32)TrialPeriodNumericUpDown.Value;
            Stimulator[2] = (UInt32)TrialNumbersNumericUpDown.Value;
            Stimulator[3] = AdvancedCurrentValue[0];
            Stimulator[4] = AdvancedCurrentValue[1];
            for (i = 0; i < 5; i++)
                binaryWriter.Write(Stimulator[i]);

            for (i = 0; i < 4; ++i)
            {
                if (Stim[i].key != false)
                    binaryWriter.Write((UInt32)1);
                else binaryWriter.Write((UInt32)0);
            }

            binaryWriter.Write(AdvancedRiseTimeValue[0]);
            binaryWriter.Write(AdvancedRiseTimeValue[1]);
            binaryWriter.Close();
        }
        /// <summary>
        /// Writes the protocol in the layout SBC_Ver1file_open reads: "SBC ", ints 5 and 3, six
        /// words per pattern, four mixer words, the mode word, two fixed-current words, five
        /// stimulator words, four sync words and two rise times. Five further words follow that the
        /// loader stops before.
        /// </summary>
        private void SimpleSave()
        {
            int i = 0, j = 0, k = 0;
            int TEMP = 0;

            // Seven slots per output in the order Pattern1 to Pattern4, Digital Input 1 and 2,
            // enable, matching the loader's mix[i*7+j] unpacking.
            mix[0] = is11.Checked;
            mix[1] = is12.Checked;
            mix[2] = is13.Checked;
            mix[3] = is14.Checked;
            mix[4] = idi11.Checked;
            mix[5] = idi12.Checked;
            mix[6] = selecti1.Checked;
            mix[7] = is21.Checked;
            mix[8] = is22.Checked;
            mix[9] = is23.Checked;
            mix[10] = is24.Checked;
            mix[11] = idi21.Checked;
            mix[12] = idi22.Checked;
            mix[13] = selecti2.Checked;
            mix[14] = ds31.Checked;
            mix[15] = ds32.Checked;
            mix[16] = ds33.Checked;
            mix[17] = ds34.Checked;
            mix[18] = ddi31.Checked;
            mix[19] = ddi32.Checked;
            mix[20] = selectd3.Checked;
            mix[21] = ds41.Checked;
            mix[22] = ds42.Checked;
            mix[23] = ds43.Checked;
            mix[24] = ds44.Checked;
            mix[25] = ddi41.Checked;
            mix[26] = ddi42.Checked;
            mix[27] = selectd4.Checked;
            mix[35] = FixedCurrent1.Checked;
            mix[36] = FixedCurrent2.Checked;

            FileStream fileStream = new FileStream(saveFileDialog1.FileName, FileMode.Create, FileAccess.Write);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            this.Text = saveFileDialog1.FileName;
            // BinaryWriter writes each char in its default UTF-8 encoding, one byte for these
            // characters. Write(5) and Write(3) use the 4-byte int overload, matching the loader's
            // ReadInt32 calls.
            binaryWriter.Write('S');
            binaryWriter.Write('B');
            binaryWriter.Write('C');
            binaryWriter.Write(' ');
            binaryWriter.Write(5);
            binaryWriter.Write(3);
            for (i = 0; i < 4; ++i)
            {
                binaryWriter.Write(Stim[i].T1);
                binaryWriter.Write(Stim[i].T2);
                binaryWriter.Write(Stim[i].T3);
                binaryWriter.Write(Stim[i].T4);
                binaryWriter.Write(Stim[i].N1);
                binaryWriter.Write(Stim[i].N2);
            }

            // Bit j of output i's word is mix[i*7+j]. For example, Pattern1, Pattern3 and the
            // enable box checked give 1 + 4 + 64 = 69.
            for (i = 0; i < 4; i++)
            {
                TEMP = 0;
                for (j = 0; j < 7; j++)
                {
                    if (mix[i * 7 + j])
                        TEMP = TEMP + (int)Math.Pow(2, j);
                }
                binaryWriter.Write((UInt32)TEMP);
            }

            // U is 1 when mixer 1 is in OR mode, and V is 1 when mixer 2 is. Mixer 1 in AND mode
            // with mixer 2 in OR mode gives 0 + 2 × 1 = 2, which the loader maps back to those
            // same two radios.
            int U = 1;
            int V = 1;
            int value = 0;
            if (Mixer1radio1.Checked)
                U = 1;
            else
                U = 0;
            value = U;

            if (Mixer2radio1.Checked)
                V = 1;
            else
                V = 0;
            value = U + 2 * V;

            binaryWriter.Write((UInt32)value);


            TEMP = 0;
            if (mix[35])
                TEMP = 1;
            binaryWriter.Write((UInt32)TEMP);

            TEMP = 0;
            if (mix[36])
                TEMP = 1;
            binaryWriter.Write((UInt32)TEMP);

            // The currents are saved even while their fields are disabled.
            Stimulator[0] = (UInt32)RecordingTimeNumericUpDown.Value;
            Stimulator[1] = (UInt32)TrialPeriodNumericUpDown.Value;
            Stimulator[2] = (UInt32)TrialNumbersNumericUpDown.Value;
            Stimulator[3] = (UInt32)Current1.Value;
            Stimulator[4] = (UInt32)Current2.Value;
            for (i = 0; i < 5; i++)
                binaryWriter.Write(Stimulator[i]);

            for (i = 0; i < 4; ++i)
            {
                if (Stim[i].key != false)
                    binaryWriter.Write((UInt32)1);
                else binaryWriter.Write((UInt32)0);
            }

            // The rise times are refreshed from their controls before being written.
            RiseTime1 = (UInt32)UpDownRiseTime1.Value;
            RiseTime2 = (UInt32)UpDownRiseTime2.Value;
            binaryWriter.Write(RiseTime1);
            binaryWriter.Write(RiseTime2);
            int Q = 0;

            // Each of these five words is 2^a + 2^b, where a and b are 1 or 0 according to
            // mix[37+i] and mix[38+i], so the word is 2, 3 or 4. For i = 0 with only mix[37] set,
            // the word is 2 + 1 = 3.
            for (i = 0; i < 5; i++)
            {
                TEMP = 0;
                for (j = 0; j < 2; j++)
                {
                    Q = 0;
                    if (mix[37 + i + j])
                        Q = 1;
                    TEMP = TEMP + (int)Math.Pow(2, Q);
                }
                binaryWriter.Write((UInt32)TEMP);
            }

            binaryWriter.Close();
        }
        /// <summary>
        /// Fills slots 12 to 20 of each output's 21-slot block in mix (two cleared slots, four
        /// pattern boxes, two input boxes and the enable box) plus slots 84 and 85 for the
        /// fixed-current boxes, then writes them packed as AdvancedSave does. Slots 0 to 11 of each
        /// block keep whatever mix already held. For example, output 2 with ds31 and selectd3
        /// checked sets bits 14 and 20: 16384 + 1048576 = 1064960.
        /// </summary>
        private void SimpleSaveVer3()
        {
            int i, j, k;
            int TEMP = 0;

            mix[0 * 21 + 12] = false;
            mix[0 * 21 + 13] = false;
            mix[0 * 21 + 14] = is11.Checked;
            mix[0 * 21 + 15] = is12.Checked;
            mix[0 * 21 + 16] = is13.Checked;
            mix[0 * 21 + 17] = is14.Checked;
            mix[0 * 21 + 18] = idi11.Checked;
            mix[0 * 21 + 19] = idi12.Checked;

            mix[1 * 21 + 12] = false;
            mix[1 * 21 + 13] = false;
            mix[1 * 21 + 14] = is21.Checked;
            mix[1 * 21 + 15] = is22.Checked;
            mix[1 * 21 + 16] = is23.Checked;
            mix[1 * 21 + 17] = is24.Checked;
            mix[1 * 21 + 18] = idi21.Checked;
            mix[1 * 21 + 19] = idi22.Checked;

            mix[2 * 21 + 12] = false;
            mix[2 * 21 + 13] = false;
            mix[2 * 21 + 14] = ds31.Checked;
            mix[2 * 21 + 15] = ds32.Checked;
            mix[2 * 21 + 16] = ds33.Checked;
            mix[2 * 21 + 17] = ds34.Checked;
            mix[2 * 21 + 18] = ddi31.Checked;
            mix[2 * 21 + 19] = ddi32.Checked;

            mix[3 * 21 + 12] = false;
            mix[3 * 21 + 13] = false;
            mix[3 * 21 + 14] = ds41.Checked;
            mix[3 * 21 + 15] = ds42.Checked;
            mix[3 * 21 + 16] = ds43.Checked;
            mix[3 * 21 + 17] = ds44.Checked;
            mix[3 * 21 + 18] = ddi41.Checked;
            mix[3 * 21 + 19] = ddi42.Checked;

            mix[0 * 21 + 20] = selecti1.Checked;
            mix[1 * 21 + 20] = selecti2.Checked;
            mix[2 * 21 + 20] = selectd3.Checked;
            mix[3 * 21 + 20] = selectd4.Checked;
            mix[84] = FixedCurrent1.Checked;
            mix[85] = FixedCurrent2.Checked;


            FileStream fileStream = new FileStream(saveFileDialog1.FileName, FileMode.Create, FileAccess.Write);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            this.Text = saveFileDialog1.FileName;
            binaryWriter.Write('S');
            binaryWriter.Write('B');
            binaryWriter.Write('C');
            binaryWriter.Write(' ');
            binaryWriter.Write(5);
            binaryWriter.Write(3);
            for (i = 0; i < 4; ++i)
            {
                binaryWriter.Write(Stim[i].T1);
                binaryWriter.Write(Stim[i].T2);
                binaryWriter.Write(Stim[i].T3);
                binaryWriter.Write(Stim[i].T4);
                binaryWriter.Write(Stim[i].N1);
                binaryWriter.Write(Stim[i].N2);
            }

            UInt32 TEMP1 = 0;
            for (i = 0; i < 4; i++)
            {
                TEMP1 = 0;
                for (j = 0; j <= 1; j++)
                {
                    for (k = 0; k < 6; k++)
                        if (mix[i * 21 + j * 6 + k])
                            TEMP1 = TEMP1 + (UInt32)Math.Pow(2, j * 6 + k);
                }
                for (k = 0; k < 8; k++)
                    if (mix[i * 21 + 12 + k])
                        TEMP1 = TEMP1 + (UInt32)Math.Pow(2, 12 + k);
                if (mix[i * 21 + 20])
                    TEMP1 = TEMP1 + (UInt32)Math.Pow(2, 20);
                binaryWriter.Write(TEMP1);
            }

            TEMP1 = 0x00;
            if (mix[84])
                TEMP1 = 1;
            binaryWriter.Write(TEMP1);
            TEMP1 = 0x00;
            if (mix[85])
                TEMP1 = 1;
            binaryWriter.Write(TEMP1);

            Stimulator[0] = (UInt32)RecordingTimeNumericUpDown.Value;
            Stimulator[1] = (UInt32)TrialPeriodNumericUpDown.Value;
            Stimulator[2] = (UInt32)TrialNumbersNumericUpDown.Value;
            Stimulator[3] = (UInt32)Current1.Value;
            Stimulator[4] = (UInt32)Current2.Value;
            for (i = 0; i < 5; i++)
                binaryWriter.Write(Stimulator[i]);

            for (i = 0; i < 4; ++i)
            {
                if (Stim[i].key != false)
                    binaryWriter.Write((UInt32)1);
                else binaryWriter.Write((UInt32)0);
            }

            // The RiseTime fields are written as held; the UpDownRiseTime handlers keep them
            // current.
            binaryWriter.Write(RiseTime1);
            binaryWriter.Write(RiseTime2);

            binaryWriter.Close();
        }
        /// <summary>
        /// Resets the form to an empty protocol. select() runs first and clearSimpleMode then
        /// unchecks every enable box, whose handlers call select() again, so all output boxes end
        /// up disabled. DoUpdate then shows the cleared active pattern.
        /// </summary>
        private void Pattern_Load(object sender, System.EventArgs e)
        {
            this.Text = "New Protocol";
            select();
            clearSimpleMode();
            pictureLockT4.Visible = false;
            pictureLockN2.Visible = false;
            ActiveChannelChanged = 1;
            DoUpdate();
        }
        /// <summary>
        /// Clears the mixer boxes, currents, patterns and timing controls. While a mixer is in AND
        /// mode, the handlers of its Pattern1 and Pattern2 boxes check them again, so those two
        /// stay checked. Stim is cleared before the timing controls, whose handlers copy controls
        /// into the active pattern through Onchange; by the last control that changes, all six read
        /// zero.
        /// </summary>
        private void clearSimpleMode()
        {
            ds31.Checked = false;
            ds32.Checked = false;
            ds33.Checked = false;
            ds34.Checked = false;
            ddi31.Checked = false;
            ddi32.Checked = false;

            ds41.Checked = false;
            ds42.Checked = false;
            ds43.Checked = false;
            ds44.Checked = false;
            ddi41.Checked = false;
            ddi42.Checked = false;

            is11.Checked = false;
            is12.Checked = false;
            is13.Checked = false;
            is14.Checked = false;
            idi11.Checked = false;
            idi12.Checked = false;

            is21.Checked = false;
            is22.Checked = false;
            is23.Checked = false;
            is24.Checked = false;
            idi21.Checked = false;
            idi22.Checked = false;

            selectd3.Checked = false;
            selectd4.Checked = false;
            selecti1.Checked = false;
            selecti2.Checked = false;
            Current1.Value = 0;
            Current2.Value = 0;

            for (int i = 0; i < 4; i++)
            {
                Stim[i].T1 = 0;
                Stim[i].T2 = 0;
                Stim[i].T3 = 0;
                Stim[i].T4 = 0;
                Stim[i].N1 = 0;
                Stim[i].N2 = 0;
                Stim[i].key = false;
            }
            Stim1to4.Text = "Pattern1";

            NumericUpDown_T1.Value = 0;
            NumericUpDown_T2.Value = 0;
            NumericUpDown_T3.Value = 0;
            NumericUpDown_N1.Value = 0;
            NumericUpDown_T4.Value = 0;
            NumericUpDown_N2.Value = 0;
            UpDownRiseTime1.Value = 0;
            UpDownRiseTime2.Value = 0;
            RecordingTimeNumericUpDown.Value = 0;
            TrialPeriodNumericUpDown.Value = 0;
            TrialNumbersNumericUpDown.Value = 0;
        }
        /// <summary>
        /// Accepts only files that begin with "SBC " followed by the ints 5 and 3. A wrong header
        /// shows "Protocol File is Invalid!" and closes the form. Any exception while reading or
        /// loading, such as a file too short for ReadInt32 or a value a control rejects, shows
        /// "File Invalid!" and also closes the form.
        /// </summary>
        private void OpenMenu_Click(object sender, System.EventArgs e)
        {

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Protocolfilename = openFileDialog1.FileName;
                    // The loader opens this path again while this stream is still open. Both opens
                    // are read-only and use the default read sharing, so the second open is
                    // allowed.
                    FileStream fileStream = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    string str = "";
                    str = str + binaryReader.ReadChar();
                    str = str + binaryReader.ReadChar();
                    str = str + binaryReader.ReadChar();
                    str = str + binaryReader.ReadChar();
                    int fileVer = -1;
                    if (str != "SBC ")
                    {
                        fileStream.Close();
                    }
                    if (str == "SBC ")
                    {
                        int magic = binaryReader.ReadInt32();
                        int ver = binaryReader.ReadInt32();
                        if (magic == 5 && ver == 3)
                        {
                            fileVer = 1;
                            SBC_Ver1file_open();
                        }
                    }
                    fileStream.Close();

                    if (fileVer == -1)
                    {
                        MessageBox.Show("Protocol File is Invalid!", "OpenProtocol");
                        this.Close();
                    }
                }

                catch
                {
                    MessageBox.Show("File Invalid!", "OpenProtocol");
                    this.Close();
                }
            }
        }

        private void SBC_Ver1file_open()
        {
            this.Text = Protocolfilename;
            int i, j, k, l;
            // Pattern 1 is shown and no pattern is synced while the file loads, so the control
            // handlers neither store into another pattern nor sync one that the file leaves free.
            for (i = 0; i < 4; i++) Stim[i].key = false;
            Stim1to4.Text = "Pattern1";
            // Reads from the beginning, so the header is read again and kept in FileType and
            // FileVersion, which decide below whether a mixer word is present.
            FileStream fileStream = new FileStream(Protocolfilename, FileMode.Open, FileAccess.Read);
            BinaryReader binaryReader = new BinaryReader(fileStream);
            Char c1 = binaryReader.ReadChar();
            Char c2 = binaryReader.ReadChar();
            Char c3 = binaryReader.ReadChar();
            Char c4 = binaryReader.ReadChar();
            int FileType = binaryReader.ReadInt32();
            int FileVersion = binaryReader.ReadInt32();
            for (i = 0; i < 4; ++i)
            {
                Stim[i].T1 = binaryReader.ReadUInt32();
                Stim[i].T2 = binaryReader.ReadUInt32();
                Stim[i].T3 = binaryReader.ReadUInt32();
                Stim[i].T4 = binaryReader.ReadUInt32();
                Stim[i].N1 = binaryReader.ReadUInt32();
                Stim[i].N2 = binaryReader.ReadUInt32();
                // Only pattern 0 is shown. The guard is set before each assignment so the
                // ValueChanged handlers do not copy controls that are still being loaded back into
                // Stim. The rise-time controls receive the current RiseTime values here and are
                // set again once the file's values are read.
                if (i == 0)
                {
                    ActiveChannelChanged = 1;
                    NumericUpDown_T1.Value = Stim[i].T1;
                    ActiveChannelChanged = 1;
                    NumericUpDown_T2.Value = Stim[i].T2;
                    ActiveChannelChanged = 1;
                    NumericUpDown_T3.Value = Stim[i].T3;
                    ActiveChannelChanged = 1;
                    NumericUpDown_N1.Value = Stim[i].N1;
                    ActiveChannelChanged = 1;
                    NumericUpDown_T4.Value = Stim[i].T4;
                    ActiveChannelChanged = 1;
                    NumericUpDown_N2.Value = Stim[i].N2;
                    ActiveChannelChanged = 1;
                    UpDownRiseTime1.Value = RiseTime1;
                    ActiveChannelChanged = 1;
                    UpDownRiseTime2.Value = RiseTime2;
                    ActiveChannelChanged = 0;
                }
            }

            UInt32 TEMP = 0x00;
            UInt32 TEMP1 = 1;
            // Bit j of each word sets mix[i*7+j]. A word of 69 sets mix[0], mix[2] and mix[6] for
            // that output, and bits above 6 are ignored.
            for (i = 0; i < 4; i++)
            {
                TEMP = binaryReader.ReadUInt32();
                for (j = 0; j < 7; j++)
                {
                    TEMP1 = (UInt32)Math.Pow(2, j);
                    if ((TEMP & TEMP1) == TEMP1)
                        mix[i * 7 + j] = true;
                    else mix[i * 7 + j] = false;
                }
            }

            // A version-1 record has no mixer word and opens with both mixers in OR mode. The
            // caller passes only version 3, so the word is read, and a value outside 0 to 3 leaves
            // the radios as they were.
            if (FileType == 5 && FileVersion == 1)
            {
                Mixer1radio1.Checked = true;
                Mixer1radio2.Checked = false;
                Mixer2radio1.Checked = true;
                Mixer2radio2.Checked = false;
            }
            else
            {
                TEMP = binaryReader.ReadUInt32();
                if (TEMP == 0)
                {
                    Mixer1radio1.Checked = false;
                    Mixer1radio2.Checked = true;
                    Mixer2radio1.Checked = false;
                    Mixer2radio2.Checked = true;
                }
                else if (TEMP == 1)
                {
                    Mixer1radio1.Checked = true;
                    Mixer1radio2.Checked = false;
                    Mixer2radio1.Checked = false;
                    Mixer2radio2.Checked = true;
                }
                else if (TEMP == 2)
                {
                    Mixer1radio1.Checked = false;
                    Mixer1radio2.Checked = true;
                    Mixer2radio1.Checked = true;
                    Mixer2radio2.Checked = false;
                }
                else if (TEMP == 3)
                {
                    Mixer1radio1.Checked = true;
                    Mixer1radio2.Checked = false;
                    Mixer2radio1.Checked = true;
                    Mixer2radio2.Checked = false;
                }
            }

            // Only a stored 1 counts as checked; any other value clears the flag.
            TEMP = binaryReader.ReadUInt32();
            if (TEMP == 1)
                mix[35] = true;
            else mix[35] = false;
            TEMP = binaryReader.ReadUInt32();
            if (TEMP == 1)
                mix[36] = true;
            else mix[36] = false;


            // These boxes are restored after the mixer radios, whose handlers may check or uncheck
            // the Pattern1 and Pattern2 boxes. In AND mode those two boxes stay checked whatever
            // the file holds, because their own handlers check them again. Setting the enable
            // boxes runs select(), which reapplies the enabled states.
            is11.Checked = mix[0];
            is12.Checked = mix[1];
            is13.Checked = mix[2];
            is14.Checked = mix[3];
            idi11.Checked = mix[4];
            idi12.Checked = mix[5];
            selecti1.Checked = mix[6];

            is21.Checked = mix[7];
            is22.Checked = mix[8];
            is23.Checked = mix[9];
            is24.Checked = mix[10];
            idi21.Checked = mix[11];
            idi22.Checked = mix[12];
            selecti2.Checked = mix[13];

            ds31.Checked = mix[14];
            ds32.Checked = mix[15];
            ds33.Checked = mix[16];
            ds34.Checked = mix[17];
            ddi31.Checked = mix[18];
            ddi32.Checked = mix[19];
            selectd3.Checked = mix[20];

            ds41.Checked = mix[21];
            ds42.Checked = mix[22];
            ds43.Checked = mix[23];
            ds44.Checked = mix[24];
            ddi41.Checked = mix[25];
            ddi42.Checked = mix[26];
            selectd4.Checked = mix[27];

            FixedCurrent1.Checked = mix[35];
            FixedCurrent2.Checked = mix[36];


            // NumericUpDown rejects a value above its Maximum with ArgumentOutOfRangeException, so
            // a stored current above 4095 ends the load in the caller's catch. Setting the trial
            // controls also runs their handlers, which call Onchange and N2T4lock.
            for (i = 0; i < 5; i++)
            {
                Stimulator[i] = binaryReader.ReadUInt32();
            }
            RecordingTimeNumericUpDown.Value = Stimulator[0];
            TrialPeriodNumericUpDown.Value = Stimulator[1];
            TrialNumbersNumericUpDown.Value = Stimulator[2];
            Current1.Value = Stimulator[3];
            Current2.Value = Stimulator[4];

            // Any nonzero word marks the pattern as synced. Assigning t4N2_lock inside the loop
            // can run its handler, which calls N2T4lock and rewrites T4 and N2 of each pattern
            // already marked synced from the trial controls loaded above.
            for (i = 0; i < 4; ++i)
            {
                k = (int)binaryReader.ReadUInt32();
                if (k != 0)
                    Stim[i].key = true;
                else Stim[i].key = false;
                t4N2_lock.Checked = Stim[ActiveChannel].key;
            }

            // The rise times come last in the part of the record read here. ActiveChannel is then
            // reset to 0 to match the pattern shown before the preview is redrawn, and closing the
            // reader also closes its stream.
            RiseTime1 = binaryReader.ReadUInt32();
            RiseTime2 = binaryReader.ReadUInt32();
            ActiveChannelChanged = 1;
            UpDownRiseTime1.Value = RiseTime1;
            ActiveChannelChanged = 1;
            UpDownRiseTime2.Value = RiseTime2;
            ActiveChannelChanged = 0;
            ActiveChannel = 0;
            binaryReader.Close();
            StimDraw();
        }
        /// <summary>
        /// On first display pattern 0 becomes active, the output boxes are enabled from their
        /// enable boxes, and the lock images follow pattern 0's key.
        /// </summary>
        private void Protocol_Load(object sender, System.EventArgs e)
        {
            ActiveChannel = 0;
            select();
            N2T4lock();
        }
        private void selectd5_CheckedChanged(object sender, System.EventArgs e)
        {
            select();
        }
        /// <summary>
        /// Same store-and-redraw step as the timing handlers.
        /// </summary>
        private void numericUpDownRiseTime_ValueChanged(object sender, System.EventArgs e)
        {
            Onchange();
            StimDraw();
        }

        /// <summary>
        /// Keeps RiseTime1 current, since SimpleSaveVer3 writes the field directly and DoUpdate
        /// copies it back into the control.
        /// </summary>
        private void UpDownRiseTime1_ValueChanged(object sender, System.EventArgs e)
        {
            RiseTime1 = (UInt32)UpDownRiseTime1.Value;
        }

        private void UpDownRiseTime2_ValueChanged(object sender, System.EventArgs e)
        {
            RiseTime2 = (UInt32)UpDownRiseTime2.Value;
        }

        private void Saveradio2_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Saveradio1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Trigger1checkedList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void groupBox1_Enter_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both radios of a pair call the same update, which reads the pair's current state.
        /// </summary>
        private void Mixer1radio1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAndMixerObject1();
        }

        private void Mixer1radio2_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAndMixerObject1();
        }

        private void Mixer2radio1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAndMixerObject2();
        }

        private void Mixer2radio2_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAndMixerObject2();
        }

        /// <summary>
        /// In AND mode an uncheck of this box is undone at once. The reassignment raises this
        /// handler again with the box checked, which ends the repeat; the same holds for is12, ds31
        /// and ds32.
        /// </summary>
        private void is11_CheckedChanged(object sender, EventArgs e)
        {
            if (Mixer1radio2.Checked && (!is11.Checked))
                is11.Checked = true;
        }

        private void is12_CheckedChanged(object sender, EventArgs e)
        {
            if (Mixer1radio2.Checked && (!is12.Checked))
                is12.Checked = true;
        }

        private void ds31_CheckedChanged(object sender, EventArgs e)
        {
            if (Mixer2radio2.Checked && (!ds31.Checked))
                ds31.Checked = true;
        }

        private void ds32_CheckedChanged(object sender, EventArgs e)
        {
            if (Mixer2radio2.Checked && (!ds32.Checked))
                ds32.Checked = true;
        }

        /// <summary>
        /// Disposes the designer's component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires their events. Most time fields step by 10,
        /// the two currents are capped at 4095, both mixer pairs start in OR mode, and the
        /// rise-time fields and the save-mode group start hidden. The timing fields also call their
        /// handlers on Leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Protocol));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.OpenMenu = new System.Windows.Forms.MenuItem();
            this.SaveMenu = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Stim1to4 = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.TrialPeriodNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TrialNumbersNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.NumericUpDown_T1 = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.RecordingTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBoxd3 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.Mixer2radio2 = new System.Windows.Forms.RadioButton();
            this.Mixer2radio1 = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.UpDownRiseTime1 = new System.Windows.Forms.NumericUpDown();
            this.label37 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.ddi32 = new System.Windows.Forms.CheckBox();
            this.ddi31 = new System.Windows.Forms.CheckBox();
            this.ds34 = new System.Windows.Forms.CheckBox();
            this.ds33 = new System.Windows.Forms.CheckBox();
            this.ds32 = new System.Windows.Forms.CheckBox();
            this.ds31 = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.selectd3 = new System.Windows.Forms.CheckBox();
            this.t4N2_lock = new System.Windows.Forms.CheckBox();
            this.NumericUpDown_N2 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_T4 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_T3 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_N1 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_T2 = new System.Windows.Forms.NumericUpDown();
            this.groupBoxd4 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.UpDownRiseTime2 = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.ddi42 = new System.Windows.Forms.CheckBox();
            this.ddi41 = new System.Windows.Forms.CheckBox();
            this.ds44 = new System.Windows.Forms.CheckBox();
            this.ds43 = new System.Windows.Forms.CheckBox();
            this.ds42 = new System.Windows.Forms.CheckBox();
            this.ds41 = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.selectd4 = new System.Windows.Forms.CheckBox();
            this.groupBoxi1 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.Mixer1radio2 = new System.Windows.Forms.RadioButton();
            this.Mixer1radio1 = new System.Windows.Forms.RadioButton();
            this.FixedCurrent1 = new System.Windows.Forms.CheckBox();
            this.Current1 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.idi12 = new System.Windows.Forms.CheckBox();
            this.idi11 = new System.Windows.Forms.CheckBox();
            this.is14 = new System.Windows.Forms.CheckBox();
            this.is13 = new System.Windows.Forms.CheckBox();
            this.is12 = new System.Windows.Forms.CheckBox();
            this.is11 = new System.Windows.Forms.CheckBox();
            this.selecti1 = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label39 = new System.Windows.Forms.Label();
            this.pictureLockT4 = new System.Windows.Forms.PictureBox();
            this.pictureLockN2 = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.groupBoxi2 = new System.Windows.Forms.GroupBox();
            this.FixedCurrent2 = new System.Windows.Forms.CheckBox();
            this.Current2 = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.idi22 = new System.Windows.Forms.CheckBox();
            this.idi21 = new System.Windows.Forms.CheckBox();
            this.is24 = new System.Windows.Forms.CheckBox();
            this.is23 = new System.Windows.Forms.CheckBox();
            this.is22 = new System.Windows.Forms.CheckBox();
            this.is21 = new System.Windows.Forms.CheckBox();
            this.selecti2 = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SaveModegroup = new System.Windows.Forms.GroupBox();
            this.Saveradio2 = new System.Windows.Forms.RadioButton();
            this.Saveradio1 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.TrialPeriodNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialNumbersNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordingTimeNumericUpDown)).BeginInit();
            this.groupBoxd3.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRiseTime1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T2)).BeginInit();
            this.groupBoxd4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRiseTime2)).BeginInit();
            this.groupBoxi1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockT4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockN2)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBoxi2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current2)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SaveModegroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.OpenMenu,
            this.SaveMenu,
            this.menuItem4});
            this.menuItem1.Text = "File";
            // 
            // OpenMenu
            // 
            this.OpenMenu.Index = 0;
            this.OpenMenu.Text = "Open";
            this.OpenMenu.Click += new System.EventHandler(this.OpenMenu_Click);
            // 
            // SaveMenu
            // 
            this.SaveMenu.Index = 1;
            this.SaveMenu.Text = "Save";
            this.SaveMenu.Click += new System.EventHandler(this.SaveMenu_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "New Protocol";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(537, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(104, 16);
            this.label6.TabIndex = 26;
            this.label6.Text = "N1 (Train)";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(393, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 25;
            this.label4.Text = "T3 (Pulse Cycle)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(249, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "T2 (Pulse Duration)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(106, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 23;
            this.label1.Text = "T1 (Delay)";
            // 
            // Stim1to4
            // 
            this.Stim1to4.FormattingEnabled = true;
            this.Stim1to4.Items.AddRange(new object[] {
            "Pattern1",
            "Pattern2",
            "Pattern3",
            "Pattern4"});
            this.Stim1to4.Location = new System.Drawing.Point(6, 43);
            this.Stim1to4.Name = "Stim1to4";
            this.Stim1to4.Size = new System.Drawing.Size(80, 21);
            this.Stim1to4.TabIndex = 66;
            this.Stim1to4.Text = "Pattern1";
            this.Stim1to4.SelectedIndexChanged += new System.EventHandler(this.Stim1to4_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(3, 25);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(83, 16);
            this.label19.TabIndex = 67;
            this.label19.Text = "Pattern (1 .. 4)";
            // 
            // TrialPeriodNumericUpDown
            // 
            this.TrialPeriodNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TrialPeriodNumericUpDown.Location = new System.Drawing.Point(147, 42);
            this.TrialPeriodNumericUpDown.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.TrialPeriodNumericUpDown.Name = "TrialPeriodNumericUpDown";
            this.TrialPeriodNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.TrialPeriodNumericUpDown.TabIndex = 75;
            this.TrialPeriodNumericUpDown.ValueChanged += new System.EventHandler(this.TrialPeriodNumericUpDown_ValueChanged);
            // 
            // TrialNumbersNumericUpDown
            // 
            this.TrialNumbersNumericUpDown.Location = new System.Drawing.Point(305, 42);
            this.TrialNumbersNumericUpDown.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.TrialNumbersNumericUpDown.Name = "TrialNumbersNumericUpDown";
            this.TrialNumbersNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.TrialNumbersNumericUpDown.TabIndex = 76;
            this.TrialNumbersNumericUpDown.ValueChanged += new System.EventHandler(this.TrialNumbersNumericUpDown_ValueChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(259, 45);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(24, 16);
            this.label16.TabIndex = 22;
            this.label16.Text = "ms";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(305, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 16);
            this.label5.TabIndex = 47;
            this.label5.Text = "Trial Numbers";
            // 
            // NumericUpDown_T1
            // 
            this.NumericUpDown_T1.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T1.Location = new System.Drawing.Point(106, 43);
            this.NumericUpDown_T1.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.NumericUpDown_T1.Name = "NumericUpDown_T1";
            this.NumericUpDown_T1.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T1.TabIndex = 68;
            this.NumericUpDown_T1.ValueChanged += new System.EventHandler(this.NumericUpDown_T1_ValueChanged);
            this.NumericUpDown_T1.Leave += new System.EventHandler(this.NumericUpDown_T1_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(147, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 16);
            this.label3.TabIndex = 46;
            this.label3.Text = "Trial Period";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(9, 23);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(87, 16);
            this.label21.TabIndex = 45;
            this.label21.Text = "Recording Time";
            // 
            // RecordingTimeNumericUpDown
            // 
            this.RecordingTimeNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.RecordingTimeNumericUpDown.Location = new System.Drawing.Point(8, 42);
            this.RecordingTimeNumericUpDown.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.RecordingTimeNumericUpDown.Name = "RecordingTimeNumericUpDown";
            this.RecordingTimeNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.RecordingTimeNumericUpDown.TabIndex = 74;
            this.RecordingTimeNumericUpDown.ValueChanged += new System.EventHandler(this.RecordingTimeNumericUpDown_ValueChanged);
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(673, 29);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(120, 16);
            this.label31.TabIndex = 107;
            this.label31.Text = "T4 (Trial Period)";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(836, 27);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(104, 16);
            this.label17.TabIndex = 108;
            this.label17.Text = "N2 (Trial Numbers)";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(117, 46);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(28, 16);
            this.label22.TabIndex = 77;
            this.label22.Text = "ms";
            // 
            // groupBoxd3
            // 
            this.groupBoxd3.Controls.Add(this.groupBox8);
            this.groupBoxd3.Controls.Add(this.label14);
            this.groupBoxd3.Controls.Add(this.label36);
            this.groupBoxd3.Controls.Add(this.UpDownRiseTime1);
            this.groupBoxd3.Controls.Add(this.label37);
            this.groupBoxd3.Controls.Add(this.label40);
            this.groupBoxd3.Controls.Add(this.ddi32);
            this.groupBoxd3.Controls.Add(this.ddi31);
            this.groupBoxd3.Controls.Add(this.ds34);
            this.groupBoxd3.Controls.Add(this.ds33);
            this.groupBoxd3.Controls.Add(this.ds32);
            this.groupBoxd3.Controls.Add(this.ds31);
            this.groupBoxd3.Controls.Add(this.label27);
            this.groupBoxd3.Controls.Add(this.selectd3);
            this.groupBoxd3.Location = new System.Drawing.Point(575, 15);
            this.groupBoxd3.Name = "groupBoxd3";
            this.groupBoxd3.Size = new System.Drawing.Size(190, 283);
            this.groupBoxd3.TabIndex = 134;
            this.groupBoxd3.TabStop = false;
            this.groupBoxd3.Text = "Digital Out3 or Mechanical1";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.Mixer2radio2);
            this.groupBox8.Controls.Add(this.Mixer2radio1);
            this.groupBox8.Location = new System.Drawing.Point(24, 22);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(145, 40);
            this.groupBox8.TabIndex = 213;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "MixerMode";
            // 
            // Mixer2radio2
            // 
            this.Mixer2radio2.AutoSize = true;
            this.Mixer2radio2.Location = new System.Drawing.Point(93, 18);
            this.Mixer2radio2.Name = "Mixer2radio2";
            this.Mixer2radio2.Size = new System.Drawing.Size(48, 17);
            this.Mixer2radio2.TabIndex = 197;
            this.Mixer2radio2.Text = "AND";
            this.Mixer2radio2.UseVisualStyleBackColor = true;
            this.Mixer2radio2.CheckedChanged += new System.EventHandler(this.Mixer2radio2_CheckedChanged);
            // 
            // Mixer2radio1
            // 
            this.Mixer2radio1.AutoSize = true;
            this.Mixer2radio1.Checked = true;
            this.Mixer2radio1.Location = new System.Drawing.Point(41, 18);
            this.Mixer2radio1.Name = "Mixer2radio1";
            this.Mixer2radio1.Size = new System.Drawing.Size(41, 17);
            this.Mixer2radio1.TabIndex = 196;
            this.Mixer2radio1.TabStop = true;
            this.Mixer2radio1.Text = "OR";
            this.Mixer2radio1.UseVisualStyleBackColor = true;
            this.Mixer2radio1.CheckedChanged += new System.EventHandler(this.Mixer2radio1_CheckedChanged);
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label14.Location = new System.Drawing.Point(157, 246);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(10, 15);
            this.label14.TabIndex = 212;
            this.label14.Text = "m";
            this.label14.Visible = false;
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(165, 246);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(8, 18);
            this.label36.TabIndex = 211;
            this.label36.Text = "s";
            this.label36.Visible = false;
            // 
            // UpDownRiseTime1
            // 
            this.UpDownRiseTime1.Enabled = false;
            this.UpDownRiseTime1.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.UpDownRiseTime1.Location = new System.Drawing.Point(22, 252);
            this.UpDownRiseTime1.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.UpDownRiseTime1.Name = "UpDownRiseTime1";
            this.UpDownRiseTime1.Size = new System.Drawing.Size(110, 20);
            this.UpDownRiseTime1.TabIndex = 209;
            this.UpDownRiseTime1.Visible = false;
            this.UpDownRiseTime1.ValueChanged += new System.EventHandler(this.UpDownRiseTime1_ValueChanged);
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(21, 238);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(138, 16);
            this.label37.TabIndex = 208;
            this.label37.Text = "Mechanical Rise Time1";
            this.label37.Visible = false;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(124, 247);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(38, 18);
            this.label40.TabIndex = 210;
            this.label40.Text = "X 100";
            this.label40.Visible = false;
            // 
            // ddi32
            // 
            this.ddi32.AutoSize = true;
            this.ddi32.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi32.Location = new System.Drawing.Point(42, 201);
            this.ddi32.Name = "ddi32";
            this.ddi32.Size = new System.Drawing.Size(91, 17);
            this.ddi32.TabIndex = 168;
            this.ddi32.Text = "Digital Input 2";
            this.ddi32.UseVisualStyleBackColor = true;
            // 
            // ddi31
            // 
            this.ddi31.AutoSize = true;
            this.ddi31.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi31.Location = new System.Drawing.Point(42, 176);
            this.ddi31.Name = "ddi31";
            this.ddi31.Size = new System.Drawing.Size(91, 17);
            this.ddi31.TabIndex = 167;
            this.ddi31.Text = "Digital Input 1";
            this.ddi31.UseVisualStyleBackColor = true;
            // 
            // ds34
            // 
            this.ds34.AutoSize = true;
            this.ds34.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds34.Location = new System.Drawing.Point(67, 151);
            this.ds34.Name = "ds34";
            this.ds34.Size = new System.Drawing.Size(66, 17);
            this.ds34.TabIndex = 166;
            this.ds34.Text = "Pattern4";
            this.ds34.UseVisualStyleBackColor = true;
            // 
            // ds33
            // 
            this.ds33.AutoSize = true;
            this.ds33.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds33.Location = new System.Drawing.Point(67, 126);
            this.ds33.Name = "ds33";
            this.ds33.Size = new System.Drawing.Size(66, 17);
            this.ds33.TabIndex = 165;
            this.ds33.Text = "Pattern3";
            this.ds33.UseVisualStyleBackColor = true;
            // 
            // ds32
            // 
            this.ds32.AutoSize = true;
            this.ds32.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds32.Location = new System.Drawing.Point(67, 101);
            this.ds32.Name = "ds32";
            this.ds32.Size = new System.Drawing.Size(66, 17);
            this.ds32.TabIndex = 164;
            this.ds32.Text = "Pattern2";
            this.ds32.UseVisualStyleBackColor = true;
            this.ds32.CheckedChanged += new System.EventHandler(this.ds32_CheckedChanged);
            // 
            // ds31
            // 
            this.ds31.AutoSize = true;
            this.ds31.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds31.Location = new System.Drawing.Point(67, 76);
            this.ds31.Name = "ds31";
            this.ds31.Size = new System.Drawing.Size(66, 17);
            this.ds31.TabIndex = 163;
            this.ds31.Text = "Pattern1";
            this.ds31.UseVisualStyleBackColor = true;
            this.ds31.CheckedChanged += new System.EventHandler(this.ds31_CheckedChanged);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(27, 19);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(31, 16);
            this.label27.TabIndex = 128;
            // 
            // selectd3
            // 
            this.selectd3.AutoSize = true;
            this.selectd3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selectd3.Location = new System.Drawing.Point(146, 0);
            this.selectd3.Name = "selectd3";
            this.selectd3.Size = new System.Drawing.Size(15, 14);
            this.selectd3.TabIndex = 145;
            this.selectd3.UseVisualStyleBackColor = true;
            this.selectd3.CheckedChanged += new System.EventHandler(this.selectd3_CheckedChanged);
            // 
            // t4N2_lock
            // 
            this.t4N2_lock.AutoSize = true;
            this.t4N2_lock.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.t4N2_lock.Location = new System.Drawing.Point(365, -1);
            this.t4N2_lock.Name = "t4N2_lock";
            this.t4N2_lock.Size = new System.Drawing.Size(50, 17);
            this.t4N2_lock.TabIndex = 77;
            this.t4N2_lock.Text = "Sync";
            this.t4N2_lock.UseVisualStyleBackColor = true;
            this.t4N2_lock.CheckedChanged += new System.EventHandler(this.t4TrialPeriod_lock_CheckedChanged);
            // 
            // NumericUpDown_N2
            // 
            this.NumericUpDown_N2.Location = new System.Drawing.Point(839, 43);
            this.NumericUpDown_N2.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.NumericUpDown_N2.Name = "NumericUpDown_N2";
            this.NumericUpDown_N2.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_N2.TabIndex = 73;
            this.NumericUpDown_N2.ValueChanged += new System.EventHandler(this.NumericUpDown_N2_ValueChanged_1);
            this.NumericUpDown_N2.Leave += new System.EventHandler(this.NumericUpDown_N2_ValueChanged_1);
            // 
            // NumericUpDown_T4
            // 
            this.NumericUpDown_T4.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T4.Location = new System.Drawing.Point(676, 43);
            this.NumericUpDown_T4.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.NumericUpDown_T4.Name = "NumericUpDown_T4";
            this.NumericUpDown_T4.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T4.TabIndex = 72;
            this.NumericUpDown_T4.ValueChanged += new System.EventHandler(this.NumericUpDown_T4_ValueChanged_1);
            this.NumericUpDown_T4.Leave += new System.EventHandler(this.NumericUpDown_T4_ValueChanged_1);
            // 
            // NumericUpDown_T3
            // 
            this.NumericUpDown_T3.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T3.Location = new System.Drawing.Point(393, 43);
            this.NumericUpDown_T3.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.NumericUpDown_T3.Name = "NumericUpDown_T3";
            this.NumericUpDown_T3.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T3.TabIndex = 70;
            this.NumericUpDown_T3.ValueChanged += new System.EventHandler(this.NumericUpDown_T3_ValueChanged);
            this.NumericUpDown_T3.Leave += new System.EventHandler(this.NumericUpDown_T3_ValueChanged);
            // 
            // NumericUpDown_N1
            // 
            this.NumericUpDown_N1.Location = new System.Drawing.Point(537, 43);
            this.NumericUpDown_N1.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.NumericUpDown_N1.Name = "NumericUpDown_N1";
            this.NumericUpDown_N1.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_N1.TabIndex = 71;
            this.NumericUpDown_N1.ValueChanged += new System.EventHandler(this.NumericUpDown_N1_ValueChanged);
            this.NumericUpDown_N1.Leave += new System.EventHandler(this.NumericUpDown_N1_ValueChanged);
            // 
            // NumericUpDown_T2
            // 
            this.NumericUpDown_T2.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T2.Location = new System.Drawing.Point(248, 43);
            this.NumericUpDown_T2.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.NumericUpDown_T2.Name = "NumericUpDown_T2";
            this.NumericUpDown_T2.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T2.TabIndex = 69;
            this.NumericUpDown_T2.ValueChanged += new System.EventHandler(this.NumericUpDown_T2_ValueChanged);
            this.NumericUpDown_T2.Leave += new System.EventHandler(this.NumericUpDown_T2_ValueChanged);
            // 
            // groupBoxd4
            // 
            this.groupBoxd4.Controls.Add(this.groupBox6);
            this.groupBoxd4.Controls.Add(this.label12);
            this.groupBoxd4.Controls.Add(this.label33);
            this.groupBoxd4.Controls.Add(this.UpDownRiseTime2);
            this.groupBoxd4.Controls.Add(this.label34);
            this.groupBoxd4.Controls.Add(this.label35);
            this.groupBoxd4.Controls.Add(this.ddi42);
            this.groupBoxd4.Controls.Add(this.ddi41);
            this.groupBoxd4.Controls.Add(this.ds44);
            this.groupBoxd4.Controls.Add(this.ds43);
            this.groupBoxd4.Controls.Add(this.ds42);
            this.groupBoxd4.Controls.Add(this.ds41);
            this.groupBoxd4.Controls.Add(this.label7);
            this.groupBoxd4.Controls.Add(this.selectd4);
            this.groupBoxd4.Location = new System.Drawing.Point(770, 14);
            this.groupBoxd4.Name = "groupBoxd4";
            this.groupBoxd4.Size = new System.Drawing.Size(190, 283);
            this.groupBoxd4.TabIndex = 146;
            this.groupBoxd4.TabStop = false;
            this.groupBoxd4.Text = "Digital Out4 or Mechanical2";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label12.Location = new System.Drawing.Point(156, 240);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(10, 15);
            this.label12.TabIndex = 206;
            this.label12.Text = "m";
            this.label12.Visible = false;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(169, 249);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(8, 18);
            this.label33.TabIndex = 211;
            this.label33.Text = "s";
            this.label33.Visible = false;
            // 
            // UpDownRiseTime2
            // 
            this.UpDownRiseTime2.Enabled = false;
            this.UpDownRiseTime2.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.UpDownRiseTime2.Location = new System.Drawing.Point(29, 254);
            this.UpDownRiseTime2.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.UpDownRiseTime2.Name = "UpDownRiseTime2";
            this.UpDownRiseTime2.Size = new System.Drawing.Size(110, 20);
            this.UpDownRiseTime2.TabIndex = 209;
            this.UpDownRiseTime2.Visible = false;
            this.UpDownRiseTime2.ValueChanged += new System.EventHandler(this.UpDownRiseTime2_ValueChanged);
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(26, 240);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(121, 16);
            this.label34.TabIndex = 208;
            this.label34.Text = "Mechanical Rise Time2";
            this.label34.Visible = false;
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(128, 250);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(38, 18);
            this.label35.TabIndex = 210;
            this.label35.Text = "X 100";
            this.label35.Visible = false;
            // 
            // ddi42
            // 
            this.ddi42.AutoSize = true;
            this.ddi42.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi42.Location = new System.Drawing.Point(42, 201);
            this.ddi42.Name = "ddi42";
            this.ddi42.Size = new System.Drawing.Size(91, 17);
            this.ddi42.TabIndex = 174;
            this.ddi42.Text = "Digital Input 2";
            this.ddi42.UseVisualStyleBackColor = true;
            // 
            // ddi41
            // 
            this.ddi41.AutoSize = true;
            this.ddi41.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi41.Location = new System.Drawing.Point(42, 176);
            this.ddi41.Name = "ddi41";
            this.ddi41.Size = new System.Drawing.Size(91, 17);
            this.ddi41.TabIndex = 173;
            this.ddi41.Text = "Digital Input 1";
            this.ddi41.UseVisualStyleBackColor = true;
            // 
            // ds44
            // 
            this.ds44.AutoSize = true;
            this.ds44.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds44.Location = new System.Drawing.Point(67, 151);
            this.ds44.Name = "ds44";
            this.ds44.Size = new System.Drawing.Size(66, 17);
            this.ds44.TabIndex = 172;
            this.ds44.Text = "Pattern4";
            this.ds44.UseVisualStyleBackColor = true;
            // 
            // ds43
            // 
            this.ds43.AutoSize = true;
            this.ds43.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds43.Location = new System.Drawing.Point(67, 126);
            this.ds43.Name = "ds43";
            this.ds43.Size = new System.Drawing.Size(66, 17);
            this.ds43.TabIndex = 171;
            this.ds43.Text = "Pattern3";
            this.ds43.UseVisualStyleBackColor = true;
            // 
            // ds42
            // 
            this.ds42.AutoSize = true;
            this.ds42.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds42.Location = new System.Drawing.Point(67, 101);
            this.ds42.Name = "ds42";
            this.ds42.Size = new System.Drawing.Size(66, 17);
            this.ds42.TabIndex = 170;
            this.ds42.Text = "Pattern2";
            this.ds42.UseVisualStyleBackColor = true;
            // 
            // ds41
            // 
            this.ds41.AutoSize = true;
            this.ds41.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds41.Location = new System.Drawing.Point(67, 76);
            this.ds41.Name = "ds41";
            this.ds41.Size = new System.Drawing.Size(66, 17);
            this.ds41.TabIndex = 169;
            this.ds41.Text = "Pattern1";
            this.ds41.UseVisualStyleBackColor = true;
            this.ds41.CheckedChanged += new System.EventHandler(this.ds41_CheckedChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(27, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(31, 16);
            this.label7.TabIndex = 128;
            // 
            // selectd4
            // 
            this.selectd4.AutoSize = true;
            this.selectd4.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selectd4.Location = new System.Drawing.Point(141, 0);
            this.selectd4.Name = "selectd4";
            this.selectd4.Size = new System.Drawing.Size(15, 14);
            this.selectd4.TabIndex = 145;
            this.selectd4.UseVisualStyleBackColor = true;
            this.selectd4.CheckedChanged += new System.EventHandler(this.selectd4_CheckedChanged);
            // 
            // groupBoxi1
            // 
            this.groupBoxi1.Controls.Add(this.FixedCurrent1);
            this.groupBoxi1.Controls.Add(this.groupBox5);
            this.groupBoxi1.Controls.Add(this.Current1);
            this.groupBoxi1.Controls.Add(this.label10);
            this.groupBoxi1.Controls.Add(this.idi12);
            this.groupBoxi1.Controls.Add(this.idi11);
            this.groupBoxi1.Controls.Add(this.is14);
            this.groupBoxi1.Controls.Add(this.is13);
            this.groupBoxi1.Controls.Add(this.is12);
            this.groupBoxi1.Controls.Add(this.is11);
            this.groupBoxi1.Controls.Add(this.selecti1);
            this.groupBoxi1.Location = new System.Drawing.Point(159, 16);
            this.groupBoxi1.Name = "groupBoxi1";
            this.groupBoxi1.Size = new System.Drawing.Size(190, 282);
            this.groupBoxi1.TabIndex = 147;
            this.groupBoxi1.TabStop = false;
            this.groupBoxi1.Text = "Internal Stimulator1";
            this.groupBoxi1.Enter += new System.EventHandler(this.groupBoxi1_Enter);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.Mixer1radio2);
            this.groupBox5.Controls.Add(this.Mixer1radio1);
            this.groupBox5.Location = new System.Drawing.Point(24, 22);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(145, 40);
            this.groupBox5.TabIndex = 198;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "MixerMode";
            // 
            // Mixer1radio2
            // 
            this.Mixer1radio2.AutoSize = true;
            this.Mixer1radio2.Location = new System.Drawing.Point(84, 18);
            this.Mixer1radio2.Name = "Mixer1radio2";
            this.Mixer1radio2.Size = new System.Drawing.Size(48, 17);
            this.Mixer1radio2.TabIndex = 197;
            this.Mixer1radio2.Text = "AND";
            this.Mixer1radio2.UseVisualStyleBackColor = true;
            this.Mixer1radio2.CheckedChanged += new System.EventHandler(this.Mixer1radio2_CheckedChanged);
            // 
            // Mixer1radio1
            // 
            this.Mixer1radio1.AutoSize = true;
            this.Mixer1radio1.Checked = true;
            this.Mixer1radio1.Location = new System.Drawing.Point(37, 18);
            this.Mixer1radio1.Name = "Mixer1radio1";
            this.Mixer1radio1.Size = new System.Drawing.Size(41, 17);
            this.Mixer1radio1.TabIndex = 196;
            this.Mixer1radio1.TabStop = true;
            this.Mixer1radio1.Text = "OR";
            this.Mixer1radio1.UseVisualStyleBackColor = true;
            this.Mixer1radio1.CheckedChanged += new System.EventHandler(this.Mixer1radio1_CheckedChanged);
            // 
            // FixedCurrent1
            // 
            this.FixedCurrent1.AutoSize = true;
            this.FixedCurrent1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FixedCurrent1.Location = new System.Drawing.Point(98, 252);
            this.FixedCurrent1.Name = "FixedCurrent1";
            this.FixedCurrent1.Size = new System.Drawing.Size(15, 14);
            this.FixedCurrent1.TabIndex = 195;
            this.FixedCurrent1.UseVisualStyleBackColor = true;
            this.FixedCurrent1.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // Current1
            // 
            this.Current1.Enabled = false;
            this.Current1.Location = new System.Drawing.Point(118, 248);
            this.Current1.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Current1.Name = "Current1";
            this.Current1.Size = new System.Drawing.Size(57, 20);
            this.Current1.TabIndex = 156;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 250);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(97, 20);
            this.label10.TabIndex = 191;
            this.label10.Text = "Fixed Current(uA)";
            this.label10.Click += new System.EventHandler(this.label10_Click);
            // 
            // idi12
            // 
            this.idi12.AutoSize = true;
            this.idi12.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi12.Location = new System.Drawing.Point(42, 201);
            this.idi12.Name = "idi12";
            this.idi12.Size = new System.Drawing.Size(91, 17);
            this.idi12.TabIndex = 155;
            this.idi12.Text = "Digital Input 2";
            this.idi12.UseVisualStyleBackColor = true;
            // 
            // idi11
            // 
            this.idi11.AutoSize = true;
            this.idi11.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi11.Location = new System.Drawing.Point(42, 176);
            this.idi11.Name = "idi11";
            this.idi11.Size = new System.Drawing.Size(91, 17);
            this.idi11.TabIndex = 154;
            this.idi11.Text = "Digital Input 1";
            this.idi11.UseVisualStyleBackColor = true;
            // 
            // is14
            // 
            this.is14.AutoSize = true;
            this.is14.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is14.Location = new System.Drawing.Point(67, 151);
            this.is14.Name = "is14";
            this.is14.Size = new System.Drawing.Size(66, 17);
            this.is14.TabIndex = 153;
            this.is14.Text = "Pattern4";
            this.is14.UseVisualStyleBackColor = true;
            // 
            // is13
            // 
            this.is13.AutoSize = true;
            this.is13.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is13.Location = new System.Drawing.Point(67, 126);
            this.is13.Name = "is13";
            this.is13.Size = new System.Drawing.Size(66, 17);
            this.is13.TabIndex = 152;
            this.is13.Text = "Pattern3";
            this.is13.UseVisualStyleBackColor = true;
            // 
            // is12
            // 
            this.is12.AutoSize = true;
            this.is12.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is12.Location = new System.Drawing.Point(67, 101);
            this.is12.Name = "is12";
            this.is12.Size = new System.Drawing.Size(66, 17);
            this.is12.TabIndex = 151;
            this.is12.Text = "Pattern2";
            this.is12.UseVisualStyleBackColor = true;
            this.is12.CheckedChanged += new System.EventHandler(this.is12_CheckedChanged);
            // 
            // is11
            // 
            this.is11.AutoSize = true;
            this.is11.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is11.Location = new System.Drawing.Point(67, 76);
            this.is11.Name = "is11";
            this.is11.Size = new System.Drawing.Size(66, 17);
            this.is11.TabIndex = 150;
            this.is11.Text = "Pattern1";
            this.is11.UseVisualStyleBackColor = true;
            this.is11.CheckedChanged += new System.EventHandler(this.is11_CheckedChanged);
            // 
            // selecti1
            // 
            this.selecti1.AutoSize = true;
            this.selecti1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selecti1.Location = new System.Drawing.Point(107, 0);
            this.selecti1.Name = "selecti1";
            this.selecti1.Size = new System.Drawing.Size(15, 14);
            this.selecti1.TabIndex = 145;
            this.selecti1.UseVisualStyleBackColor = true;
            this.selecti1.CheckedChanged += new System.EventHandler(this.selecti1_CheckedChanged);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(3, 240);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(87, 16);
            this.label18.TabIndex = 143;
            this.label18.Text = "Preview";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Location = new System.Drawing.Point(4, 255);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(974, 40);
            this.pictureBox1.TabIndex = 47;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.pictureBox2);
            this.groupBox4.Controls.Add(this.pictureBox1);
            this.groupBox4.Controls.Add(this.label39);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.pictureLockT4);
            this.groupBox4.Controls.Add(this.pictureLockN2);
            this.groupBox4.Controls.Add(this.groupBox3);
            this.groupBox4.Controls.Add(this.NumericUpDown_T4);
            this.groupBox4.Controls.Add(this.label31);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label30);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.label29);
            this.groupBox4.Controls.Add(this.Stim1to4);
            this.groupBox4.Controls.Add(this.NumericUpDown_T2);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.label25);
            this.groupBox4.Controls.Add(this.NumericUpDown_T1);
            this.groupBox4.Controls.Add(this.label26);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.NumericUpDown_N2);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.NumericUpDown_T3);
            this.groupBox4.Controls.Add(this.NumericUpDown_N1);
            this.groupBox4.Location = new System.Drawing.Point(5, 1);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(984, 300);
            this.groupBox4.TabIndex = 155;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Stimulation Parameters";
            this.groupBox4.Enter += new System.EventHandler(this.groupBox4_Enter);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox2.Image = global::NorneTro.Properties.Resources.pR;
            this.pictureBox2.Location = new System.Drawing.Point(232, 147);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(534, 107);
            this.pictureBox2.TabIndex = 206;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(848, 149);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(83, 16);
            this.label39.TabIndex = 205;
            this.label39.Text = "Mixer ";
            // 
            // pictureLockT4
            // 
            this.pictureLockT4.Image = global::NorneTro.Properties.Resources.titled_3;
            this.pictureLockT4.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureLockT4.InitialImage")));
            this.pictureLockT4.Location = new System.Drawing.Point(805, 58);
            this.pictureLockT4.Name = "pictureLockT4";
            this.pictureLockT4.Size = new System.Drawing.Size(25, 47);
            this.pictureLockT4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureLockT4.TabIndex = 139;
            this.pictureLockT4.TabStop = false;
            // 
            // pictureLockN2
            // 
            this.pictureLockN2.ErrorImage = null;
            this.pictureLockN2.Image = global::NorneTro.Properties.Resources.titled_3;
            this.pictureLockN2.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureLockN2.InitialImage")));
            this.pictureLockN2.Location = new System.Drawing.Point(955, 57);
            this.pictureLockN2.Name = "pictureLockN2";
            this.pictureLockN2.Size = new System.Drawing.Size(25, 47);
            this.pictureLockN2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureLockN2.TabIndex = 140;
            this.pictureLockN2.TabStop = false;
            this.pictureLockN2.Click += new System.EventHandler(this.pictureLockN2_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.RecordingTimeNumericUpDown);
            this.groupBox3.Controls.Add(this.TrialNumbersNumericUpDown);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.t4N2_lock);
            this.groupBox3.Controls.Add(this.TrialPeriodNumericUpDown);
            this.groupBox3.Location = new System.Drawing.Point(536, 70);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(425, 71);
            this.groupBox3.TabIndex = 154;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Recording Parameters";
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            // 
            // label30
            // 
            this.label30.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label30.Location = new System.Drawing.Point(786, 43);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(10, 15);
            this.label30.TabIndex = 152;
            this.label30.Text = "m";
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(794, 43);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(8, 18);
            this.label32.TabIndex = 153;
            this.label32.Text = "s";
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label28.Location = new System.Drawing.Point(216, 46);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(10, 15);
            this.label28.TabIndex = 150;
            this.label28.Text = "m";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(224, 46);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(8, 18);
            this.label29.TabIndex = 151;
            this.label29.Text = "s";
            // 
            // label25
            // 
            this.label25.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label25.Location = new System.Drawing.Point(358, 43);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(10, 15);
            this.label25.TabIndex = 148;
            this.label25.Text = "m";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(366, 44);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(8, 18);
            this.label26.TabIndex = 149;
            this.label26.Text = "s";
            // 
            // label23
            // 
            this.label23.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label23.Location = new System.Drawing.Point(503, 43);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(10, 15);
            this.label23.TabIndex = 146;
            this.label23.Text = "m";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(511, 44);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(8, 18);
            this.label24.TabIndex = 147;
            this.label24.Text = "s";
            // 
            // groupBoxi2
            // 
            this.groupBoxi2.Controls.Add(this.FixedCurrent2);
            this.groupBoxi2.Controls.Add(this.groupBox1);
            this.groupBoxi2.Controls.Add(this.Current2);
            this.groupBoxi2.Controls.Add(this.label11);
            this.groupBoxi2.Controls.Add(this.idi22);
            this.groupBoxi2.Controls.Add(this.idi21);
            this.groupBoxi2.Controls.Add(this.is24);
            this.groupBoxi2.Controls.Add(this.is23);
            this.groupBoxi2.Controls.Add(this.is22);
            this.groupBoxi2.Controls.Add(this.is21);
            this.groupBoxi2.Controls.Add(this.selecti2);
            this.groupBoxi2.Controls.Add(this.label9);
            this.groupBoxi2.Location = new System.Drawing.Point(357, 15);
            this.groupBoxi2.Name = "groupBoxi2";
            this.groupBoxi2.Size = new System.Drawing.Size(190, 282);
            this.groupBoxi2.TabIndex = 151;
            this.groupBoxi2.TabStop = false;
            this.groupBoxi2.Text = "Internal Stimulator2";
            // 
            // FixedCurrent2
            // 
            this.FixedCurrent2.AutoSize = true;
            this.FixedCurrent2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FixedCurrent2.Location = new System.Drawing.Point(99, 252);
            this.FixedCurrent2.Name = "FixedCurrent2";
            this.FixedCurrent2.Size = new System.Drawing.Size(15, 14);
            this.FixedCurrent2.TabIndex = 194;
            this.FixedCurrent2.UseVisualStyleBackColor = true;
            this.FixedCurrent2.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // Current2
            // 
            this.Current2.Location = new System.Drawing.Point(118, 248);
            this.Current2.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Current2.Name = "Current2";
            this.Current2.Size = new System.Drawing.Size(57, 20);
            this.Current2.TabIndex = 163;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(6, 250);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(97, 20);
            this.label11.TabIndex = 195;
            this.label11.Text = "Fixed Current(uA)";
            // 
            // idi22
            // 
            this.idi22.AutoSize = true;
            this.idi22.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi22.Location = new System.Drawing.Point(42, 201);
            this.idi22.Name = "idi22";
            this.idi22.Size = new System.Drawing.Size(91, 17);
            this.idi22.TabIndex = 162;
            this.idi22.Text = "Digital Input 2";
            this.idi22.UseVisualStyleBackColor = true;
            // 
            // idi21
            // 
            this.idi21.AutoSize = true;
            this.idi21.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi21.Location = new System.Drawing.Point(42, 176);
            this.idi21.Name = "idi21";
            this.idi21.Size = new System.Drawing.Size(91, 17);
            this.idi21.TabIndex = 161;
            this.idi21.Text = "Digital Input 1";
            this.idi21.UseVisualStyleBackColor = true;
            // 
            // is24
            // 
            this.is24.AutoSize = true;
            this.is24.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is24.Location = new System.Drawing.Point(67, 151);
            this.is24.Name = "is24";
            this.is24.Size = new System.Drawing.Size(66, 17);
            this.is24.TabIndex = 160;
            this.is24.Text = "Pattern4";
            this.is24.UseVisualStyleBackColor = true;
            // 
            // is23
            // 
            this.is23.AutoSize = true;
            this.is23.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is23.Location = new System.Drawing.Point(67, 126);
            this.is23.Name = "is23";
            this.is23.Size = new System.Drawing.Size(66, 17);
            this.is23.TabIndex = 159;
            this.is23.Text = "Pattern3";
            this.is23.UseVisualStyleBackColor = true;
            // 
            // is22
            // 
            this.is22.AutoSize = true;
            this.is22.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is22.Location = new System.Drawing.Point(67, 101);
            this.is22.Name = "is22";
            this.is22.Size = new System.Drawing.Size(66, 17);
            this.is22.TabIndex = 158;
            this.is22.Text = "Pattern2";
            this.is22.UseVisualStyleBackColor = true;
            // 
            // is21
            // 
            this.is21.AutoSize = true;
            this.is21.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is21.Location = new System.Drawing.Point(67, 76);
            this.is21.Name = "is21";
            this.is21.Size = new System.Drawing.Size(66, 17);
            this.is21.TabIndex = 157;
            this.is21.Text = "Pattern1";
            this.is21.UseVisualStyleBackColor = true;
            // 
            // selecti2
            // 
            this.selecti2.AutoSize = true;
            this.selecti2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selecti2.Location = new System.Drawing.Point(111, 0);
            this.selecti2.Name = "selecti2";
            this.selecti2.Size = new System.Drawing.Size(15, 14);
            this.selecti2.TabIndex = 145;
            this.selecti2.UseVisualStyleBackColor = true;
            this.selecti2.CheckedChanged += new System.EventHandler(this.selecti2_CheckedChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(27, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 16);
            this.label9.TabIndex = 128;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBoxd4);
            this.groupBox2.Controls.Add(this.groupBoxd3);
            this.groupBox2.Controls.Add(this.groupBoxi1);
            this.groupBox2.Controls.Add(this.groupBoxi2);
            this.groupBox2.Controls.Add(this.SaveModegroup);
            this.groupBox2.Location = new System.Drawing.Point(6, 307);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(984, 308);
            this.groupBox2.TabIndex = 154;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Mixers";
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // SaveModegroup
            // 
            this.SaveModegroup.Controls.Add(this.Saveradio2);
            this.SaveModegroup.Controls.Add(this.Saveradio1);
            this.SaveModegroup.Location = new System.Drawing.Point(10, 19);
            this.SaveModegroup.Name = "SaveModegroup";
            this.SaveModegroup.Size = new System.Drawing.Size(127, 103);
            this.SaveModegroup.TabIndex = 160;
            this.SaveModegroup.TabStop = false;
            this.SaveModegroup.Text = "SaveMode";
            this.SaveModegroup.Visible = false;
            // 
            // Saveradio2
            // 
            this.Saveradio2.AutoSize = true;
            this.Saveradio2.Location = new System.Drawing.Point(14, 62);
            this.Saveradio2.Name = "Saveradio2";
            this.Saveradio2.Size = new System.Drawing.Size(104, 17);
            this.Saveradio2.TabIndex = 159;
            this.Saveradio2.Text = "Advanced Mode";
            this.Saveradio2.UseVisualStyleBackColor = true;
            this.Saveradio2.CheckedChanged += new System.EventHandler(this.Saveradio2_CheckedChanged);
            // 
            // Saveradio1
            // 
            this.Saveradio1.AutoSize = true;
            this.Saveradio1.Checked = true;
            this.Saveradio1.Location = new System.Drawing.Point(14, 30);
            this.Saveradio1.Name = "Saveradio1";
            this.Saveradio1.Size = new System.Drawing.Size(86, 17);
            this.Saveradio1.TabIndex = 158;
            this.Saveradio1.TabStop = true;
            this.Saveradio1.Text = "Simple Mode";
            this.Saveradio1.UseVisualStyleBackColor = true;
            this.Saveradio1.CheckedChanged += new System.EventHandler(this.Saveradio1_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Location = new System.Drawing.Point(24, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(145, 40);
            this.groupBox1.TabIndex = 199;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "MixerMode";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(69, 17);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(41, 17);
            this.radioButton2.TabIndex = 196;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "OR";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.radioButton1);
            this.groupBox6.Location = new System.Drawing.Point(24, 22);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(145, 40);
            this.groupBox6.TabIndex = 212;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "MixerMode";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(69, 17);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(41, 17);
            this.radioButton1.TabIndex = 196;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "OR";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // Protocol
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1028, 662);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "Protocol";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Protocol";
            this.Load += new System.EventHandler(this.Protocol_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TrialPeriodNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialNumbersNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordingTimeNumericUpDown)).EndInit();
            this.groupBoxd3.ResumeLayout(false);
            this.groupBoxd3.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRiseTime1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T2)).EndInit();
            this.groupBoxd4.ResumeLayout(false);
            this.groupBoxd4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownRiseTime2)).EndInit();
            this.groupBoxi1.ResumeLayout(false);
            this.groupBoxi1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockT4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockN2)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBoxi2.ResumeLayout(false);
            this.groupBoxi2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.SaveModegroup.ResumeLayout(false);
            this.SaveModegroup.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
