/*
 * Each test runs the acquisition with one audio setting of scope 0, then reads back the 16-bit
 * samples the wave player wrote. Raw mode must replay the saved scope 0 trace times ten, each
 * window mode only samples within its listed bounds with long silence between, and mute only
 * zeros. Settings change by clicking setting-bar items 8 (audio mode) and 9.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace NorneTro.Tests
{
    public class AudioTests
    {
        /// <summary>
        /// Clicks until the state matches, so it works from whatever state the last run left.
        /// </summary>
        static void Set(SBscope Scope, int Item, int State)
        {
            while (Scope.SettingBarParameters[Item].StateNumber != State) NeuroTraceWindowTests.Click(Scope, Item);
        }

        static short[] Sound(string FileName)
        {
            byte[] Bytes = File.ReadAllBytes(FileName);
            short[] Samples = new short[Bytes.Length / 2];
            // Reads the bytes back in the machine's order, as Audio.Fill marshalled its shorts.
            Buffer.BlockCopy(Bytes, 0, Samples, 0, Bytes.Length);
            return Samples;
        }

        [Fact]
        public void RawPlaysScope0sSignalTimesTheVolume()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(1);
                Files.Frames(Folder, 10000, f => (int)(1500 + 1000 * Math.Sin(f / 100.0)), f => 0);
                NewExperiment Form1 = NorneTroModeTests.Open(Folder, Files.Protocol(Path.Combine(Folder, "a.pro"), 100, 100, 2));
                Set(Form1.Scope[0], 8, 1);
                Set(Form1.Scope[0], 9, 2);
                NorneTroModeTests.Run(Form1);
                // Fill pads with zeros when no samples wait, so zeros are dropped before
                // comparing.
                short[] Heard = Sound(Path.Combine(Folder, "sound.raw")).Where(s => s != 0).ToArray();
                short[] Signal = Files.Trace(Path.Combine(Folder, "rec-1.Trace")).Select(x => (short)(x * 10)).ToArray();
                // At least 500 samples, 50 ms at 10 kHz, must have reached the player.
                Assert.InRange(Heard.Length, 500, Signal.Length);
                Assert.Equal(Signal.Take(Heard.Length), Heard);
            });
        }

        [Fact]
        public void Win1AndWin2PlayOnlyTheirWindowsSpikesWithSilenceBetween()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(1);
                NorneTroModeTests.Spikes(Folder, 3);
                NewExperiment Form1 = NorneTroModeTests.Open(Folder, Files.Protocol(Path.Combine(Folder, "a.pro"), 100, 100, 3));
                Set(Form1.Scope[0], 9, 0);
                int[] Low = { 1000, 4000 }, High = { 3000, 8000 };
                for (int w = 0; w < 2; w++)
                {
                    string Out = Path.Combine(Folder, "win" + (w + 1) + ".raw");
                    // The player thread reads WAVE_OUT when it starts, and each Start creates a
                    // new Audio, so each window's run writes its own file.
                    Environment.SetEnvironmentVariable("WAVE_OUT", Out);
                    Set(Form1.Scope[0], 8, 2 + w);
                    NorneTroModeTests.Run(Form1);
                    short[] Heard = Sound(Out);
                    Assert.InRange(Heard.Count(s => s != 0), 5, 30);
                    Assert.All(Heard.Where(s => s != 0), s => Assert.InRange(s, Low[w], High[w]));
                    // Run adds a zero each 10 kHz tick outside this window's spikes, and rejected
                    // spikes play as zeros, so silence dominates.
                    Assert.InRange(Heard.Count(s => s == 0), 1000, Heard.Length);
                }
            });
        }

        [Fact]
        public void MuteIsSilent()
        {
            Ui.Run(() =>
            {
                string Folder = Ui.NewFolder(1);
                NorneTroModeTests.Spikes(Folder, 3);
                NewExperiment Form1 = NorneTroModeTests.Open(Folder, Files.Protocol(Path.Combine(Folder, "a.pro"), 100, 100, 3));
                Set(Form1.Scope[0], 8, 0);
                NorneTroModeTests.Run(Form1);
                short[] Heard = Sound(Path.Combine(Folder, "sound.raw"));
                // Buffers are still written because Fill pads with silence.
                Assert.NotEmpty(Heard);
                Assert.All(Heard, s => Assert.Equal(0, s));
            });
        }
    }
}
