/*
 * Builds the input files the tests feed to the program and reads one back. Protocol writes a
 * protocol file in the layout the Protocol window reads. Frames writes a raw two-channel ADC file
 * and points the FTD2XX_DATA environment variable at it. Trace turns a saved file back into 32-bit
 * samples.
 */
using System;
using System.IO;
using System.Linq;

namespace NorneTro.Tests
{
    static class Files
    {
        /// <summary>
        /// A protocol file laid out as the Protocol window saves it: version 1 (SimpleSave) has
        /// five routing words, versions 3 and 4 (SimpleSaveVer3, AdvancedSave) four.
        /// </summary>
        public static string Protocol(string FileName, uint RecordingTime, uint TrialPeriod, uint TrialNumbers, int Version = 1)
        {
            // The layout is a 12-byte header (the "SBC " tag, the int 5 and the version), then 24
            // pattern words holding 1 to 24, then the routing words plus two zero words, then
            // recording time, trial period and trial count followed by eight zero words.
            using (BinaryWriter w = new BinaryWriter(File.Create(FileName)))
            {
                w.Write("SBC ".ToCharArray());
                w.Write(5);
                w.Write(Version);
                for (uint i = 0; i < 24; i++) w.Write(i + 1);
                for (int i = 0; i < (Version == 1 ? 5 : 4) + 2; i++) w.Write(0u);
                foreach (uint Word in new uint[] { RecordingTime, TrialPeriod, TrialNumbers, 0, 0, 0, 0, 0, 0, 0, 0 }) w.Write(Word);
            }
            return FileName;
        }

        /// <summary>
        /// ADC frames for the board's stand-in (channel 0, channel 1), named by FTD2XX_DATA.
        /// </summary>
        public static short[][] Frames(string Folder, int Count, Func<int, int> Channel0, Func<int, int> Channel1)
        {
            short[][] Channel = { new short[Count], new short[Count] };
            string FileName = Path.Combine(Folder, "adc.bin");
            using (BinaryWriter w = new BinaryWriter(File.Create(FileName)))
            {
                // Each frame writes channel 0 and then channel 1 as 16-bit values, so the two
                // channels interleave in the file.
                for (int f = 0; f < Count; f++)
                {
                    Channel[0][f] = (short)Channel0(f);
                    Channel[1][f] = (short)Channel1(f);
                    w.Write(Channel[0][f]);
                    w.Write(Channel[1][f]);
                }
            }
            Environment.SetEnvironmentVariable("FTD2XX_DATA", FileName);
            return Channel;
        }

        public static int[] Trace(string FileName)
        {
            byte[] Bytes = File.ReadAllBytes(FileName);
            int[] Samples = new int[Bytes.Length / 4];
            // Any bytes beyond the last whole multiple of four are dropped.
            Buffer.BlockCopy(Bytes, 0, Samples, 0, Samples.Length * 4);
            return Samples;
        }
    }
}
