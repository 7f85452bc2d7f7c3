/*
 * Lists the commands sent to the music player, from prepare to mute.
 */
namespace Obremex.LuckyDraw
{
    public enum MusicPlayAction
    {
        Prepare=0,
        Play=1,
        Pause=2,
        Resume=3,
        AddVolume=4,
        ReduceVolume=5,
        Mute=6,
        

    }
}
