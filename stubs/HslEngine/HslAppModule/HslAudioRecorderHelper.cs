// Stand-in for the engine's sound recorder (HslAppModule.HslAudioRecorderHelper) behind the audio
// recording dialog. The stand-in has no capture device: a recording is silence as long as the
// time between OnRecord and OnStop, kept in memory at the chosen sample rate (16-bit mono) and
// saved as a valid WAV file; playing it lasts as long and then tells the site it stopped.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace HslAppModule
{
  /// <summary>The recorder's callbacks to its dialog.</summary>
  public interface IHslAudioRecorderSite
  {
    /// <summary>Playback of the recording has ended.</summary>
    void OnNotifyStop();
  }

  public partial class HslAudioRecorderHelper : IDisposable
  {
    private const int BytesPerSample = 2;

    private readonly IHslAudioRecorderSite m_Site;
    private readonly Stopwatch m_Clock = new Stopwatch();
    private int m_SampleRate = 44100;
    private long m_SampleCount;
    private bool m_IsRecording;
    private Timer m_PlayTimer;

    public HslAudioRecorderHelper(IHslAudioRecorderSite site)
    {
      m_Site = site;
    }

    public void SetSampleRate(int sampleRate)
    {
      if (sampleRate > 0)
        m_SampleRate = sampleRate;
    }

    public bool IsRecording() { return m_IsRecording; }

    /// <summary>Starts a new recording (the earlier one is dropped); false while one is running.</summary>
    public bool OnRecord()
    {
      if (m_IsRecording)
        return false;
      StopPlay();
      m_SampleCount = 0;
      m_Clock.Restart();
      m_IsRecording = true;
      return true;
    }

    /// <summary>Ends the recording or the playback; false when neither runs.</summary>
    public bool OnStop()
    {
      if (m_IsRecording)
      {
        m_Clock.Stop();
        m_SampleCount = (long)(m_Clock.Elapsed.TotalSeconds * m_SampleRate);
        m_IsRecording = false;
        return true;
      }
      return StopPlay();
    }

    /// <summary>Plays the recording (silently): after its length the site hears OnNotifyStop. False without a recording.</summary>
    public bool OnPlay()
    {
      if (m_IsRecording || m_SampleCount <= 0)
        return false;
      StopPlay();
      int milliseconds = (int)Math.Max(1, GetExplain() * 1000);
      m_PlayTimer = new Timer(state =>
      {
        StopPlay();
        if (m_Site != null)
          m_Site.OnNotifyStop();
      }, null, milliseconds, Timeout.Infinite);
      return true;
    }

    /// <summary>Length of the recording in seconds (while recording: so far).</summary>
    public double GetExplain()
    {
      return m_IsRecording ? m_Clock.Elapsed.TotalSeconds : m_SampleCount / (double)m_SampleRate;
    }

    /// <summary>Size of the recorded sound data in bytes.</summary>
    public long GetByte()
    {
      long samples = m_IsRecording ? (long)(m_Clock.Elapsed.TotalSeconds * m_SampleRate) : m_SampleCount;
      return samples * BytesPerSample;
    }

    /// <summary>Writes the recording as a PCM WAV file (16-bit mono); false without a recording or when the file cannot be written.</summary>
    public bool SaveFile(string path)
    {
      if (m_IsRecording || m_SampleCount <= 0 || string.IsNullOrEmpty(path))
        return false;
      try
      {
        int dataBytes = (int)Math.Min(int.MaxValue - 44, m_SampleCount * BytesPerSample);
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
          writer.Write(new[] { 'R', 'I', 'F', 'F' });
          writer.Write(36 + dataBytes);
          writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
          writer.Write(16);
          writer.Write((short)1);
          writer.Write((short)1);
          writer.Write(m_SampleRate);
          writer.Write(m_SampleRate * BytesPerSample);
          writer.Write((short)BytesPerSample);
          writer.Write((short)(BytesPerSample * 8));
          writer.Write(new[] { 'd', 'a', 't', 'a' });
          writer.Write(dataBytes);
          writer.Write(new byte[dataBytes]);
        }
        return true;
      }
      catch (IOException)
      {
        return false;
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
    }

    /// <summary>A wave picture of the recording: silence has none, so no bitmap (IntPtr.Zero).</summary>
    public IntPtr DrawWave(int width, int height) { return IntPtr.Zero; }

    private bool StopPlay()
    {
      Timer timer = m_PlayTimer;
      m_PlayTimer = null;
      if (timer == null)
        return false;
      timer.Dispose();
      return true;
    }

    public void Dispose()
    {
      StopPlay();
      m_Clock.Stop();
      m_IsRecording = false;
    }
  }
}
