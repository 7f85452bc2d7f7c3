/*
 * Plays background music through the shared MediaPlayer in two steps: AsynPlay only records a
 * requested file and loop flag, and CheckAsynPlay later starts it through Play, after letting the
 * current schema run its own PlayMusic. Settings in the library's config control this. MusicPause
 * set to 1 blocks or pauses playback, and Volume supplies the level on a 0 to 10 scale, which the
 * player receives multiplied by 1000.
 */
using Obremex.CommonLib.Model;
using Obremex.CommonLib.MultiMedia;
using Obremex.CommonLib.App;
using System.IO;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    public class PlayEntity
    {
        public string filepath { get; set; }

        public bool loop { get; set; }
    }

    public class Mp3Manager
    {
        protected static Mp3Manager _Instance = null;
        public static Mp3Manager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new Mp3Manager();
                }
                return _Instance;
            }
        }

        protected SmartList<PlayEntity> PlayList = new SmartList<PlayEntity>();

        public Mp3Manager()
        {

        }


        public void AsynPlay(string filepath, bool isLoop)
        {
            if (Obremex.CommonLib.App.Global.config.getValue("MusicPause") == "1")
            {
                return;
            }

            // A request for the current file with the same loop flag is dropped, so repeated calls
            // do not restart the track.
            if (filepath == this.CurrentPlayFile)
            {
                if (isLoop == this.AsynPlayLoop)
                {
                    return;
                }
            }



            this.IsAsynPlay = true;
            this.AsynPlayFile = filepath;
            this.AsynPlayLoop = isLoop;


        }
        public bool IsAsynPlay { get; set; }

        public string AsynPlayFile { get; set; }

        public bool AsynPlayLoop { get; set; }



        public string CurrentPlayFile { get; set; }
        /// <summary>
        /// 检测并开始播放音乐
        /// </summary>
        public void CheckAsynPlay()
        {
            // Nothing happens without a current schema, and a pending request stays pending until
            // one exists.
            if (SchemaManager.Instance.CurrentSchema == null)
            {
                return;
            }
            var mp = Obremex.CommonLib.App.Global.config.getValue("MusicPause");
            if (mp == "1")
            {
                this.Pause();
            }
            SchemaManager.Instance.CurrentSchema.PlayMusic();


            // Play runs before IsAsynPlay is cleared because Play only opens a file while that
            // flag is set. A request that Play turns down, such as one for a missing file, is
            // dropped here all the same.
            if (this.IsAsynPlay)
            {
                Play(this.AsynPlayFile, this.AsynPlayLoop);
                this.IsAsynPlay = false;
            }
        }

        private void Play(string filename, bool loop = true)
        {
            var mp = Obremex.CommonLib.App.Global.config.getValue("MusicPause");
            if (mp == "1")
            {
                return;
            }
            // An empty file name means stop: CurrentPlayFile is set to it, so the comparison below
            // matches and nothing new is opened.
            if (string.IsNullOrEmpty(Obremex.CommonLib.IO.Path.getFileName(filename)))
            {
                this.CurrentPlayFile = filename;
                MediaPlayer.Instance.Stop();
            }
            else
            {
                if (!System.IO.File.Exists(filename))
                {

                    return;
                }
            }
            // An unset Volume counts as the maximum, 10.
            string curVol = Obremex.CommonLib.App.Global.config.getValue("Volume");
            if (string.IsNullOrEmpty(curVol))
            {
                curVol = "10";
            }

            if (this.CurrentPlayFile != filename )
            {
                if (this.IsAsynPlay)
                {
                    MediaPlayer.Instance.Stop();

                    this.CurrentPlayFile = filename;

                    MediaPlayer.Instance.OpenAndPlay(filename, loop);

                    this.SetVolume(int.Parse(curVol));
                    this.IsAsynPlay = false;
                }

            }

        }



        public void Pause()
        {
            MediaPlayer.Instance.Pause();
        }
        public void Resume()
        {
            MediaPlayer.Instance.Resume();
        }

        public void Stop()
        {
            MediaPlayer.Instance.Stop();
        }

        public void SetVolume(int vol)
        {
            // Clamps to 0..10 before scaling, so 12 becomes 10 and is sent as 10000.
            if (vol > 10)
            {
                vol = 10;
            }

            if (vol < 0)
            {
                vol = 0;
            }

            MediaPlayer.Instance.SetAppVolume(vol * 1000);
        }
        public int GetVolume()
        {
            // Integer division drops the remainder, so 7500 reads back as 7.
            int vol = MediaPlayer.Instance.GetAppVolume() / 1000;

            if (vol < 0)
            {
                vol = 0;
            }

            if (vol > 10)
            {
                vol = 10;
            }

            return vol;
        }

    }


}
