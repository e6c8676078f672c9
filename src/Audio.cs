/*
 * Plays WAV files in a loop through one DirectSound device that every instance shares. The first
 * constructor creates the device with priority cooperation against the given control. Each
 * instance keeps its own secondary buffer, which is loaded on the first Play of an existing file.
 * A missing file is ignored, and Stop halts the buffer without releasing it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.DirectX.DirectSound;


namespace IxreVio
{
    public class Audio
    {
        /// <summary>
        /// Static, so every instance shares it; only the first constructor creates it.
        /// </summary>
        private static Device ApplicationDevice = null;
        private SecondaryBuffer ApplicationBuffer = null;
        public Audio(Control owner)
        {
            if (Audio.ApplicationDevice == null)
            {
                Audio.ApplicationDevice = new Device();
                Audio.ApplicationDevice.SetCooperativeLevel(owner, CooperativeLevel.Priority);
            }
        }
        public void Play(String WavFile)
        {
            if (File.Exists(WavFile))
            {
                if (this.ApplicationBuffer == null)
                {
                    // The buffer is loaded only once, so a different file name passed later still
                    // replays this first file.
                    this.ApplicationBuffer = new SecondaryBuffer(WavFile, Audio.ApplicationDevice);
                    this.ApplicationBuffer.Play(0, BufferPlayFlags.Looping);
                }
                else
                {
                    // Restarts only when the buffer is idle, so repeated calls leave a running
                    // loop alone.
                    if (!this.ApplicationBuffer.Status.Playing && !this.ApplicationBuffer.Status.Looping)
                    {
                        this.ApplicationBuffer.Play(0, BufferPlayFlags.Looping);
                    }
                }
            }
        }
        public void Stop()
        {
            if (this.ApplicationBuffer != null)
                this.ApplicationBuffer.Stop();
        }
    }
}
