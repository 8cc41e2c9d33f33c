/*
 * Turns per-sample spike counts into a binned histogram, draws that histogram onto a bitmap, and
 * produces text reports of spike counts in fixed or caller-given time windows. All state lives in
 * one SpikeFileBuffer struct that every method takes by ref, so its results are written back into
 * the caller's copy. psth must run before DrawPSTH and NaturalStimulationAnalysis, because both
 * read the PSTH array that it fills. ElectricalStimulationAnalysis reads buf and the per-trial
 * SpikeCount array directly, and it sets the latency, window counts and wind-up fields.
 */
using System;
using System.Drawing;

namespace NorneTro
{
    public class WSI
    {
        #region “CIAœ]
        /// <summary>
        /// Truncates toward zero rather than rounding, by scaling, casting to Int32 and scaling
        /// back: n = 3.14159 with digit = 2 gives 314.159, then 314, then 3.14, and -2.567 with
        /// digit 1 gives -2.5.
        /// </summary>
        public static string ConverToString(double n, int digit)
        {
            double z = Math.Pow(10.0, digit);
            double w = n * z;
            Int32 s = (Int32)w;
            w = s / z;

            return w.ToString();
        }
        #endregion

        #region SD
        /// <summary>
        /// Sums each run of BinSize consecutive buf entries into one PSTH entry, so PSTH[i] holds
        /// buf[i*Bin] through buf[i*Bin + Bin - 1]. With RecoringTime 1000 and BinSize 10,
        /// PSTH[0..99] are filled and the rest stay zero. Integer division means a BinSize of zero
        /// throws DivideByZeroException.
        /// </summary>
        public static void psth(ref SpikeFileBuffer FileBuffer)
        {
            int i, j;
            int RecTime;
            int Bin;

            RecTime = FileBuffer.RecoringTime;
            Bin = FileBuffer.BinSize;

            // The array is sized to RecTime + 1 rather than RecTime / Bin, so entries past the
            // last whole bin remain zero and are still counted in PSTH.Length by DrawPSTH.
            Array.Resize<Int32>(ref FileBuffer.PSTH, RecTime + 1);

            // Resizing keeps old values, so the array is cleared before the += accumulation below.
            for (i = 0; i < RecTime + 1; i++)
                FileBuffer.PSTH[i] = 0;

            for (i = 0; i < RecTime / Bin; i++)
                for (j = 0; j < Bin; j++)
                    FileBuffer.PSTH[i] += FileBuffer.buf[i * Bin + j];


        }

