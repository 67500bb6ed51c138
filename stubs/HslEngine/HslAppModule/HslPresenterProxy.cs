// Stand-in for the engine's presenter proxy: the managed face of the native presenter (CHslFramePresentator).
using System;
using Show;

namespace HslAppModule
{
  public partial class HslPresenterProxy : IDisposable
  {
    public unsafe HslPresenterProxy()
    {
      m_Native = Module1.New<CHslFramePresentator>();
      m_Native->Marker = Module1.New<IHslMarker>();
      m_Native->ShowManager = Module1.New<IHslFrameShowManager>();
      m_Native->Navigator = Module1.New<CHslShowNavigator>();
      m_Native->Navigator->PageSizeRatio = 0.75f;
    }
    public unsafe CHslFramePresentator* GetNativePresenter()
    {
      return m_Native;
    }
    public unsafe void Dispose()
    {
      if (null != m_Native)
      {
        Module1.delete(m_Native->Marker, (uint) sizeof(IHslMarker));
        Module1.delete(m_Native->ShowManager, (uint) sizeof(IHslFrameShowManager));
        Module1.delete(m_Native->Navigator, (uint) sizeof(CHslShowNavigator));
        Module1.delete(m_Native, (uint) sizeof(CHslFramePresentator));
        m_Native = null;
      }
    }
    private unsafe CHslFramePresentator* m_Native;
  }
}
