// Stand-in for the FTDI D2XX driver and the acquisition board behind it, which are a device.
// Port A (index 0) serves the bytes of the file named by FTD2XX_DATA (looped; zeros when it is
// unset) at 200,000 bytes/s of wall-clock time, from the start of the file again each time the
// port is opened or purged. Every Write on either port is appended as one line ("A" or "B",
// then the bytes in hex) to the file named by FTD2XX_LOG, when it is set.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR }

        public class FT_PURGE
        {
            public const uint FT_PURGE_RX = 0x01;
            public const uint FT_PURGE_TX = 0x02;
        }

        public class FT_BIT_MODES
        {
            public const byte FT_BIT_MODE_RESET = 0x00;
            public const byte FT_BIT_MODE_MPSSE = 0x02;
        }

        private const double BytesPerSecond = 200000;
        private static readonly object LogLock = new object();
        private int Port = -1;
        private byte[] Data;
        private long Served;
        private readonly Stopwatch Clock = new Stopwatch();

        public FT_STATUS OpenByIndex(uint index)
        {
            if (index > 1) return FT_STATUS.FT_DEVICE_NOT_FOUND;
            Port = (int)index;
            if (Port == 0)
            {
                string DataFile = Environment.GetEnvironmentVariable("FTD2XX_DATA");
                Data = string.IsNullOrEmpty(DataFile) ? new byte[0] : File.ReadAllBytes(DataFile);
                Restart();
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (Port < 0) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            Port = -1;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS CyclePort()
        {
            return Port < 0 ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBitMode(byte Mask, byte BitMode)
        {
            return Port < 0 ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS Purge(uint PurgeMask)
        {
            if (Port < 0) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            if (Port == 0 && (PurgeMask & FT_PURGE.FT_PURGE_RX) != 0) Restart();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] Buffer, int Count, ref uint Written)
        {
            if (Port < 0) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            string Log = Environment.GetEnvironmentVariable("FTD2XX_LOG");
            if (!string.IsNullOrEmpty(Log))
            {
                lock (LogLock)
                    File.AppendAllText(Log, (Port == 0 ? "A " : "B ") + BitConverter.ToString(Buffer, 0, Count).Replace('-', ' ') + "\n");
            }
            Written = (uint)Count;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Blocks until Count bytes have arrived at the port's rate. Port B has no data to read.
        /// </summary>
        public FT_STATUS Read(byte[] Buffer, uint Count, ref uint Read)
        {
            Read = 0;
            if (Port < 0) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            if (Port != 0) return FT_STATUS.FT_OK;
            while ((long)(Clock.Elapsed.TotalSeconds * BytesPerSecond) - Served < Count) Thread.Sleep(1);
            for (; Read < Count; Read++, Served++)
                Buffer[Read] = Data.Length == 0 ? (byte)0 : Data[Served % Data.Length];
            return FT_STATUS.FT_OK;
        }

        private void Restart()
        {
            Served = 0;
            Clock.Restart();
        }
    }
}