        #region DrawPSTH(“““Ò‚Ì•`‰æ)
        /// <summary>
        /// Draws one column per bin starting at x = 50, upward from a baseline at height - 20, with
        /// a bar length of PSTH[BinFrom + i] times Scale. It stops at the bitmap width or the end
        /// of PSTH, whichever comes first. It disposes its Graphics but writes into the bitmap the
        /// caller owns.
        /// </summary>
        public static void DrawPSTH(ref System.Drawing.Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            Graphics g = Graphics.FromImage(b);
            int i;
            int psthLength = FileBuffer.PSTH.Length;
            int height = b.Height - 5; // height: ƒwƒbƒ_1‚ªs‚Ì‚‚³


            #region Simple <-> Complex


            // A SimplePSTH of zero selects a grey background, red bars and a grid line at every
            // axis tick. Any other value selects white, black bars and only the baseline line.
            if (FileBuffer.SimplePSTH == 0)
            {
                g.Clear(Color.FromArgb(128, 128, 128));
                for (i = 0; i < b.Width && i < psthLength - FileBuffer.BinFrom; i++)
                {
                    g.DrawLine(new Pen(Color.Red), i + 50, height - 20, i + 50, height - 20 - FileBuffer.PSTH[i + FileBuffer.BinFrom] * (float)FileBuffer.Scale);
                }


                #region ”’lÅ‚«o‚µ

                // Ticks are stepped in tenth-pixels, and each label divides the pixel offset by
                // Scale to give a count. With height 300 the step is 285, so ticks sit at 0, 28,
                // 57 and so on pixels up. With Scale 1 they read 0, 28.5 and 57.
                for (i = 0; i < height * 10; i += height + 5 - 20)
                {
                    g.DrawLine(new Pen(Color.Black), 49, height - i / 10 + 1 - 20, 1000, height - i / 10 + 1 - 20);

                    // Å‚«o‚µ•¶Žš—ñ
                    g.DrawString(ConverToString(i * 0.1 / (float)FileBuffer.Scale, 2), new Font("Microsoft Sans Serif", 10), new SolidBrush(Color.FromArgb(0, 0, 0)), 5, height - i / 10 - 30);

                }

                g.DrawLine(new Pen(Color.Black), 49, 0, 49, height - 20);
                #endregion


                #region ŽžŠÔŽ²
                // Because one column is one bin, each 100-pixel tick spans 100 bins. Its label is
                // BinSize * (BinFrom + 100i) / 1000, so with BinSize 10 and BinFrom 0 the fourth
                // tick reads 3. Only the first label gets the S suffix.
                for (i = 0; i < 10; i++)
                {
                    g.DrawLine(new Pen(Color.Yellow), 50 + 100 * i, height - 18, 50 + 100 * i, height - 15);

                    if (i == 0)
                        g.DrawString(ConverToString((FileBuffer.BinSize * (FileBuffer.BinFrom + 100 * i)) / 1000.0, 3) + "S",
                            new Font("Microsoft Sans Serif", 10),
                            new SolidBrush(Color.FromArgb(0, 0, 0)),
                            i * 100 + 50,
                            height - 14
                            );
                    else
                        g.DrawString(ConverToString((FileBuffer.BinSize * (FileBuffer.BinFrom + 100 * i)) / 1000.0, 3) + "",
                            new Font("Microsoft Sans Serif", 10),
                            new SolidBrush(Color.FromArgb(0, 0, 0)),
                            i * 100 + 50,
                            height - 14
                            );
                }
                #endregion
            }
            else
            {
                g.Clear(Color.FromArgb(255, 255, 255));
                for (i = 0; i < b.Width && i < psthLength - FileBuffer.BinFrom; i++)
                {
                    g.DrawLine(new Pen(Color.Black), i + 50, height - 20, i + 50, height - 20 - FileBuffer.PSTH[i + FileBuffer.BinFrom] * (float)FileBuffer.Scale);
                }

                #region ”’lÅ‚«o‚µ
                for (i = 0; i < height * 10; i += height + 5 - 20)
                {
                    if (i == 0)
                        g.DrawLine(new Pen(Color.Black), 49, height - i / 10 + 1 - 20, 1000, height - i / 10 + 1 - 20);

                    g.DrawString(ConverToString(i * 0.1 / (float)FileBuffer.Scale, 2), new Font("Microsoft Sans Serif", 10), new SolidBrush(Color.FromArgb(0, 0, 0)), 5, height - i / 10 - 30);
                }
                g.DrawLine(new Pen(Color.Black), 49, 0, 49, height - 20);

                #endregion


                #region ŽžŠÔŽ²
                for (i = 0; i < 10; i++)
                {
                    g.DrawLine(new Pen(Color.Yellow), 50 + 100 * i, height - 18, 50 + 100 * i, height - 15);

                    if (i == 0)
                        g.DrawString(ConverToString((FileBuffer.BinSize * (FileBuffer.BinFrom + 100 * i)) / 1000.0, 3) + "S",
                            new Font("Microsoft Sans Serif", 10),
                            new SolidBrush(Color.FromArgb(0, 0, 0)),
                            i * 100 + 50,
                            height - 14
                            );
                    else
                        g.DrawString(ConverToString((FileBuffer.BinSize * (FileBuffer.BinFrom + 100 * i)) / 1000.0, 3) + "",
                            new Font("Microsoft Sans Serif", 10),
                            new SolidBrush(Color.FromArgb(0, 0, 0)),
                            i * 100 + 50,
                            height - 14
                            );

                }

                #endregion
            }


            // Latency is divided by BinScale on every call, so each redraw divides it again. Being
            // double arithmetic, a BinScale of zero yields infinity or NaN instead of throwing.
            FileBuffer.Latency = FileBuffer.Latency / FileBuffer.BinScale;
            g.Dispose();
            #endregion
        }
        #endregion
        #endregion


