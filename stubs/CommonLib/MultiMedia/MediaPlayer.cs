// Stand-in for the maker's sound device Obremex.CommonLib.MultiMedia.MediaPlayer. It keeps the
// player's state (open file, playing, paused, loop, volume) and plays nothing.
namespace Obremex.CommonLib.MultiMedia
{
    public class MediaPlayer
    {
        public static MediaPlayer Instance { get; } = new MediaPlayer();

        public string FileName { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool IsPaused { get; private set; }
        public bool IsLoop { get; private set; }
        int volume = 10000;

        public void OpenAndPlay(string fileName, bool loop)
        {
            FileName = fileName;
            IsLoop = loop;
            IsPlaying = true;
            IsPaused = false;
        }

        public void Pause() { IsPaused = IsPlaying; }

        public void Resume() { IsPaused = false; }

        public void Stop() { IsPlaying = IsPaused = false; }

        /// <summary>0 (silent) to 10000 (full).</summary>
        public void SetAppVolume(int value) { volume = value; }

        public int GetAppVolume() => volume;
    }
}
