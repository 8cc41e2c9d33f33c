/*
 * Loads binary spike recordings, builds peri-stimulus time histograms from them, draws several
 * plots into bitmaps and writes analysis results to a shared result table. Each byte of a
 * recording is one time sample, and it counts as a spike when ANDed with CurrentChannelNumber it
 * gives a nonzero value. OpenPSTHfile checks the header and hands off to OpenPSTHfileV1 or
 * OpenSpikeFile, which fill a SpikeFileBuffer passed by ref. psth must then run before DrawPSTH,
 * StandardAnalysis or MultiEventAnalysis, because they read its PSTH array. Each analysis fills
 * PSTHResult through TakeResult and stores the entry count in PSTHResultNumbers.
 */
using System;
using System.IO;
using System.Drawing;

namespace NorneTro
{
    public class PSTHControl
    {
        /// <summary>
        /// Holds one loaded recording and everything derived from it. Loaders, psth, the drawing
        /// methods and the analyses all read and write the same instance passed by ref, so a field
        /// set by one step is the input of the next.
        /// </summary>
        public struct SpikeFileBuffer
        {
            /// <summary>
            /// Set to 0 and to RecoringTime by OpenPSTHfileV0 and OpenPSTHfileV1.
            /// </summary>
            public int TimeFrom;
            public int TimeTo;
            /// <summary>
            /// Trial period from the file header. It is only reported in results, or set to the
            /// data length when a V1 file holds less than one trial.
            /// </summary>
            public int TrialPeriod;
            /// <summary>
            /// Samples per trial, which is also the byte length of each trial's block. For a
            /// -Spike.bin file it is the whole file length.
            /// </summary>
            public int RecoringTime;
            /// <summary>
            /// Count of trials in Data. The loaders lower it to the number of whole trials the file
            /// really holds.
            /// </summary>
            public int TrialNumbers;
            /// <summary>
            /// Channel bitmask ANDed with every sample byte. It must be set before a loader runs,
            /// because the loaders already count spikes into buf with it.
            /// </summary>
            public int CurrentChannelNumber;
            public int ChannelNumbers;
            /// <summary>
            /// Byte position where sample data begins in V0 and V1 files. Trials follow it back to
            /// back, RecoringTime bytes each.
            /// </summary>
            public int FileOffset;
            /// <summary>
            /// One byte per trial, read from file position 100 onward.
            /// </summary>
            public Byte[] Enable;
            /// <summary>
            /// Samples summed into one PSTH bin: 1 for V0, 10 for V1 and 1000 for -Spike.bin files.
            /// </summary>
            public int BinSize;
            /// <summary>
            /// Per-sample count of trials with a spike, RecoringTime + 1000 entries long. The
            /// loaders fill it over all trials, and psth refills it over TrialFrom..TrialTo.
            /// </summary>
            public int[] buf;
            /// <summary>
            /// Raw sample bytes, one row per trial. Each row is RecoringTime + 1000 long, so
            /// indexes up to 999 past the recording still fall inside the row.
            /// </summary>
            public Byte[][] Data;
            /// <summary>
            /// Bin counts from psth. The array is sized RecoringTime + 1, but only the first
            /// RecoringTime / BinSize bins get filled and the rest stay 0.
            /// </summary>
            public int[] PSTH;
            /// <summary>
            /// For each trial, how many time windows held each spike count; the index is the count.
            /// </summary>
            public int[][] frequencyPower;
            /// <summary>
            /// For each minute of trial 0, how many one-second windows held each spike count.
            /// </summary>
            public int[][] SpectoPSTHPower;
            /// <summary>
            /// Histogram of intervals between spikes, in samples, covering indexes 0 to 4999.
            /// </summary>
            public int[] ISI;
            /// <summary>
            /// Pixels per count for the PSTH bars, and the divisor for the y-axis labels.
            /// </summary>
            public double Scale;
            /// <summary>
            /// First bin drawn and analysed. BinTo is the exclusive end of the window statistics,
            /// and the loaders set it to RecoringTime / BinSize.
            /// </summary>
            public int BinFrom;
            public int BinTo;
            /// <summary>
            /// Number of leading bins that StandardAnalysis uses as the baseline. That method
            /// clamps it to 1..RecoringTime / BinSize.
            /// </summary>
            public int SpanActivity;
            /// <summary>
            /// Results of StandardAnalysis: the sample standard deviation of the window, the mean
            /// per bin per trial, the latency in bins after the baseline, and the baseline
            /// threshold.
            /// </summary>
            public double SD;
            public double SpikeBin;
            public double Latency;
            public double Threshold;
            /// <summary>
            /// Divisor that DrawPSTH applies to Latency in place each time it runs.
            /// </summary>
            public double BinScale;
            /// <summary>
            /// 0 draws on grey with red marks and full grid lines; other values draw on white in
            /// black. FrequencyRefresh and ISIRefresh use a black curve only when this is exactly
            /// 1.
            /// </summary>
            public int SimplePSTH;
            /// <summary>
            /// Smallest and largest bin count in BinFrom..BinTo - 1, set by StandardAnalysis.
            /// </summary>
            public int Minimum;
            public int Maximum;
            /// <summary>
            /// Reset to 0 by every loader. The loaders also resize EventStr to a single entry.
            /// </summary>
            public int EventNumbers;
            public string[] EventStr;
            /// <summary>
            /// Per-trial spike counts, sized TrialNumbers + 1. SpinalAnalysis fills them from its
            /// 90-800 window.
            /// </summary>
            public int[] SpikeCount;
            /// <summary>
            /// Spike total over the chosen window and trials, recomputed by StandardAnalysis and
            /// SpinalAnalysis.
            /// </summary>
            public int TotalSpikeCount;
            /// <summary>
            /// Outputs of SpinalAnalysis. WindUp is TotalCFiberSpikeCount minus trial 0's input
            /// count times TrialNumbers.
            /// </summary>
            public int WindUp;
            public int InputSpikeCount;
            public int ABetaSpikeCount;
            public int ADeltaSpikeCount;
            public int CFiberSpikeCount;
            public int PostDischargeSpikeCount;
            public int TotalCFiberSpikeCount;
            /// <summary>
            /// Set by SpinalAnalysis; it is 0 when no threshold crossing is found.
            /// </summary>
            public int ElecStimLatency;
            /// <summary>
            /// Spike sums per event window, from MultiEventAnalysis.
            /// </summary>
            public int[] SingleTrialSpikeCounts;
            /// <summary>
            /// Inclusive range of trial rows used by psth, the frequency and ISI plots and
            /// StandardAnalysis. TrialTo must be below Data.Length.
            /// </summary>
            public int TrialFrom;
            public int TrialTo;
            /// <summary>
            /// With 0, StandardAnalysis looks for bins above mean + 2 SD; with any other value it
            /// looks for bins below mean - 2 SD.
            /// </summary>
            public int Dirction;
        };


        /// <summary>
        /// One line of analysis output. Data is the value, Text its display prefix, SaveText its
        /// name for saving, and Show and Save are the modes given to TakeResult.
        /// </summary>
        public struct PSTHResults
        {
            public double Data;
            public string Text;
            public int Show;
            public int Save;
            public string SaveText;
            public string StringData;
        };



        public int PSTHMode = 0;
        /// <summary>
        /// Output table shared by all analyses. Each run overwrites it from index 0, and TakeResult
        /// ignores entries past its 100000 slots. PSTHResultNumbers, not the array length, tells
        /// how many entries are current.
        /// </summary>
        public PSTHResults[] PSTHResult = new PSTHResults[100000];
        public int PSTHResultNumbers;
        public int OKSave = 0;
        public int SpinalSpontanuse = 0;


        /// <summary>
        /// 1 or 2 after OpenPSTHfile recognises a tagged header, otherwise -1.
        /// </summary>
        public int PSTHFileVersion;
        /// <summary>
        /// CountSpikes reads Data from this field, not from the SpikeFileBuffer passed by ref to
        /// the analysis methods. Spike counts therefore come from whatever this field holds.
        /// </summary>
        public SpikeFileBuffer FileBuffer;
        /// <summary>
        /// Inclusive range of ISI slots drawn by ISIRefresh; ISITo must be below 5000.
        /// </summary>
        public int ISIFrom = 0;
        public int ISITo = 0;
        /// <summary>
        /// Inclusive range of spike-count slots drawn by FrequencyRefresh and SpectrogrammRefresh.
        /// The spectrogram rows have 400 slots, so FreqTo must stay below 400 there.
        /// </summary>
        public int FreqFrom = 0;
        public int FreqTo = 0;
        /// <summary>
        /// Window start and end, multiplied by 1000 to give sample indexes in the spectrogram,
        /// frequency and ISI plots. SpectrogrammRefresh uses only the start and always ends at
        /// RecoringTime.
        /// </summary>
        public int Timefrom;
        public int TimeTo;