        /// <summary>
        /// Uses the first 200 entries of buf as a baseline. Derives a threshold from them, finds
        /// the first crossing after 200, and sums buf over four fixed windows. It then fills the
        /// latency and window fields and returns a text report.
        /// </summary>
        public static string ElectricalStimulationAnalysis(ref SpikeFileBuffer FileBuffer)
        {
            string res;
            int[] SpikeCount = new int[30];
            int[] St = new int[30];

            // Index pairs are [start, end) bounds. St[0] and St[1] bound the latency search, and
            // (2,3), (4,5), (6,7) and (8,9) give the windows 200–220, 220–290, 290–500 and
            // 500–1000.
            St[0] = 200;
            St[1] = 800;
            St[2] = 200;
            St[3] = 220;
            St[4] = 220;
            St[5] = 290;
            St[6] = 290;
            St[7] = 500;
            St[8] = 500;
            St[9] = 1000;

            /****** Using CF ,จ‚ËŠg‚°‚é ,A Beta ,A Delta 200ms ˆÈŠO********************/

            #region // ‹L˜ŽÒŠÔ‘S‘Ì‚é”“Á’è‚·‚é‚½‚ß
            int i;
            // The baseline mean and deviation come from buf[0] through buf[N - 1].
            double N = St[0];	//	—ÖŒW‚Ìlœ‚Ì”
            double x;
            double Sum = 0, SumOfSquares = 0, SD = 0, Variance, StandardError, Mean;

            // Whole-recording-time spike count is calculated because the distribution of spike shows various tendency even in resting condition depending on preparation.


            #region “™•ªU‚ð‹ó‚ß‚é 'Å‚«o‚µŽžŠÔŒo‰ß
            for (i = 0; i < N; i++)
            {
                x = FileBuffer.buf[i];
                Sum = Sum + x;
                SumOfSquares = SumOfSquares + x * x;
            }

            Mean = Sum / N;
            // This is the sample variance, sum(x^2) - sum(x)^2 / N over N - 1. For example, values
            // 0, 2, 4 give (20 - 12) / 2 = 4, so SD is 2.
            Variance = (SumOfSquares - (Sum * Sum) / N) / (N - 1);
            SD = Math.Pow(Variance, .5);

            StandardError = SD / Math.Pow(N, .5);

            #endregion
            #endregion

            // Threshold value is decided by the arthimetic mean plus doubled of the standard deviation.
            double Threshold = (Mean + 2 * SD);

            // The for loop still increments i after flag is set, so i ends one past the matching
            // index. A crossing at 250 and 251 gives i = 251 and a latency of 51. With no
            // crossing, the result is 600. Reading buf[i + 1] requires at least 801 entries.
            int flag = 0;
            // Deciding the first spike
            for (i = St[0]; i < St[1] && flag == 0; i++)
                if ((FileBuffer.buf[i] >= Threshold && FileBuffer.buf[i + 1] >= Threshold))
                    flag = 1;

            SpikeCount[0] = i - St[0];
            flag = 0;






            /****** Calculating the amount divided by each parzzle ********************/
            for (i = 1; i <= 4; i++)
            {
                // Window i uses St[2i] and St[2i+1], so indices 1–4 map to the four windows above.
                SpikeCount[i] = 0;
                for (int j = St[i * 2]; j < St[i * 2 + 1]; j++)
                {
                    SpikeCount[i] += FileBuffer.buf[j];
                }
            }


            // This total sums the caller-supplied per-trial counts, not buf, so SpikeCount must
            // hold at least TrialNumbers entries.
            FileBuffer.TotalCFiberSpikeCount = 0;
            for (int k = 0; k < FileBuffer.TrialNumbers; k++)
            {
                FileBuffer.TotalCFiberSpikeCount += FileBuffer.SpikeCount[k];
            }

            FileBuffer.ABetaSpikeCount = SpikeCount[1];
            FileBuffer.ADeltaSpikeCount = SpikeCount[2];
            FileBuffer.CFiberSpikeCount = SpikeCount[3];
            FileBuffer.PostDischargeSpikeCount = SpikeCount[4];
            FileBuffer.ElecStimLatency = SpikeCount[0];
            FileBuffer.InputSpikeCount = FileBuffer.SpikeCount[0] * FileBuffer.TrialNumbers;
            // Wind-up is the total minus what it would be if every trial matched the first. Trial
            // counts 5, 7 and 9 give a total of 21, an input of 15 and a wind-up of 6.
            FileBuffer.WindUp = FileBuffer.TotalCFiberSpikeCount - FileBuffer.SpikeCount[0] * FileBuffer.TrialNumbers;

            res = "Recorded Parameters:\r\n" +
                 "    Trial Period:" + System.Convert.ToString(FileBuffer.TrialPeriod) + "ms\r\n" +
                 "    Recording Time:" + System.Convert.ToString(FileBuffer.RecoringTime) + "ms\r\n" +
                 "    Trial Numbers:" + System.Convert.ToString(FileBuffer.TrialNumbers) + "\r\n" +
                 "\r\nElectrical Stimulation Analysis:\r\n" +
                   "    Latency= " + System.Convert.ToString(FileBuffer.ElecStimLatency) + "ms\r\n" +
                   "    Total spike count(200ms - 1000ms)= " + System.Convert.ToString(FileBuffer.TotalSpikeCount) + "\r\n" +
                   "    A.Beta spike count=" + System.Convert.ToString(SpikeCount[1]) + "\r\n" +
                   "    A.Delta spike count= " + System.Convert.ToString(SpikeCount[2]) + "\r\n" +
                   "    C Fiber spike count=" + System.Convert.ToString(SpikeCount[3]) + "\r\n" +
                   "    Post-Discharge spike count= " + System.Convert.ToString(SpikeCount[4]) + "\r\n" +
                   "    Input spike count= " + System.Convert.ToString(FileBuffer.InputSpikeCount) + "ms\r\n" +
                   "    Total C Fiber spike count(290ms - 1000ms)= " + System.Convert.ToString(FileBuffer.TotalCFiberSpikeCount) + "\r\n" +
                   "    Wind Up= " + System.Convert.ToString(FileBuffer.WindUp) + "\r\n" +
                   "    Each trial spike count=";

            // Each count is followed by a comma, including the last one.
            for (int k = 0; k < FileBuffer.TrialNumbers; k++)
            {
                res = res + System.Convert.ToString(FileBuffer.SpikeCount[k]) + ",";
            }
            return res;
        }

