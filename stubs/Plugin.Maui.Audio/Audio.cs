// Stand-in for Plugin.Maui.Audio: a player made from a sound stream; the terminal the host runs on has no speaker.
using System.IO;

namespace Plugin.Maui.Audio
{
    public interface IAudioPlayer
    {
        bool IsPlaying { get; }
        void Play();
    }

    public interface IAudioManager
    {
        IAudioPlayer CreatePlayer(Stream audioStream);
    }

    public class AudioManager : IAudioManager
    {
        public static IAudioManager Current { get; } = new AudioManager();

        public IAudioPlayer CreatePlayer(Stream audioStream) => new AudioPlayer();

        class AudioPlayer : IAudioPlayer
        {
            public bool IsPlaying { get; private set; }

            /// <summary>Nothing to hear: the player only counts as playing.</summary>
            public void Play() => IsPlaying = true;
        }
    }
}
