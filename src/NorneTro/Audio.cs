using System;
using System.Runtime.InteropServices;
using WaveLib;

namespace NorneTro
{
    /// <summary>
    /// The audio monitor of scope 0. Its setting bar sets AudioMode (0 mute, 1 raw, 2 window 1,
    /// 3 window 2) and Audivolume. While a run goes, the samples it is given, times the volume,
    /// play at 10 kHz, 16-bit mono; silence where none are waiting.
    /// </summary>
    public class Audio : IDisposable
    {
        public static int AudioMode = 0;
        public static int Audivolume = 1;

        private short[] Samples = new short[100000];
        private long Written, Played;
        private readonly object SamplesLock = new object();
        private WaveOutPlayer Player;

        public Audio()
        {
            Player = new WaveOutPlayer(-1, new WaveFormat(10000, 16, 1), 2000, 3, new BufferFillEventHandler(this.Fill));
        }

        public void Add(int Sample)
        {
            lock (SamplesLock)
            {
                Samples[Written % Samples.Length] = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Sample * Audivolume));
                Written++;
            }
        }

        private void Fill(IntPtr Data, int Size)
        {
            short[] Buffer = new short[Size / 2];
            lock (SamplesLock)
            {
                for (int i = 0; i < Buffer.Length && Played < Written; i++) Buffer[i] = Samples[Played++ % Samples.Length];
            }
            Marshal.Copy(Buffer, 0, Data, Buffer.Length);
        }

        public void Dispose()
        {
            Player.Dispose();
        }
    }
}