        /// <summary>
        /// Returns 0 when a loader succeeds and -1 otherwise. Any exception, including a file
        /// shorter than 12 bytes, is caught and gives -1.
        /// </summary>
        public int OpenPSTHfile(String FileName, ref SpikeFileBuffer FileBuffer)
        {
            int Ret = -1 ;
            FileBuffer.EventNumbers = 0;
            FileStream fs = null;
            try
            {
                BinaryReader r;
                BinaryWriter w;
                // The stream is opened only to peek at the header. The chosen loader reopens the
                // file by name.
                fs = new FileStream(
                                    FileName,
                                    FileMode.Open,
                                    FileAccess.ReadWrite
                );

                r = new BinaryReader(fs);
                w = new BinaryWriter(fs);
                // Four characters form the tag. BinaryReader's default UTF-8 decoding reads one
                // byte per ASCII character.
                String Bof = "";
                Bof = Bof + r.ReadChar();
                Bof = Bof + r.ReadChar();
                Bof = Bof + r.ReadChar();
                Bof = Bof + r.ReadChar();
                // For a tagged file, the two words after the tag must both be 1 or both be 2.
                uint v0 = r.ReadUInt32();
                uint v1 = r.ReadUInt32();
                int FilePosition = 0;

                PSTHFileVersion = -1;
                // Closed before dispatch because this stream was opened with the default share
                // mode, so a second read-write open of the same file would fail while it stays
                // open.
                fs.Close();
                if (Bof == "SBC ")
                {

                    if (v0 == 0x00000001 && v1 == 0x00000001)
                    {
                        PSTHFileVersion = 1;
                        // Versions 1 and 2 share one layout and one loader; only PSTHFileVersion
                        // tells them apart.
                        Ret = OpenPSTHfileV1(FileName, ref FileBuffer);
                    }
                    if (v0 == 0x00000002 && v1 == 0x00000002)
                    {
                        PSTHFileVersion = 2;
                        Ret = OpenPSTHfileV1(FileName, ref FileBuffer);
                    }
                    if (PSTHFileVersion == -1) Ret = -1;
                }
                else
                {
                    // Without the tag, only names ending in -Spike.bin are loaded, as headerless
                    // sample streams. A name shorter than 10 characters makes Right throw, and the
                    // catch turns that into -1.
                    if (Right(FileName, 10) == "-Spike.bin")
                    {
                        Ret = OpenSpikeFile(FileName, ref FileBuffer);
                    }
                }
            }
            catch
            {
                if (fs != null) fs.Close();
            }
            return Ret;
        }

        /// <summary>
        /// Returns the last length characters. It throws ArgumentOutOfRangeException when value is
        /// shorter than length.
        /// </summary>
        public String Right(String value, int length)
        {
            return value.Substring(value.Length - length);
        }

        /// <summary>
        /// Loads a headerless file as one trial of one-byte samples, so RecoringTime equals the
        /// byte length. For example, a 60000-byte file gives 61000-entry buffers and, with BinSize
        /// 1000, 60 PSTH bins. Returns 0, or -1 when reading fails.
        /// </summary>
        public  int OpenSpikeFile(String FileName, ref SpikeFileBuffer FileBuffer)
        {

            int i;
            int Ret = -1;
            FileBuffer.EventNumbers = 0;
            try
            {
               FileStream input;
               BinaryReader read;
               int n, SpikeInChannelNumber;
               byte v;
               input = new FileStream(
               FileName,
               FileMode.Open,
               FileAccess.Read
               );

              read = new BinaryReader(input);

              FileBuffer.RecoringTime = (int)input.Length;
              FileBuffer.TrialNumbers = 1;
              FileBuffer.BinSize = 1000;
              // Array.Resize keeps old elements, so buf is zeroed below before spikes are counted
              // into it.
              Array.Resize<int>(ref FileBuffer.buf, FileBuffer.RecoringTime + 1000);
              Array.Resize<String>(ref FileBuffer.EventStr, 1);
              Array.Resize<int>(ref FileBuffer.SpikeCount, FileBuffer.TrialNumbers + 1) ;
              Array.Resize<Byte[]>(ref FileBuffer.Data, FileBuffer.TrialNumbers);
              // Only one Data row exists here, so the trial range used later must be 0..0.
              for (n = 0; n < FileBuffer.TrialNumbers; n++) Array.Resize<Byte>(ref FileBuffer.Data[n], FileBuffer.RecoringTime + 1000);

              for (i = 0; i < FileBuffer.RecoringTime + 1000; i++) FileBuffer.buf[i] = 0;
              FileBuffer.TotalSpikeCount = 0;
              for (i = 0; i < FileBuffer.RecoringTime; i++) FileBuffer.buf[i] = 0;
              FileBuffer.ChannelNumbers = 1;
              FileBuffer.SpikeCount[0] = 0 ;
              // Each byte is kept in Data[0], and it is also counted into buf when it shares a bit
              // with CurrentChannelNumber.
              for (i = 0; i < FileBuffer.RecoringTime; i++)
              {
                SpikeInChannelNumber = 0;
                v = read.ReadByte();
                FileBuffer.Data[0][i] = v; 
                if ((FileBuffer.CurrentChannelNumber & v)> 0) SpikeInChannelNumber = 1;
                FileBuffer.buf[i] = FileBuffer.buf[i] + SpikeInChannelNumber;
              }

              input.Close();
              Ret = 0;
            }
            catch
            {
              return Ret;
            }
            return Ret;
        }

