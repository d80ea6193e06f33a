// Stand-in for the AVPro Video plug-in (not its code): no decoder, a playback clock.
// Opening reads the video's duration from the MP4 header (the mvhd box); Update fires the player's events in order.
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode
    {
        None,
        LoadFailed
    }

    public class MediaPlayerEvent
    {
        public enum EventType
        {
            ReadyToPlay,
            Started,
            FirstFrameReady,
            FinishedPlaying,
            Error
        }

        private Action<MediaPlayer, EventType, ErrorCode> m_Listeners;

        public void AddListener(Action<MediaPlayer, EventType, ErrorCode> call)
        {
            m_Listeners += call;
        }

        internal void Invoke(MediaPlayer mp, EventType et, ErrorCode errorCode = ErrorCode.None)
        {
            m_Listeners?.Invoke(mp, et, errorCode);
        }
    }

    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation
        {
            AbsolutePathOrURL
        }

        public bool m_AutoStart = true;
        public MediaPlayerEvent Events = new MediaPlayerEvent();
        private bool m_AutoPlay, m_Failed, m_Opened, m_Ready, m_Playing, m_Started, m_FirstFrameReady;
        private float m_DurationMs, m_TimeMs, m_Volume = 1;

        // The player's control and info sides, both served by the player itself.
        public MediaPlayer Control => this;

        public MediaPlayer Info => this;

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            CloseVideo();
            m_AutoPlay = autoPlay;
            try
            {
                // The duration comes from the file's mvhd header here, with nothing decoded; the
                // plug-in gets it from the platform's decoder.
                m_DurationMs = ReadDurationMs(path);
                m_Opened = true;
            }
            catch (Exception e)
            {
                Debug.Log("MediaPlayer: cannot open " + path + ": " + e.Message);
                m_Failed = true;
            }
            return m_Opened;
        }

        public void CloseVideo()
        {
            m_Opened = m_Ready = m_Playing = m_Started = m_FirstFrameReady = m_Failed = false;
            m_DurationMs = m_TimeMs = 0;
        }

        public void Play()
        {
            m_Playing = m_Opened;
        }

        public void Pause()
        {
            m_Playing = false;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void Seek(float timeMs)
        {
            m_TimeMs = timeMs;
        }

        public void SetVolume(float volume)
        {
            // The volume is only stored here, as there is no sound; the plug-in applies it to the
            // playing video's audio.
            m_Volume = volume;
        }

        public float GetVolume() => m_Volume;

        public float GetCurrentTimeMs() => m_TimeMs;

        public float GetDurationMs() => m_DurationMs;

        void Update()
        {
            if (m_Failed)
            {
                m_Failed = false;
                Events.Invoke(this, MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed);
                return;
            }
            if (!m_Opened)
            {
                return;
            }
            if (!m_Ready)
            {
                m_Ready = true;
                Events.Invoke(this, MediaPlayerEvent.EventType.ReadyToPlay);
                if (m_AutoStart || m_AutoPlay)
                {
                    Play();
                }
            }
            if (!m_Playing)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                Events.Invoke(this, MediaPlayerEvent.EventType.Started);
            }
            else if (!m_FirstFrameReady)
            {
                m_FirstFrameReady = true;
                Events.Invoke(this, MediaPlayerEvent.EventType.FirstFrameReady);
            }
            else if ((m_TimeMs += Time.unscaledDeltaTime * 1000) >= m_DurationMs)
            {
                m_Playing = false;
                Events.Invoke(this, MediaPlayerEvent.EventType.FinishedPlaying);
            }
        }

        // Walks the MP4 boxes, into moov, to mvhd: its timescale and duration.
        private static float ReadDurationMs(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                while (true)
                {
                    long start = reader.BaseStream.Position;
                    long size = ReadNumber(reader, 4);
                    string type = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    if (size == 1)
                    {
                        size = ReadNumber(reader, 8);
                    }
                    if (type == "mvhd")
                    {
                        int version = reader.ReadByte();
                        reader.ReadBytes(version == 1 ? 19 : 11);
                        long timescale = ReadNumber(reader, 4);
                        return ReadNumber(reader, version == 1 ? 8 : 4) * 1000f / timescale;
                    }
                    if (size < 8)
                    {
                        throw new InvalidDataException("not an MP4 file");
                    }
                    if (type != "moov")
                    {
                        reader.BaseStream.Position = start + size;
                    }
                }
            }
        }

        private static long ReadNumber(BinaryReader reader, int bytes)
        {
            long value = 0;
            for (int i = 0; i < bytes; i++)
            {
                value = value << 8 | reader.ReadByte();
            }
            return value;
        }
    }
}
