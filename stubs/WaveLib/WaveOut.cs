// Stand-in for the sound card behind WaveLib's player, which is a device. A background thread
// asks the fill handler for one buffer per buffer's playing time, as a sound card would, until
// the player is disposed, and appends the filled bytes to the file named by WAVE_OUT, when set.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace WaveLib
{
    public class WaveFormat
    {
        public int nSamplesPerSec;
        public short wBitsPerSample;
        public short nChannels;
        public int nAvgBytesPerSec;

        public WaveFormat(int rate, int bits, int channels)
        {
            nSamplesPerSec = rate;
            wBitsPerSample = (short)bits;
            nChannels = (short)channels;
            nAvgBytesPerSec = rate * bits / 8 * channels;
        }
    }

    public class WaveOutPlayer : IDisposable
    {
        private readonly Thread Player;
        private volatile bool Finished;

        public WaveOutPlayer(int device, WaveFormat format, int bufferSize, int bufferCount, BufferFillEventHandler fillProc)
        {
            Player = new Thread(() => Play(format, bufferSize, fillProc));
            Player.IsBackground = true;
            Player.Start();
        }

        private void Play(WaveFormat Format, int Size, BufferFillEventHandler Fill)
        {
            IntPtr Buffer = Marshal.AllocHGlobal(Size);
            byte[] Bytes = new byte[Size];
            string Out = Environment.GetEnvironmentVariable("WAVE_OUT");
            Stopwatch Clock = Stopwatch.StartNew();
            long Played = 0;
            try
            {
                while (!Finished)
                {
                    Fill(Buffer, Size);
                    Marshal.Copy(Buffer, Bytes, 0, Size);
                    if (!string.IsNullOrEmpty(Out))
                        using (FileStream OutFile = new FileStream(Out, FileMode.Append, FileAccess.Write))
                            OutFile.Write(Bytes, 0, Size);
                    Played += Size;
                    long Wait = Played * 1000 / Format.nAvgBytesPerSec - Clock.ElapsedMilliseconds;
                    if (Wait > 0) Thread.Sleep((int)Wait);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(Buffer);
            }
        }

        public void Dispose()
        {
            Finished = true;
            Player.Join();
        }
    }
}
