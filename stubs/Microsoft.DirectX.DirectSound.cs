// Stand-in for Microsoft.DirectX.DirectSound (Managed DirectX), as far as the alarm sound uses it:
// a secondary buffer made from a .wav file is played once or looped, and stopped. Playback goes
// through System.Media.SoundPlayer; the device and its cooperative level have nothing to set.
using System;
using System.Media;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel
    {
        Priority = 2
    }

    [Flags]
    public enum BufferPlayFlags
    {
        Default = 0,
        Looping = 1
    }

    public class BufferStatus
    {
        public bool Playing;
        public bool Looping;
    }

    public class Device
    {
        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
        }
    }

    public class SecondaryBuffer
    {
        private SoundPlayer m_player;
        private BufferStatus m_status = new BufferStatus();

        public SecondaryBuffer(string fileName, Device device)
        {
            m_player = new SoundPlayer(fileName);
            m_player.Load();
        }

        public BufferStatus Status
        {
            get { return m_status; }
        }

        public void Play(int priority, BufferPlayFlags flags)
        {
            // SoundPlayer does not tell when a single play ends, so only a loop counts as playing.
            if ((flags & BufferPlayFlags.Looping) != 0)
            {
                m_player.PlayLooping();
                m_status.Playing = true;
                m_status.Looping = true;
            }
            else
            {
                m_player.Play();
            }
        }

        public void Stop()
        {
            m_player.Stop();
            m_status.Playing = false;
            m_status.Looping = false;
        }
    }
}
