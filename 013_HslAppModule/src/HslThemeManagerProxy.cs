using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TalretecBaseModule;
using TalretecOfficeUtil.ThemeManager;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Wrapper class CHslThemeManager 
  /// </summary>
  public class HslThemeManagerProxy : IDisposable
  {
    /// <summary>
    /// Wraps the theme manager of the marker's document; with no marker (no document open) the
    /// proxy makes a manager of its own, which it destroys when disposed.
    /// </summary>
    public unsafe HslThemeManagerProxy(HslMarker marker)
    {
      m_Native = (null != marker) ? marker.GetNativeThemeManager() : null;
      if (null == m_Native)
      {
        m_Native = Module1.CreateThemeManager();
        m_IsCreate = true;
      }
    }
    /// <summary>
    /// Every call dereferences m_Native without a null check, so these must not run after Dispose.
    /// </summary>
    public unsafe int GetDefaultThemeIndex()
    {
      return  (int) Module1.dvd((ThemeManager*) m_Native);
    }
    public unsafe void OnFlagLoadTheme(ThemeType type)
    {
      Module1.dvb((ThemeManager*) m_Native, (ThemeManager.ThemeType) type);
    }
    public unsafe int GetThemeCount(ThemeType type)
    {
      return  (int) Module1.duw((ThemeManager*) m_Native, (ThemeManager.ThemeType) type);
    }
    /// <summary>
    /// The index is passed as unsigned, so a negative index reaches the engine as a very large
    /// value.
    /// </summary>
    public unsafe string GetThemeName(ThemeType type, int index)
    {
      return  MarshalUtil.ToNetString(Module1.dux((ThemeManager*) m_Native, (ThemeManager.ThemeType) type, (uint) index));
    }
    public unsafe string GetThemePath(ThemeType type, int index)
    {
      return  MarshalUtil.ToNetString(Module1.duy((ThemeManager*) m_Native, (ThemeManager.ThemeType) type, (uint) index));
    }
    public unsafe string GetRealThemeName(ThemeType type, int index)
    {
      return  MarshalUtil.ToNetString(Module1.ThemeRealName((ThemeManager*) m_Native, (ThemeManager.ThemeType) type, (uint) index));
    }
    public unsafe string GetThemeImagePath(ThemeType type, int index)
    {
      return  MarshalUtil.ToNetString(Module1.ThemeImagePath((ThemeManager*) m_Native, (ThemeManager.ThemeType) type, (uint) index));
    }
    /// <summary>
    /// A bitmap handle of the theme's thumbnail at the given size; zero when none is made.
    /// </summary>
    public unsafe IntPtr GetThemeThumbnailImage(ThemeType type, int index, int width, int height)
    {
      return  Module1.ThemeThumbnailImage((ThemeManager*) m_Native, (ThemeManager.ThemeType) type, (uint) index, width, height);
    }
    /// <summary>
    /// Reads the groups flagged by OnFlagLoadTheme again; isChanged tells whether the lists
    /// changed.
    /// </summary>
    public unsafe void ReloadTheme(ref bool isChanged)
    {
      isChanged = Module1.ReloadTheme((ThemeManager*) m_Native);
    }
    #region Destructor & Constructor
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        // free managed resources
    
        DisposeUnmanaged();
      }
      else
      {
        // unmanaged resources
        DisposeUnmanaged();
      }
    }

    // Dispose() calls Dispose(true)
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
    #region private method
    private void DisposeManaged()
    {
      DisposeUnmanaged();
    }
    private unsafe void DisposeUnmanaged()
    {
      CHslThemeManager* model;
      CHslThemeManager* themeManager = m_Native;

      if (null != themeManager)
      {
        // Only an instance this proxy created itself is destroyed and freed; a borrowed manager is
        // just forgotten.
        if (m_IsCreate)
        {
          model = (CHslThemeManager*) themeManager;
          // The native cleanup runs before the 24-byte block is freed; reversing them would call
          // into freed memory.
          Module1.duv((ThemeManager*) model);

          Module1.delete(model, 24);
        }
        m_Native = null;
      }
    }
    private unsafe CHslThemeManager* GetNative()
    {
      return  m_Native;
    }
    private ThemeManager.ThemeType GetType(ThemeType type)
    {
      return  (ThemeManager.ThemeType) type;
    }
    #endregion

    #region private variables
    private unsafe CHslThemeManager* m_Native;
    private bool m_IsCreate;
    #endregion
  }
}
