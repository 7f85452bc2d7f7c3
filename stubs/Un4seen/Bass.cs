// Stand-in for the audio library Un4seen.Bass (BASS.NET): a sound device that keeps its state
// and plays nothing.
using System;

namespace Un4seen.Bass
{
    [Flags]
    public enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    public static class Bass
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Opens the (silent) output device; always succeeds.</summary>
        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            IsInitialized = true;
            return true;
        }
    }
}
