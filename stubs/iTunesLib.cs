// Stand-in for the player's COM type library, which is a Windows program and can't run here.
// The player is running when PLAYER_TRACKS names its tracks, separated by ';'. Each command
// prints one line with the state, the track and its place; a command the player refuses
// throws a COMException and changes nothing.
using System;
using System.Runtime.InteropServices;

namespace iTunesLib
{
    /// <summary>
    /// The player's playback commands
    /// </summary>
    public interface iTunesApp
    {
        void Play();
        void Pause();
        void Stop();
        void NextTrack();
        void PreviousTrack();
    }

    /// <summary>
    /// The player: creating it fails when no player can be reached
    /// </summary>
    public class iTunesAppClass : iTunesApp
    {
        private readonly string[] m_Tracks;
        private int m_Current;
        private string m_State = "stopped";

        public iTunesAppClass()
        {
            string tracks = Environment.GetEnvironmentVariable("PLAYER_TRACKS");
            if (string.IsNullOrEmpty(tracks))
            {
                throw new COMException("The player is not running");
            }
            m_Tracks = tracks.Split(';');
        }

        public void Play() { Set("playing", m_Current); }
        public void Pause() { Set("paused", m_Current); }
        public void Stop() { Set("stopped", m_Current); }
        public void NextTrack() { Set(m_State, m_Current + 1); }
        public void PreviousTrack() { Set(m_State, m_Current - 1); }

        private void Set(string state, int track)
        {
            if (track < 0 || track >= m_Tracks.Length)
            {
                throw new COMException("No track there");
            }
            m_State = state;
            m_Current = track;
            Console.WriteLine("{0}: {1} ({2} of {3})", m_State, m_Tracks[m_Current], m_Current + 1, m_Tracks.Length);
        }
    }
}
