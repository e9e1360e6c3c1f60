using NAudio.Wave;

namespace WinFormsApp1
{
    // One prepared note of the play queue: the wait before it, how long it sounds, its volume,
    // its player and the sample bytes the player reads.
    public class AudioPlaybackInfo
    {
        public float Interval { get; set; }
        public float PlayTime { get; set; }
        public float Volume { get; set; }
        public WaveOutEvent WaveOut { get; set; }
        public MemoryStream MS { get; set; }
    }
}