        /// <summary>
        /// Reads an older header layout: one byte and two ints, then FileOffset at byte 9,
        /// TrialNumbers at 13, TrialPeriod at 17, RecoringTime at 21 and ChannelNumbers at 25. It
        /// counts the spikes of every trial into buf but leaves Data untouched, so psth and the
        /// plots, which read Data, see whatever an earlier load put there. Returns 0 on success and
        /// -1 on any exception.
        /// </summary>
        public int OpenPSTHfileV0(String FileName, ref SpikeFileBuffer FileBuffer)
        {
            int i, j;
            int Ret = -1;
            FileBuffer.EventNumbers = 0;
            try
            {
                FileStream fs;
                BinaryReader r;
                BinaryWriter w;
                int v;
                int SpikeInChannelNumber;
                fs = new FileStream(
                                    FileName,
                                    FileMode.Open,
                                    FileAccess.ReadWrite
                );

                r = new BinaryReader(fs);
                w = new BinaryWriter(fs);
                v = r.ReadByte();
                Int32 p0 = r.ReadInt32();
                Int32 p1 = r.ReadInt32();
                int FilePosition = 0;

                FileBuffer.FileOffset = r.ReadInt32();
                FileBuffer.TrialNumbers = r.ReadInt32();
                FileBuffer.TrialPeriod = r.ReadInt32();
                FileBuffer.RecoringTime = r.ReadInt32();
                FileBuffer.ChannelNumbers = r.ReadInt32(); ;
                FilePosition = (int)fs.Length;
                // If the file is shorter than the header claims, the trial count is reduced to
                // what the file holds after FileOffset and written back at byte 13 of the header.
                // This is why the file is opened read-write.
                if (FilePosition < FileBuffer.FileOffset + (FileBuffer.TrialNumbers * FileBuffer.RecoringTime))
                {
                    // For example, FileOffset 1100, RecoringTime 1000, 10 trials claimed and a
                    // 5600-byte file give (5600 - 1100) / 1000 = 4 trials.
                    FileBuffer.TrialNumbers = (FilePosition - FileBuffer.FileOffset) / FileBuffer.RecoringTime;
                    fs.Position = 13;
                    w.Write((UInt32)FileBuffer.TrialNumbers);
                }

                // Reads one enable flag byte per trial from here. Data reading then seeks back to
                // FileOffset.
                fs.Position = 100;

                Array.Resize<Byte>(ref FileBuffer.Enable, FileBuffer.TrialNumbers);
                for (i = 0; i < FileBuffer.TrialNumbers; i++) FileBuffer.Enable[i] = r.ReadByte();
                FileBuffer.TimeFrom = 0;
                FileBuffer.TimeTo = FileBuffer.RecoringTime;
                // A bin size of 1 makes BinTo equal to RecoringTime.
                FileBuffer.BinSize = 1;
                FileBuffer.BinTo = FileBuffer.RecoringTime / FileBuffer.BinSize;

                fs.Position = FileBuffer.FileOffset;
                Array.Resize<int>(ref FileBuffer.buf, FileBuffer.RecoringTime + 1000);
                Array.Resize<String>(ref FileBuffer.EventStr, 1);
                for (i = 0; i < FileBuffer.RecoringTime; i++)
                {
                    FileBuffer.buf[i] = 0;
                }
                // Trials are read in file order and summed sample by sample, so buf[i] ends as the
                // number of trials with a spike at sample i.
                for (j = 0; j < FileBuffer.TrialNumbers; j++)
                {
                    for (i = 0; i < FileBuffer.RecoringTime; i++)
                    {
                        SpikeInChannelNumber = 0;
                        if ((FileBuffer.CurrentChannelNumber & r.ReadByte()) > 0) SpikeInChannelNumber = 1;
                        FileBuffer.buf[i] = FileBuffer.buf[i] + SpikeInChannelNumber;
                    }
                }
                fs.Close();
                Ret = 0;
            }
            catch
            {
            }
            return Ret;
        }
        /// <summary>
        /// Loads a tagged file whose header holds the 4-byte tag and two version words, then
        /// FileOffset at byte 12, TrialNumbers at 16, TrialPeriod at 20, RecoringTime at 24 and
        /// ChannelNumbers at 28. It fixes the trial count to what the file holds and writes the fix
        /// back at byte 16. It then copies every trial into Data and counts spikes into buf, with
        /// BinSize always 10. Returns 0, or -1 after closing the stream on any exception.
        /// </summary>
        public  int OpenPSTHfileV1(String FileName, ref SpikeFileBuffer FileBuffer)
        {

            int i, j;
            int Ret = -1;
            FileBuffer.EventNumbers = 0;
            FileStream fs = null;
            try
            {
                BinaryReader r;
                BinaryWriter w;
                uint v;
                uint p0, p1,p3;
                int FilePosition;
                fs = new FileStream(
                                    FileName,
                                    FileMode.Open,
                                    FileAccess.ReadWrite
                );

                r = new BinaryReader(fs);
                w = new BinaryWriter(fs);
                p0 = r.ReadUInt32();
                p1 = r.ReadUInt32();
                p3 = r.ReadUInt32();
                int SpikeInChannelNumber;
                
                FilePosition = 0;

                FileBuffer.FileOffset = (int)r.ReadUInt32();
                FileBuffer.TrialNumbers = (int)r.ReadUInt32();
                FileBuffer.TrialPeriod = (int)r.ReadUInt32();
                FileBuffer.RecoringTime = (int)r.ReadUInt32();
                FileBuffer.ChannelNumbers = (int)r.ReadUInt32();
                FilePosition = (int)fs.Length;
                // A single-trial file ignores the header's RecoringTime and takes all bytes after
                // FileOffset as the trial. A file ending before FileOffset makes that length
                // negative, so Array.Resize below throws and the load returns -1.
                if (FileBuffer.TrialNumbers == 1)
                {
                    FileBuffer.BinSize = 10;
                    FileBuffer.RecoringTime = FilePosition - FileBuffer.FileOffset;
                }
                else
                {
                    FileBuffer.BinSize = 10;
                    if (FilePosition < FileBuffer.FileOffset + (FileBuffer.TrialNumbers * FileBuffer.RecoringTime))
                    {
                        // For example, FileOffset 1000, RecoringTime 2000, 5 trials claimed and a
                        // 7500-byte file give (7500 - 1000) / 2000 = 3 trials.
                        FileBuffer.TrialNumbers = (FilePosition - FileBuffer.FileOffset) / FileBuffer.RecoringTime;
                        fs.Position = 16;
                        w.Write((UInt32)FileBuffer.TrialNumbers);
                    }
                    // If truncation leaves zero whole trials, the data after FileOffset is used as one
                    // trial so later arrays are never sized zero.
                    if (FileBuffer.TrialNumbers == 0 && (FilePosition < FileBuffer.FileOffset + FileBuffer.RecoringTime))
                    {
                        FileBuffer.TrialNumbers = 1;
                        fs.Position = 16;
                        FileBuffer.RecoringTime = FilePosition - FileBuffer.FileOffset;
                        FileBuffer.TrialPeriod = FilePosition - FileBuffer.FileOffset;
                        w.Write((UInt32)FileBuffer.TrialNumbers);
                    }
                }
                fs.Position = 100;

                Array.Resize<Byte>(ref FileBuffer.Enable, FileBuffer.TrialNumbers);
                for (i = 0; i < FileBuffer.TrialNumbers; i++) FileBuffer.Enable[i] = r.ReadByte();
                FileBuffer.TimeFrom = 0;
                FileBuffer.TimeTo = FileBuffer.RecoringTime;
                // For example, RecoringTime 2000 with bin size 10 gives BinTo 200.
                FileBuffer.BinTo = FileBuffer.RecoringTime / FileBuffer.BinSize;

                fs.Position = FileBuffer.FileOffset;
                Array.Resize<int>(ref FileBuffer.buf, FileBuffer.RecoringTime + 1000);
                Array.Resize<String>(ref FileBuffer.EventStr, 1);

                // SpikeCount gets one spare slot beyond the trials; here it is only zeroed, not
                // counted.
                Array.Resize<int>(ref FileBuffer.SpikeCount, FileBuffer.TrialNumbers + 1);
                Array.Resize<Byte[]>(ref FileBuffer.Data, FileBuffer.TrialNumbers);
                // Each row is padded 1000 entries past the recording.
                for (i = 0; i < FileBuffer.TrialNumbers; i++) Array.Resize<Byte>(ref FileBuffer.Data[i], FileBuffer.RecoringTime + 1000);

                // buf is cleared over its full padded length, since Array.Resize keeps values from
                // an earlier load.
                for (i = 0; i < FileBuffer.RecoringTime + 1000; i++)
                {
                    FileBuffer.buf[i] = 0;
                }

                FileBuffer.TotalSpikeCount = 0;

                // Trials lie back to back after FileOffset, so reading RecoringTime bytes per
                // trial walks through them in order.
                for (j = 0; j < FileBuffer.TrialNumbers; j++)
                {
                    FileBuffer.SpikeCount[j] = 0 ;
                    for (i = 0; i < FileBuffer.RecoringTime; i++)
                    {
                        SpikeInChannelNumber = 0;
                        v = r.ReadByte();
                        FileBuffer.Data[j][i] = (Byte)v;
                        if ((FileBuffer.CurrentChannelNumber & v) > 0) SpikeInChannelNumber = 1;
                        FileBuffer.buf[i] = FileBuffer.buf[i] + SpikeInChannelNumber;
                    }
                }
                fs.Close();
                Ret = 0;
            }
            catch
            {
                if (fs != null) fs.Close();
                return Ret;
            }
            return Ret;
        }


        /// <summary>
        /// Truncates n toward zero to digit decimals before formatting it with the current culture.
        /// For example, 3.14159 with 2 digits becomes 314.159, then 314, then 3.14; -1.239 becomes
        /// -1.23.
        /// </summary>
        public String ConverToString(double n, int digit)
        {
            double p = Math.Pow(10, digit);
            double no = n * p;
            int no1 = (int)no;
            no = (double)(no1 / p);
            return no.ToString();
        }