        #region ŽŸEAionic Stimulation Analysis(Using CF)
        /// <summary>
        /// Sums PSTH over nc windows of T1 entries. Window i starts at T0 + i*T2. With RecoringTime
        /// 60000, T0 10, T1 5 and T2 10, nc is 5, the first window is PSTH[10..14] and the last is
        /// PSTH[50..54]. T2 of zero throws DivideByZeroException, and a negative nc makes
        /// Array.Resize throw.
        /// </summary>
        public static string NaturalStimulationAnalysis(ref SpikeFileBuffer FileBuffer, int T0, int T1, int T2)
        {
            string res;
            int[] SpikeCount = new int[1000];
            int[] St = new int[30];

            St[0] = T0;
            St[1] = T1;
            St[2] = T2;

            // The upper limit is RecoringTime divided by 1000, and nc counts whole steps from T0
            // up to it.
            St[3] = FileBuffer.RecoringTime / 1000;
            int i, j;

            int nc = (St[3] - St[0]) / St[2];
            Array.Resize<Int32>(ref FileBuffer.NaturalStimulationAnalysisSpikeCounts, nc);

            for (i = 0; i < nc; i++)
                FileBuffer.NaturalStimulationAnalysisSpikeCounts[i] = 0;


            for (i = 0; i < nc; i++)
                for (j = 0; j < St[1]; j++)
                    FileBuffer.NaturalStimulationAnalysisSpikeCounts[i] += FileBuffer.PSTH[j + i * St[2] + St[0]];

            //Ä‹Ø‚èŽÌ‚Ä
            res = "Recorded Parameters:\r\n" +
                  "    Trial Period:" + System.Convert.ToString(FileBuffer.TrialPeriod) + "ms\r\n" +
                  "    Recording Time:" + System.Convert.ToString(FileBuffer.RecoringTime) + "ms\r\n" +
                    "    Trial Numbers:" + System.Convert.ToString(FileBuffer.TrialNumbers) + "\r\n" +
                    "\r\nNatural Stimulation Analysis:\r\n" +
                      "    Spike counts=";
            for (i = 0; i < FileBuffer.NaturalStimulationAnalysisSpikeCounts.Length; i++)
                res = res + System.Convert.ToString(FileBuffer.NaturalStimulationAnalysisSpikeCounts[i]) + ",";
            return res;

        }
        #endregion

        #region SpikeFileBufferŒ^
        /// <summary>
        /// Being a struct, an assignment copies the scalar fields but shares the buf, PSTH and
        /// SpikeCount arrays, which is why the methods take it by ref.
        /// </summary>
        public struct SpikeFileBuffer
        {

            public int TimeFrom;

            public int TimeTo;


            public int TrialPeriod;
            public int RecoringTime;
            public int TrialNumbers;

            public int CurrentChannelNumber;
            public int ChannelNumbers;

            public int FileOffset;
            public byte[] Enable;

            public int BinSize;

            /// <summary>
            /// Raw per-position counts that psth bins and ElectricalStimulationAnalysis reads
            /// directly.
            /// </summary>
            public int[] buf;
            public int[] PSTH;

            /// <summary>
            /// Pixels per count in DrawPSTH, used both for bar length and for dividing axis labels
            /// back into counts.
            /// </summary>
            public double Scale;

            /// <summary>
            /// The first PSTH index that DrawPSTH places at x = 50.
            /// </summary>
            public int BinFrom;
            public int BinTo;

            public int SpanActivity;
            public double SD;
            public double SpikeBin;
            public double Latency;

            public double Threshold;
            public double BinScale;

            public int SimplePSTH;

            public int Minimum;
            public int Maximum;

            public int EventNumbers;
            public string[] EventStr;




            #region $Œ»Ê—p•Ï”ŒQ

            /// <summary>
            /// Per-trial spike counts supplied by the caller. Entry 0 is the reference for
            /// InputSpikeCount and WindUp.
            /// </summary>
            public int[] SpikeCount;
            public int TotalSpikeCount;

            public int WindUp;
            public int InputSpikeCount;

            public int ABetaSpikeCount;
            public int ADeltaSpikeCount;
            public int CFiberSpikeCount;
            public int PostDischargeSpikeCount;
            public int TotalCFiberSpikeCount;
            public int ElecStimLatency;
            public int[] NaturalStimulationAnalysisSpikeCounts;
            #endregion
        }

        #endregion


    }
}