        /// <summary>
        /// Rebuilds buf from Data over trials TrialFrom..TrialTo, then sums each run of BinSize
        /// samples into one PSTH bin. Because counting starts again from the raw bytes, a changed
        /// CurrentChannelNumber takes effect here. For example, RecoringTime 2005 and BinSize 10
        /// fill bins 0..199 and drop the last 5 samples; entries from 200 onward stay 0.
        /// </summary>
        public void psth(ref SpikeFileBuffer FileBuffer)
        {
            int j, i;
            int RecoringTime = FileBuffer.RecoringTime;
            int BinSizeT = FileBuffer.BinSize;
            int PSTHLength = FileBuffer.RecoringTime;

            // Sizing the array to RecoringTime + 1 means it is never shorter than the bin count,
            // even at BinSize 1.
            Array.Resize<int>(ref FileBuffer.PSTH, PSTHLength + 1);

            for (j = 0; j < PSTHLength + 1; j++) FileBuffer.PSTH[j] = 0;

            // Only the first RecoringTime samples are cleared, which are all that the loops below
            // fill and read.
            for (i = 0; i < RecoringTime; i++)
            {
                FileBuffer.buf[i] = 0;
            }

            int SpikeInChannelNumber;
            for (j = FileBuffer.TrialFrom; j <= FileBuffer.TrialTo; j++)
            {
                for (i = 0; i < RecoringTime; i++)
                {
                    SpikeInChannelNumber = 0;
                    if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[j][i]) > 0) SpikeInChannelNumber = 1;
                        FileBuffer.buf[i] = FileBuffer.buf[i] + SpikeInChannelNumber;
                }
            }
            // Integer division drops a final partial bin.
            for (j = 0; j < RecoringTime/BinSizeT; j++)
            {
                for (i = 0; i < BinSizeT; i++)
                {
                    FileBuffer.PSTH[j]=FileBuffer.PSTH[j]+FileBuffer.buf[j*BinSizeT+i];
                }
            }
        }

        /// <summary>
        /// Draws one pixel column per bin, starting at bin BinFrom at x = 50, rising from a
        /// baseline 20 pixels above the bottom margin with height count × Scale. Columns stop at
        /// the bitmap width or at the PSTH end, whichever comes first. It also draws 10 y-grid
        /// lines with count labels and 10 x-ticks labelled with bin time divided by 1000.
        /// </summary>
        public void DrawPSTH(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            int j;
            Graphics g = Graphics.FromImage(b);
            int PSTHLength = FileBuffer.PSTH.Length;
            int BinSize = FileBuffer.BinSize;
            int ay = b.Height - 5;
            if (FileBuffer.SimplePSTH == 0)
            {
                g.Clear(Color.FromArgb(128, 128, 128));
                for (j = 0; (j < b.Width) && (j<PSTHLength - FileBuffer.BinFrom); j++)
                {
                    g.DrawLine(new Pen(Color.Red), j+50, ay - 20, j+50, ay - 20 - FileBuffer.PSTH[j+FileBuffer.BinFrom] * (float)(FileBuffer.Scale));
                }

                // p runs 0, ay, 2ay up to 9ay, so each line sits p / 10 pixels up and the lines
                // are about ay / 10 apart. The label p × 0.1 / Scale is the count at that height.
                // For example, with ay 295 and Scale 2 the second line is 29 pixels up and
                // labelled 14.75.
                for (int p = 0; p < ay * 10; p = p + ay)
                {
                    g.DrawLine(new Pen(Color.Black), 49, ay - p / 10 + 1 - 20, 1000, ay - p / 10 + 1 - 20);
                    double P0 = p * 0.1 / FileBuffer.Scale;
                     g.DrawString(ConverToString(P0, 2), new System.Drawing.Font("Microsoft Sans Serif", (float)10), 
                         new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0)), 5, (float)ay - p / 10 - 30);
                }
                g.DrawLine(new Pen(Color.Black), 49, 0, 49, ay - 20);

                // Ticks fall every 100 columns, that is every 100 bins, and each label is BinSize
                // × (BinFrom + 100p) / 1000 to 3 decimals. For example, with BinSize 10 and
                // BinFrom 0 the tick at p = 1 reads 1.
                for (int p = 0; p < 10; p++)
                {
                    g.DrawLine(new Pen(Color.Yellow), 50 + 100 * p, ay - 18, 50 + 100 * p, ay - 18 + 3);
                    g.DrawString((ConverToString((double)BinSize * (double)(FileBuffer.BinFrom + 100 * p) / 1000.0, 3)), new System.Drawing.Font("Microsoft Sans Serif", (float)10),
                        new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0)), (float)(p * 100 + 40), (float)ay - 14);
                }
                g.DrawString("(S)", new System.Drawing.Font("Microsoft Sans Serif", (float)10),
                    new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0)), 17, (float)ay - 14 - 3);
            }
            else
            {
                // Plain style: a white background, black bars and only the zero line of the y
                // grid, with the same labels.
                g.Clear(Color.FromArgb(255, 255, 255));
                for (j = 0; (j < b.Width)  && (j<PSTHLength - FileBuffer.BinFrom); j++)
                {
                    g.DrawLine(new Pen(Color.Black), j + 50, ay - 20, j + 50, ay - 20 - FileBuffer.PSTH[j + FileBuffer.BinFrom] * (float)(FileBuffer.Scale));
                }

                for (int p = 0; p < ay * 10; p = p + ay)
                {
                    if (p == 0) g.DrawLine(new Pen(Color.Black), 49, ay - p / 10 + 1-20, 1000, ay - p / 10 + 1-20);
                    double P0 = p * 0.1 / FileBuffer.Scale;
                     g.DrawString(ConverToString(P0, 2), new System.Drawing.Font("Microsoft Sans Serif", (float)10), 
                         new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0)), 5, (float)ay - p / 10 - 30);
                }
                g.DrawLine(new Pen(Color.Black), 49, 0, 49, ay - 20);
                for (int p = 0; p < 10; p++)
                {
                    g.DrawLine(new Pen(Color.Black), 50 + 100 * p, ay - 18, 50 + 100 * p, ay - 18 + 3);
                    g.DrawString((ConverToString((double)BinSize * (double)(FileBuffer.BinFrom + 100 * p) / 1000.0, 3)), new System.Drawing.Font("Microsoft Sans Serif", (float)10), 
                        new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0)), (float)(p * 100 + 40), (float)ay - 14);
                }
                g.DrawString("(S)", new System.Drawing.Font("Microsoft Sans Serif", (float)10), 
                    new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0)), 17, (float)ay - 14 - 3);
            }
            // Latency is divided in place on every call, so repeated draws keep dividing it.
            FileBuffer.Latency = FileBuffer.Latency / FileBuffer.BinScale;
        }



        /// <summary>
        /// For each full minute of trial 0, from sample Timefrom × 1000 to RecoringTime, builds a
        /// histogram of spikes per 1000-sample window and paints it as a colour map. Each minute is
        /// a 5-pixel column, and each spike count from FreqFrom up is a 10-pixel cell. A cell's
        /// colour comes from its value scaled so the largest value maps to Height - 30, divided by
        /// 40 and capped at the last of 11 colours.
        /// </summary>
        public void SpectrogrammRefresh(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            int i, j, k;
            int Height = b.Height;
            int Width = b.Width;
            // Eleven colours run from dark blue through red to black; indexes above 10 are clamped
            // to the last colour.
            Color[] cTable = new Color[11];
            cTable[0] = Color.FromArgb(0, 0, 155);
            cTable[1] = Color.FromArgb(0, 0, 239);
            cTable[2] = Color.FromArgb(0, 80, 255);
            cTable[3] = Color.FromArgb(30, 255, 224);
            cTable[4] = Color.FromArgb(127, 255, 127);
            cTable[5] = Color.FromArgb(255, 255, 30);
            cTable[6] = Color.FromArgb(255, 175, 170);
            cTable[7] = Color.FromArgb(255, 70, 0);
            cTable[8] = Color.FromArgb(226, 0, 0);
            cTable[9] = Color.FromArgb(128, 0, 0);
            cTable[10] = Color.FromArgb(0, 0, 0);
            Color ECol = cTable[0];
            int RecoringTime = FileBuffer.RecoringTime;
            int TimeFrom = Timefrom * 1000;
            int TimeTo = this.TimeTo * 1000;
            // The end is taken from RecoringTime, not from the TimeTo field, which only feeds the
            // caption.
            TimeTo = RecoringTime;
            int TimeTotal = TimeTo - TimeFrom;
            // Only whole minutes are analysed. For example, RecoringTime 185000 with Timefrom 0
            // gives 3 minutes, and the last 5000 samples are skipped.
            int Minutes = TimeTotal / 60000;
            int StepTime = 1000;
            int Seconds = TimeTotal / 1000;
            if (Seconds == 0)
            {
                Seconds = 1;
                StepTime = TimeTotal;
            }
            int BinSize = FileBuffer.RecoringTime;
            // Minutes + 1 rows of 400 slots, indexed by the spike count per window.
            Array.Resize<int[]>(ref FileBuffer.SpectoPSTHPower, Minutes + 1);
            for (j = 0; j < Minutes + 1; j++)
            {
                Array.Resize<int>(ref FileBuffer.SpectoPSTHPower[j], 400);
                for (i = 0; i < 400; i++) FileBuffer.SpectoPSTHPower[j][i] = 0;
            }

            int SpikeInChannelNumber = 0, From = 0, To = 0;
            // Second j of minute i covers samples TimeFrom + 60000i + 1000j and the next 1000. Its
            // spike count picks the slot to increment.
            for (i = 0; i < Minutes; i++)
            {
                for (j = 0; j < 60; j++)
                {
                    SpikeInChannelNumber = 0;
                    From = TimeFrom + 1000 * j + 60000 * i;
                    To = From + 1000;
                    for (k = From; k < To; k++)
                    {
                        if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[0][k]) > 0) SpikeInChannelNumber++;
                    }
                    FileBuffer.SpectoPSTHPower[i][SpikeInChannelNumber]++;
                }
            }


            Graphics g = Graphics.FromImage(b);
            g.Clear(Color.FromArgb(128, 128, 128));
            g.DrawString("(HZ)", new System.Drawing.Font("Microsoft Sans Serif", (float)7), 
                new System.Drawing.SolidBrush(Color.White), (float)(Width - 30), (float)Height - 20);
            g.DrawString("Power", new System.Drawing.Font("Microsoft Sans Serif", (float)7), 
                new System.Drawing.SolidBrush(Color.White), (float)30, (float)3);
            g.DrawString("Time:" + Convert.ToString(Timefrom) + " - " + Convert.ToString(this.TimeTo) + " (ms)", 
                new System.Drawing.Font("Microsoft Sans Serif", (float)7), new System.Drawing.SolidBrush(Color.White), (float)(Width / 2), 5);
            int yo = 10;
            int Wid = b.Width - 120;
            g.DrawLine(new Pen(Color.Black), 29, Height - 20, Width - 20, Height - 20);
            g.DrawLine(new Pen(Color.Black), 29, 5, 29, Height - 20);
            int x, y = 0;
            int maxZ = 0;
            // maxZ is the largest slot within FreqFrom..FreqTo over all minutes. rat converts
            // values to pixels of the Height - 30 plot, and 1 is used when everything is 0.
            for (x = 0; x < Minutes; x++)
            {
                for (y = 0; y < FreqTo - FreqFrom + 1; y++)
                {
                    if (FileBuffer.SpectoPSTHPower[x][y + FreqFrom] > maxZ)
                        maxZ = FileBuffer.SpectoPSTHPower[x][y + FreqFrom];
                }
            }
            double rat = 1 ;
            rat = (double)maxZ / (double)(Height-30);
            if (rat == 0) rat = 1;
            int ya = Height - 20;
            int SpikeN = Minutes * (FreqTo - FreqFrom + 1);
            int[] PS = new int[SpikeN];
            int u = 0;
            int ry2,ry3 ;
            for (x = 0; x < Minutes; x++)
            {
                ya = Height - 20;
                for (y = 0; y < FreqTo - FreqFrom + 1; y++)
                {
                    // For example, Height 430 and maxZ 100 give rat 0.25, so a slot of 50 scales
                    // to 200 and picks colour 5.
                    ry2 = (int)Math.Abs(FileBuffer.SpectoPSTHPower[x][y + FreqFrom] / rat);                    ry3 = ry2 / 40;
                    ECol = cTable[Math.Min(ry3, 10)];
                    PS[y * x] = ry3;
                    if (ry3 > 10)
                    {
                        u++;
                    }
                    // Cells stack upward 10 pixels each from Height - 20. The 5 lines fill a
                    // 5-pixel-wide column at x = 30 + 5 × minute.
                    int yb = ya - 10;
                    for (k = 0; k < 5; k++) g.DrawLine(new Pen(ECol), x * 5 + k + 30, ya, x * 5 + k + 30, yb);
                    ya = yb;
                }
            }
        }

        /// <summary>
        /// For each trial in TrialFrom..TrialTo, counts spikes in consecutive 1000-sample windows
        /// from Timefrom × 1000 to TimeTo × 1000 and builds a per-trial histogram of those counts.
        /// The histograms are then averaged over the chosen trials, and the average for counts
        /// FreqFrom..FreqTo is drawn as a line graph. A window shorter than 1000 samples is treated
        /// as one window of that length.
        /// </summary>
        public void FrequencyRefresh(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            int i, j, k;
            int Height = b.Height;
            int Width = b.Width;
            int RecoringTime = FileBuffer.RecoringTime;

            int BinSizeT = FileBuffer.BinSize;
            int PSTHLength = FileBuffer.RecoringTime;
            // One 500-slot row per trial, with slots 0..400 cleared. Rows outside
            // TrialFrom..TrialTo stay all zero, so summing every row later equals summing only the
            // chosen ones.
            Array.Resize<int[]>(ref FileBuffer.frequencyPower, FileBuffer.TrialNumbers);
            for (j = 0; j < FileBuffer.TrialNumbers; j++)
            {
                Array.Resize<int>(ref FileBuffer.frequencyPower[j], 500);
                for (k = 0; k <= 400; k++) FileBuffer.frequencyPower[j][k] = 0;
            }
            //////////////////////////////////////////////////////////////////////// 計算 ////////////////////////////////////////////////////////////////////////
            int TimeFrom = Timefrom * 1000;
            int TimeTo = this.TimeTo * 1000;
            int TimeTotal = TimeTo - TimeFrom;
            int Seconds = TimeTotal / 1000;
            int StepTime = 1000;
            if (Seconds == 0)
            {
                Seconds = 1;
                StepTime = TimeTotal;
            }
            int SpikeInChannelNumber;
            int m;
            for (i = FileBuffer.TrialFrom; i <= FileBuffer.TrialTo ; i++)
            {
                for (j = 0; j < Seconds; j++)
                {
                    SpikeInChannelNumber = 0;
                    // Window j spans samples TimeFrom + j × StepTime and the next StepTime. For
                    // example, Timefrom 2 and TimeTo 5 give three windows: 2000-2999, 3000-3999
                    // and 4000-4999.
                    for (m = TimeFrom; m < StepTime + TimeFrom; m++)
                    {
                        if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[i][j*StepTime+m]) > 0) SpikeInChannelNumber++;
                    }
                    FileBuffer.frequencyPower[i][SpikeInChannelNumber]++;
                }
            }

            //////////////////////////////////////////////////////////////////////// 計算 ////////////////////////////////////////////////////////////////////////
            int[] rec = new int[500];
            // Slot 0 is never filled, so windows with no spikes do not appear in the averaged
            // curve.
            for (i = 0; i <= 400; i++) rec[i] = 0;
            // The histogram is averaged over the inclusive trial count TrialFrom..TrialTo.
            int Amin = FileBuffer.TrialTo - FileBuffer.TrialFrom + 1;
            if (Amin == 0) Amin = 1;
            for (i = 1; i <= 400; i++)
            {
                for (j = 0; j < FileBuffer.TrialNumbers; j++)
                {
                    rec[i] = rec[i] + FileBuffer.frequencyPower[j][i];
                }
                // This is integer division; for example, 7 windows summed over 2 trials average to
                // 3.
                rec[i] = rec[i] / Amin;
            }

            ////////////////////////////////////////繪画 //
            int maxf = 0;
            int maxn = 0;
            int minS = 1000;
            int minSn = 0;
            int RelaFrom = 0, RelaTo = 0, RelaFound = 0;
            // maxf sets the vertical scale. The first and last nonzero slots are found here, but
            // they are replaced below by FreqFrom and FreqTo.
            for (i = FreqFrom; i <= FreqTo; i++)
            {
                if (rec[i] != 0 && RelaFound == 0)
                {
                    RelaFrom = i;
                    RelaFound = 1;
                }
                if (rec[i] != 0) RelaTo = i;
                if (rec[i] > maxf)
                {
                    maxf = rec[i];
                    maxn = i;
                }
                if (rec[i] < minS)
                {
                    minS = rec[i];
                    minSn = i;
                }
            }

            RelaFrom = FreqFrom;
            RelaTo = FreqTo ;

            double rat = 1;
            rat = (double)maxf / (double)(Height-30);
            if (rat == 0) rat = 1;
            Graphics g = Graphics.FromImage(b);
            if (FileBuffer.SimplePSTH == 0) g.Clear(Color.FromArgb(128, 128, 128));
            else g.Clear(Color.FromArgb(255, 255, 255));
            g.DrawLine(new Pen(Color.Black), 29, Height - 20 + 3, 1000, Height - 20 + 3);
            g.DrawLine(new Pen(Color.Black), 29, 1, 29, Height - 20 + 3);

            // The horizontal scale spreads FreqTo - FreqFrom + 1 slots over 850 pixels. For
            // example, FreqFrom 0 and FreqTo 49 give 17 pixels per slot and a number every 2 slots
            // (t1 = 50 / 20). A tick falls on every slot, since t2 rounds to 0 and is raised to 1;
            // ranges under 20 or 100 also label or tick every slot.
            double rat6 = 850.0 / (RelaTo - RelaFrom + 1);
            if (rat6 == 0) rat6 = 1;
            int t1 = (RelaTo - RelaFrom + 1) / 20;
            int t2 = (RelaTo - RelaFrom + 1) / 100;
            if (t1 == 0) t1 = 1;
            if (t2 == 0) t2 = 1;
            for (i = 0; i <= RelaTo - RelaFrom + 1; i++)
            {
                if ((i % t2 == 0) || (RelaTo - RelaFrom < 100)) g.DrawLine(new Pen(Color.Black), 29 + 2 + (int)(i * rat6), Height - 20, 29 + 2 + (int)(i * rat6), Height - 20 + 3);
                if ((i % t1 == 0) || (RelaTo - RelaFrom < 20))
                {
                    g.DrawString(WSI.ConverToString(i + RelaFrom, 0), new System.Drawing.Font("Microsoft Sans Serif", (float)8), 
                        new System.Drawing.SolidBrush(Color.Black), (float)((int)(i * rat6) + 29), (float)(Height - 20 + 3 + 7 - 3));
                        g.DrawLine(new Pen(Color.Black), 29 + 2 + (int)(i * rat6), Height - 20 + 3 - 6, 29 + 2 + (int)(i * rat6), Height  - 20 + 3 );
                }
            }
            g.DrawString("(HZ)", new System.Drawing.Font("Microsoft Sans Serif", (float)7), 
                new System.Drawing.SolidBrush(Color.Black), (float)(27 + (int)((i + 1) * rat6)), Height - 20 + 3);
            g.DrawString("Time:" + Convert.ToString(Timefrom) + " - " + Convert.ToString(this.TimeTo) + " (ms)", 
                new System.Drawing.Font("Microsoft Sans Serif", (float)7), new System.Drawing.SolidBrush(Color.Black), (float)(Width / 2), 5);
            int mark = 0, step = 15, MarkData = 1;
            // 26 grid marks 15 pixels apart, each labelled with the value it represents, i × 15 ×
            // rat.
            for (i = 0; i <= 25; i++)
            {
                mark = (int)(Height - 17 - i * step);
                MarkData = (int)(i * step * rat);
                g.DrawString(Convert.ToString(MarkData), new System.Drawing.Font("Microsoft Sans Serif", (float)8), 
                    new System.Drawing.SolidBrush(Color.Black), (float)2, (float)mark - 3);
                if (FileBuffer.SimplePSTH == 0) g.DrawLine(new Pen(Color.Black), 29, mark, 1000, mark);
                else g.DrawLine(new Pen(Color.Black), 29, mark, 27, mark);
            }
            mark = Height - 17 - 26 * step;
            g.DrawString("Power", new System.Drawing.Font("Microsoft Sans Serif", (float)7), 
                new System.Drawing.SolidBrush(Color.Black), (float)(31), (float)mark);
            int RelaXTop = 0;
            int RelaXBottom = 0;
            Color CurveColor = Color.Red;
            if (FileBuffer.SimplePSTH == 1) CurveColor = Color.Black;
            // The curve is drawn as connected segments from each frequency to the next. Previous
            // carries the previous point's height.
            int Previous = (int)(rec[RelaFrom] / rat), Next;
            for (i = 0; i < RelaTo - RelaFrom; i++)
            {
                Next = (int)(rec[i + 1 + RelaFrom] / rat);
                int ya = Height - 20 + 3 - Next;
                // A 1-pixel tick marks each point before the segment to the next point is drawn.
                g.DrawLine(new Pen(CurveColor), 29 + 2 + (int)(i * rat6), Height - 20 + 3 - Previous, 29 + 2 + (int)(i * rat6), Height - 20 + 3 - Previous + 1);
                g.DrawLine(new Pen(CurveColor), 29 + 2 + (int)(i * rat6), Height - 20 + 3 - Previous, 29 + 2 + (int)((i + 1) * rat6), Height - 20 + 3 - Next);
                Previous = Next;
            }
        }

        /// <summary>
        /// Builds a histogram of the gaps between spikes, in samples, over trials
        /// TrialFrom..TrialTo and samples Timefrom × 1000 to TimeTo × 1000. Slots ISIFrom..ISITo
        /// are then drawn as a line graph scaled so the tallest slot fills Height - 30 pixels.
        /// Times are long, so the × 1000 products cannot overflow int.
        /// </summary>
        public void ISIRefresh(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            int[,] Rast = new int[9, 1000];
            int i, j;
            int height = b.Height;
            int Width = b.Width;
            int RecoringTime = FileBuffer.RecoringTime;

            int BinSizeT = FileBuffer.BinSize;
            int PSTHLength = FileBuffer.RecoringTime;
            Array.Resize<int>(ref FileBuffer.ISI, 5000);
            for (i = 0; i < 5000; i++) FileBuffer.ISI[i] = 0;
            Graphics g = Graphics.FromImage(b);
            if (FileBuffer.SimplePSTH == 0) g.Clear(Color.FromArgb(128, 128, 128));
            else g.Clear(Color.FromArgb(255, 255, 255));
            long TimeFrom = Timefrom * 1000L;
            long TimeTo = this.TimeTo * 1000L;
            long TimeTotal = TimeTo - TimeFrom;
            int StepTime = 1000;
            //////////////////////////////////////////////////////////////////////// 計算 ////////////////////////////////////////////////////////////////
            long last = 0, Interval = 0;
            long m;
            for (i = FileBuffer.TrialFrom; i <= FileBuffer.TrialTo ; i++)//試行單位
            {
                // Each spike adds one to slot m - last. Intervals below 0, or of 5000 samples or
                // more, are not counted. For example, spikes at samples 120 and 145 add one to
                // ISI[25].
                for (m = TimeFrom; m < TimeTo; m++)
                {
                    if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[i][m]) > 0)
                    {                                                                                               //  Spikeあり
                        Interval = m - last;                                                                             //  Interval：spike間隔 
                        last = m;
                        if (Interval >= 0 && Interval < 5000) FileBuffer.ISI[(int)Interval]++;
                    }
                }
            }
            #region 最大最小
            int MaxNumber = 0;
            double rat = 1;
            double rat2 = 0, TAT = 0;
            // rat2 is the tallest slot in ISIFrom..ISITo, and that range must lie within 0..4999.
            for (i = ISIFrom; i <= ISITo; i++)
            {
                if (rat2 < FileBuffer.ISI[i])
                {
                    rat2 = FileBuffer.ISI[i];
                    MaxNumber = i;
                }
                if (FileBuffer.ISI[i] == 0) TAT = i;
            }
            rat = (double)rat2 / (double)(height - 30);
            if (rat == 0) rat = 1;
            double ssh;
            // 900 pixels are shared by the slots of the range; for example, ISIFrom 0 and ISITo 99
            // give 9 pixels per slot.
            ssh = 900.0 / (ISITo - ISIFrom + 1);
            if (ssh == 0) ssh = 1;
            #endregion

            g.DrawLine(new Pen(Color.Black), 29, height - 17, 1000, height - 17);
            g.DrawLine(new Pen(Color.Black), 29, 1, 29, height - 17);

            // t1 and t2 space the number labels and ticks to about 20 and 100 across the range.
            // Ranges under 20 or 100 label or tick every slot.
            int t1 = (ISITo - ISIFrom + 1) / 20;
            int t2 = (ISITo - ISIFrom + 1) / 100;
            if (t1 == 0) t1 = 1;
            if (t2 == 0) t2 = 1;
            for (i = 0; i <= ISITo - ISIFrom + 1; i++)
            {
                if (i % t2 == 0 || ISITo - ISIFrom < 100) g.DrawLine(new Pen(Color.Black), 29 + (int)(i * ssh), height - 17, 29 + (int)(i * ssh), height - 12);
                if (i % t1 == 0 || ISITo - ISIFrom < 20) g.DrawString(WSI.ConverToString(i + ISIFrom, 0), new System.Drawing.Font("Microsoft Sans Serif", (float)8), 
                    new System.Drawing.SolidBrush(Color.Black), (float)((int)(i * ssh) + 28), (float)(height - 11));
            }
            int b1;
            int c = 0;
            int c0 = 15;
            b1 = 1;
            for (j = 0; j <= 25; j++)
            {
                c = height - 34 - j * c0;
                b1 = (int)((j + 1) * c0 * rat);
                g.DrawString(Convert.ToString(b1), new System.Drawing.Font("Microsoft Sans Serif", (float)8), 
                    new System.Drawing.SolidBrush(Color.Black), (float)2, (float)c - 3);
                if (FileBuffer.SimplePSTH == 0) g.DrawLine(new Pen(Color.Black), 29, c, 1000, c);
                else g.DrawLine(new Pen(Color.Black), 29, c, 27, c);
            }

            int ya = 0;
            // A single-slot range is widened to 11 slots in the field itself, after the axis was
            // already drawn with the narrow scale, so later calls keep the wider range.
            if (ISITo - ISIFrom == 0) ISITo = ISIFrom + 10;
            Color CurveColor = Color.Red;
            if (FileBuffer.SimplePSTH == 1) CurveColor = Color.Black;
            // The curve's baseline is height - 17. Each step draws a 1-pixel tick at the current
            // point and a segment to the next point.
            int Previous = (int)(FileBuffer.ISI[ISIFrom] / rat), Next;
            for (i = 0 ; i < ISITo - ISIFrom ; i++)
            {
                Next = (int)(FileBuffer.ISI[i + 1 + ISIFrom] / rat);
                int yb = height - 20 + 3 - Next;
                g.DrawLine(new Pen(CurveColor), 29 + (int)(i * ssh), height - 17 - Previous, 29 + (int)(i * ssh), height - 17 - Previous + 1);
                g.DrawLine(new Pen(CurveColor), 29 + (int)(i * ssh), height - 17 - Previous, 29 + (int)((i + 1) * ssh), height - 17 - Next);
                Previous = Next;
            }

        }


        /// <summary>
        /// Draws a 50-pixel horizontal grey line and a vertical grey line, meeting at x = 90, 5
        /// pixels above the bottom edge; the computed width is replaced by 90.
        /// </summary>
        private void DrawScale(ref Bitmap b)
        {
            int width;
            int height;
            double dDelta;
            string sUnit = "";
            string sValue = "";

            Graphics g = Graphics.FromImage(b);
            height = b.Height - 5;
            width = b.Width - 5 ;
            width = 90;
            g.DrawLine(new Pen(Color.FromArgb(60,60,60)), width, height, width + 50, height);
            g.DrawLine(new Pen(Color.FromArgb(60,60,60)), width, height, width , 10);

        }
        /// <summary>
        /// Derives a threshold from the baseline bins 0..SpanActivity - 1 of PSTH and computes
        /// statistics over bins BinFrom..BinTo - 1. It then finds the latency from the end of the
        /// baseline to the first bin beyond the threshold and writes everything into PSTHResult.
        /// psth must have run first.
        /// </summary>
        public void StandardAnalysis(ref SpikeFileBuffer FileBuffer)
        {
            int r;
            int PSTHLength = FileBuffer.PSTH.Length;
            int mini = 10000;
            int kmax = 0;
            double temp = 0;
            double h0 = 0, h1 = 0, hS = 0, hVar = 0, H3 = 0, hMe = 0;
            double sub = 0;
            double SpikeActivity = 0;

            SpikeActivity = FileBuffer.SpanActivity;
            // The baseline length is clamped to 1..RecoringTime / BinSize, and the clamped value
            // is written back to SpanActivity.
            if (SpikeActivity > FileBuffer.RecoringTime / FileBuffer.BinSize)
            {
                SpikeActivity = FileBuffer.RecoringTime / FileBuffer.BinSize;
                FileBuffer.SpanActivity = (int)SpikeActivity;
            }
            if (SpikeActivity <= 0)
            {
                SpikeActivity = 1;
                FileBuffer.SpanActivity = 1;
            }
            int SpikeActivityS = (int)SpikeActivity;
            hS = 0;
            h0 = 0;
            h1 = 0;
            H3 = 0;
            for (r = 0; r < SpikeActivity; r++) 
            {
                temp = FileBuffer.PSTH[r];
                h0 = h0 + temp;
                h1 = h1 + temp * temp;
            }
            // The baseline uses the population variance, dividing by the bin count. For example,
            // bins 2, 4, 4, 4, 5, 5, 7, 9 give mean 5, variance 4 and SD 2, so the threshold is 9
            // for Dirction 0 and 1 otherwise.
            hMe = h0 / SpikeActivity;
            for (r = 0; r < SpikeActivity; r++)
            {
                hVar = hVar + Math.Pow( FileBuffer.PSTH[r] - hMe, 2);
            }
            hVar = hVar / SpikeActivity;
            H3 = Math.Pow(hVar, 0.5);
            hS = H3 / Math.Pow(SpikeActivity, 0.5);
            double S1, S2;
            S1 = hMe + 2 * H3;
            S2 = hMe - 2 * H3;
            if (FileBuffer.Dirction == 0) FileBuffer.Threshold = Math.Round(S1, 2);
            else FileBuffer.Threshold = Math.Round(S2, 2);
            // The analysis window reuses SpikeActivity as its bin count, BinTo - BinFrom.
            SpikeActivity = FileBuffer.BinTo - FileBuffer.BinFrom ;
            h0 = 0;
            h1 = 0;
            for (r = FileBuffer.BinFrom; r < FileBuffer.BinTo; r++) 
            {
                if (FileBuffer.PSTH[r] > kmax) kmax = FileBuffer.PSTH[r];
                if (FileBuffer.PSTH[r] < mini) mini = FileBuffer.PSTH[r];
                temp = FileBuffer.PSTH[r];
                h0 = h0 + temp;
                h1 = h1 + temp * temp;
            }
            FileBuffer.Maximum = kmax;
            FileBuffer.Minimum = mini;


            sub = h0;
            sub = sub / SpikeActivity;
            // The window SD uses the sample form, dividing by count - 1. For example, bins 10, 20,
            // 30 give sum 60, squares 1400, variance (1400 - 1200) / 2 = 100 and SD 10; the mean
            // of 20 over 4 trials gives SpikeBin 5. A one-bin window divides by 0, which in double
            // arithmetic yields NaN or infinity rather than throwing.
            H3 = (h1 - h0 * h0 / SpikeActivity) / (SpikeActivity - 1);
            H3 = Math.Pow(H3, 0.5);
            hS = H3 / Math.Pow(SpikeActivity, 0.5);
            FileBuffer.SD = H3;
            FileBuffer.SpikeBin = sub / FileBuffer.TrialNumbers;
            int p = 0;
            int Found = 0;
            if (FileBuffer.Dirction == 0)
            {
                int r2;
                // The search starts at the first bin after the baseline. r2 is incremented once
                // more after the hit, so Latency is the hit index + 1 - SpanActivity; for example,
                // baseline 50 and a first bin above threshold at 62 give Latency 13. For Dirction
                // 0 BinTo itself is tested, while the other branch stops before it.
                for (r2 = SpikeActivityS; r2 <= FileBuffer.BinTo && Found == 0; r2++)
                {
                    if (FileBuffer.PSTH[r2] > FileBuffer.Threshold) Found = 1;
                }
                if (Found == 1)
                {
                    FileBuffer.Latency = r2 - SpikeActivityS;
                    p = 1;
                }
                Found = 0;
            }
            else
            {
                int r2;
                for (r2 = SpikeActivityS; r2 < FileBuffer.BinTo && Found == 0; r2++)
                {
                    if (FileBuffer.PSTH[r2] < FileBuffer.Threshold) Found = 1;
                }
                if (Found == 1)
                {
                    FileBuffer.Latency = r2 - SpikeActivityS;
                    p = 1;
                }
            }
            // Without a hit, Latency keeps its earlier value and is reported with show mode 2
            // instead of 1.
            if (p == 1) FileBuffer.Latency = Math.Round(FileBuffer.Latency, 2);
            int y = 0;

            TakeResult(ref y, 0, 0, "Recorded Parameters:", "", 0);
            TakeResult(ref y, FileBuffer.TrialPeriod, 1, "  \r\n    Trial period(ms): ", "Trial period(ms)", 0);                                  
            TakeResult(ref y, FileBuffer.RecoringTime, 1, "  \r\n    Recording Time(ms): ", "Recording Time(ms)", 0);                               
            TakeResult(ref y, FileBuffer.TrialNumbers, 1, "  \r\n    Trial Numbers: ", "Trial Numbers", 0);                                           
            TakeResult(ref y, 0, 0, "\r\nStandard PSTH Analysis:", "", 0);                                                                          
            TakeResult(ref y, FileBuffer.SD, 1, "  \r\n   Standard Dev.: ", "Standard Dev.", 1);                                                    
            FileBuffer.TotalSpikeCount = 0;
            // CountSpikes takes sample indexes, so bins are multiplied by BinSize. It reads the
            // class field, not this method's argument.
            for (int x = FileBuffer.TrialFrom; x <= FileBuffer.TrialTo; x++)
            {
                FileBuffer.TotalSpikeCount = FileBuffer.TotalSpikeCount + this.CountSpikes(FileBuffer.CurrentChannelNumber, x, FileBuffer.BinFrom * FileBuffer.BinSize, FileBuffer.BinTo * FileBuffer.BinSize);
            }
            TakeResult(ref y, FileBuffer.TotalSpikeCount, 1, "  \r\n   Total Spike: ", "Total Spike", 1);                                        
            TakeResult(ref y, FileBuffer.SpikeBin, 1, "  \r\n   Avrage Spike/Bin: ", "Avrage Spike/Bin", 1);                                       
            // For example, SpikeBin 0.5 with BinSize 10 gives 50.
            TakeResult(ref y, (FileBuffer.SpikeBin * 1000) / FileBuffer.BinSize, 1, "  \r\n   Avrage Spike/Sec: ", "Avrage Spike/Sec", 1);             
            if (p == 1)
                TakeResult(ref y, FileBuffer.Latency, 1, "  \r\n   latency (Bin): ", "latency", 1);                                               
            else
                TakeResult(ref y, FileBuffer.Latency, 2, "  \r\n   latency (Bin): ", "latency", 1);                                               
            TakeResult(ref y, Math.Round(FileBuffer.Threshold,2), 1, "  \r\n   Threshold: ", "Threshold", 1);                                  
            TakeResult(ref y, FileBuffer.Minimum, 1, "  \r\n   Minimum  Spike/Bin: ", "Minimum  Spike/Bin", 1);                                 
            TakeResult(ref y, FileBuffer.Maximum, 1, "  \r\n   Maximum  Spike/Bin: ", "Maximum  Spike/Bin", 1);
            PSTHResultNumbers = y;
        }

        /// <summary>
        /// Counts samples y in [BinFrom, BinTo) of trial TrialNumber whose byte shares a bit with
        /// ChannelNumber; despite their names, the bounds are sample indexes. For example, bytes 1,
        /// 3, 2 with mask 1 give 2. It reads the class field FileBuffer.
        /// </summary>
        public int CountSpikes(int ChannelNumber, int TrialNumber, int BinFrom, int BinTo)
        {
            int ph = 0;
            for (int y = BinFrom; y < BinTo; y++)
            {
                if ((ChannelNumber & FileBuffer.Data[TrialNumber][y]) > 0) ph++;
            }
            return ph;
        }
        /// <summary>
        /// Sets a threshold from the per-sample counts in buf before stimulus sample T0 and finds
        /// the response latency. It then counts the spikes of every trial in fixed windows after
        /// T0: 0-20, 20-90, 90-300 and 300-800 samples, plus 0-800 and 90-800, labelled in ms. buf
        /// holds whatever the last loader or psth put there.
        /// </summary>
        public void SpinalAnalysis(ref SpikeFileBuffer FileBuffer, int T0)
        {
            int i;
            int[] Hikaku = new int[30];
            // Hikaku holds window edges as pairs: [0,1] for the total, then [2,3], [4,5], [6,7]
            // and [8,9] for the four bands.
            Hikaku[0] = T0;
            Hikaku[1] = T0 + 800;
            Hikaku[2] = T0;
            Hikaku[3] = T0 + 20;
            Hikaku[4] = T0 + 20;
            Hikaku[5] = T0 + 90;
            Hikaku[6] = T0 + 90;
            Hikaku[7] = T0 + 300;
            Hikaku[8] = T0 + 300;
            Hikaku[9] = T0 + 800;
            double temp, hS, hS2, hVar, hMe;
            double h0, h1;
            double limit = Hikaku[0];
            h0 = 0;
            h1 = 0;
            hMe = 0;
            hS = 0;
            for (i = 0; i < limit; i++)
            {
                temp = FileBuffer.buf[i];
                h0 = h0 + temp;
                h1 = h1 + temp * temp;
            }
            hS2 = h0;
            hS2 = hS2 / limit;
            // The baseline SD uses the sample form over limit = T0 samples, so T0 must be at least
            // 2 for a finite threshold of mean + 2 SD.
            hVar = (h1 - (h0 * h0 / limit)) / (limit - 1);
            hVar = Math.Pow(hVar, 0.5);
            hS = hVar / Math.Pow(limit, 0.5);
            double Th = hS2 + 2 * hVar;
            int Found = 0;
            ////////////////////////////////////////////////////////////////////////////// Elec Stim Latency

            for (i = Hikaku[0]; i < Hikaku[1] && Found == 0; i++)
            {
                if (FileBuffer.buf[i] >= Th && FileBuffer.buf[i + 1] >= Th) Found = 1;
            }
            if (Found == 1) FileBuffer.ElecStimLatency = i - Hikaku[0];
            else FileBuffer.ElecStimLatency = 0;
            Found = 0;
            // The input count comes from trial 0 only, samples T0 + 90 to T0 + 800.
            int InputSpikeCount = CountSpikes(FileBuffer.CurrentChannelNumber, 0, Hikaku[0] + 90, Hikaku[0] + 800);
            FileBuffer.TotalCFiberSpikeCount = 0;
            FileBuffer.TotalSpikeCount = 0;
            FileBuffer.ABetaSpikeCount = 0;
            FileBuffer.ADeltaSpikeCount = 0;
            FileBuffer.CFiberSpikeCount = 0;
            FileBuffer.PostDischargeSpikeCount = 0;
            for (i = 0; i < FileBuffer.TrialNumbers; i++)
            {
                FileBuffer.TotalCFiberSpikeCount = FileBuffer.TotalCFiberSpikeCount + CountSpikes(FileBuffer.CurrentChannelNumber, i, Hikaku[0] + 90, Hikaku[1]);
                FileBuffer.TotalSpikeCount = FileBuffer.TotalSpikeCount + CountSpikes(FileBuffer.CurrentChannelNumber, i, Hikaku[0], Hikaku[1]);
                FileBuffer.ABetaSpikeCount = FileBuffer.ABetaSpikeCount + CountSpikes(FileBuffer.CurrentChannelNumber, i, Hikaku[2], Hikaku[3]);
                FileBuffer.ADeltaSpikeCount = FileBuffer.ADeltaSpikeCount + CountSpikes(FileBuffer.CurrentChannelNumber, i, Hikaku[4], Hikaku[5]);
                FileBuffer.CFiberSpikeCount = FileBuffer.CFiberSpikeCount + CountSpikes(FileBuffer.CurrentChannelNumber, i, Hikaku[6], Hikaku[7]);
                FileBuffer.PostDischargeSpikeCount = FileBuffer.PostDischargeSpikeCount + CountSpikes(FileBuffer.CurrentChannelNumber, i, Hikaku[8], Hikaku[9]);
            }
            FileBuffer.InputSpikeCount = InputSpikeCount;
            // For example, 3 trials with a trial 0 input of 10 and a total C-fiber count of 45
            // give WindUp 45 - 30 = 15.
            FileBuffer.WindUp = FileBuffer.TotalCFiberSpikeCount - InputSpikeCount * FileBuffer.TrialNumbers;

            int MaxLinN = 0;
            TakeResult(ref MaxLinN, 0, 0, "Recorded Parameters:", "", 0);
            TakeResult(ref MaxLinN, FileBuffer.TrialPeriod, 1, "  \r\n    Trial period(ms): ", "Trial period(ms)", 0);
            TakeResult(ref MaxLinN, FileBuffer.RecoringTime, 1, "  \r\n    Recording Time(ms): ", "Recording Time(ms)", 0);
            TakeResult(ref MaxLinN, FileBuffer.TrialNumbers, 1, "  \r\n    Trial Numbers: ", "Trial Numbers", 0);
            TakeResult(ref MaxLinN, 0, 0, "\r\nSpinal PSTH Analysis:", "", 0);
            TakeResult(ref MaxLinN, FileBuffer.ElecStimLatency, 1, "\r\n   Latency: ", "Latency", 1);
            TakeResult(ref MaxLinN, FileBuffer.TotalSpikeCount, 1, "\r\n    Total spike count(0ms - 800ms): ", "Total spike count(0ms - 800ms)", 1);
            TakeResult(ref MaxLinN, FileBuffer.ABetaSpikeCount, 1, "\r\n    A.Beta spike count(0ms - 20ms): ", "A.Beta spike count", 1);
            TakeResult(ref MaxLinN, FileBuffer.ADeltaSpikeCount, 1, "\r\n    A.Delta spike count(20ms - 90ms): ", "A.Delta spike count", 1);
            TakeResult(ref MaxLinN, FileBuffer.CFiberSpikeCount, 1, "\r\n    C Fiber spike count(90ms - 300ms): ", "C Fiber spike count", 1);
            TakeResult(ref MaxLinN, FileBuffer.PostDischargeSpikeCount, 1, "\r\n    Post-Discharge spike count(300ms - 800ms): ", "Post-Discharge spike count(300ms - 800ms)", 1);
            TakeResult(ref MaxLinN, FileBuffer.InputSpikeCount, 1, "\r\n    Input spike count: ", "Input spike count", 1);
            TakeResult(ref MaxLinN, FileBuffer.TotalCFiberSpikeCount, 1, "\r\n    Total C Fiber spike count(90ms - 800ms): ", "Total C Fiber spike count(90ms - 800ms)", 1);
            TakeResult(ref MaxLinN, FileBuffer.WindUp, 1, "\r\n    Wind Up: ", "Wind Up", 1);
            TakeResult(ref MaxLinN, 0, 0, "\r\n  Each Trial C Fiber Spike Counts:\r\n", "", 0);
            // Each trial's 90-800 count is stored and listed, the first without a comma prefix and
            // the rest with one.
            Array.Resize<int>(ref FileBuffer.SpikeCount, FileBuffer.TrialNumbers + 1);
            for (i = 0; i < FileBuffer.TrialNumbers; i++)
            {
                FileBuffer.SpikeCount[i] = CountSpikes(FileBuffer.CurrentChannelNumber, i, Hikaku[0] + 90, Hikaku[0] + 800);
                if (i == 0) TakeResult(ref MaxLinN, FileBuffer.SpikeCount[i], 1, "", "Trial" + Convert.ToString(i + 1), 1);
                else TakeResult(ref MaxLinN, FileBuffer.SpikeCount[i], 1, ",", "Trial" + Convert.ToString(i + 1), 1);
            }
            PSTHResultNumbers = MaxLinN;
        }

        /// <summary>
        /// Stores one result at slot n and advances n. Once n reaches the table length, the call
        /// does nothing and n stays where it is; StringData is left as it was.
        /// </summary>
        public void TakeResult(ref int n, double Data, int DataShowMode, String Text, String SaveText, int SaveMode)  //データを表示部に登録する
        {
            if (n < PSTHResult.Length)
            {
                PSTHResult[n].Text = Text;

                PSTHResult[n].Data = Data;

                PSTHResult[n].SaveText = SaveText;
                PSTHResult[n].Save = SaveMode;
                PSTHResult[n].Show = DataShowMode;
                n = n + 1;
            }
        }


        /// <summary>
        /// Splits the PSTH into repeated event windows: event i sums T1 bins starting at bin T0 + i
        /// × T2. A T2 of 0 is treated as 1, and the event count is (RecoringTime / BinSize - T0) /
        /// T2. For example, 1000 bins with T0 100, T1 50 and T2 200 give 4 events, and event 2 sums
        /// bins 500..549. Bins past the PSTH end are skipped, and psth must run first.
        /// </summary>
        public void MultiEventAnalysis(ref SpikeFileBuffer FileBuffer, int T0,int T1,int T2)
        {
            int i,j;
            int[] Candidate = new int[1000];
            int[] Hikaku = new int[30];
            Hikaku[0] = T0;
            Hikaku[1] = T1;
            Hikaku[2] = T2;
            Hikaku[3] = FileBuffer.RecoringTime / FileBuffer.BinSize;
            if (Hikaku[2] == 0) Hikaku[2] = 1;

            int Events;
            Events = (Hikaku[3] - Hikaku[0]) / Hikaku[2];
            // A T0 beyond the last bin makes Events negative, and Array.Resize throws.
            Array.Resize<int>(ref FileBuffer.SingleTrialSpikeCounts, Events);
            for (i = 0; i < Events; i++) FileBuffer.SingleTrialSpikeCounts[i] = 0;
            int acct = 0;
            for (i = 0; i < Events; i++)
            {
                for (j = 0; j < Hikaku[1]; j++)
                {
                    acct = j + i * Hikaku[2] + Hikaku[0];
                    if (acct < FileBuffer.PSTH.Length) FileBuffer.SingleTrialSpikeCounts[i] = FileBuffer.SingleTrialSpikeCounts[i] + FileBuffer.PSTH[acct];
                }
            }
            int y = 0;

            TakeResult(ref y, 0, 0, "Recorded Parameters:", "", 0);
            TakeResult(ref y, FileBuffer.TrialPeriod, 1, "  \r\n    Trial period(ms): ", "Trial period(ms)", 0);                                  
            TakeResult(ref y, FileBuffer.RecoringTime, 1, "  \r\n    Recording Time(ms): ", "Recording Time(ms)", 0);                               
            TakeResult(ref y, FileBuffer.TrialNumbers, 1, "  \r\n    Trial Numbers: ", "Trial Numbers", 0);                                           
            TakeResult(ref y, 0, 0, "\r\nMultiEvent PSTH Analysis: \r\n Spike Count ", "", 0);
            string SaveText;
            SaveText = "" ;
            // Results are named N1, N2 and so on, and every entry after the first is comma
            // separated.
            for (i = 0; i < FileBuffer.SingleTrialSpikeCounts.Length; i++)
            {

                SaveText = "N" + Convert.ToString(i + 1);
                if (i == 0) TakeResult(ref y, FileBuffer.SingleTrialSpikeCounts[i], 1, "", SaveText, 1); else
                {
                    TakeResult(ref y, FileBuffer.SingleTrialSpikeCounts[i], 1, ",", SaveText, 1);
                }
            }
            PSTHResultNumbers = y;

        }
    }
}
