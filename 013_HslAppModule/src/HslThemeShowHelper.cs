/*
 * Owns a native theme-show helper for its whole life. The constructor allocates it, and every
 * other method passes m_Impl and its arguments straight to one Module1 call, returning the result
 * unchanged. The previews use the helper together with a window or device context that the caller
 * provides. Dispose tears the helper down with Module1.cxl and then frees its 88 bytes, the size
 * the constructor's New allocates.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;
using TalretecParameterSetModule;

namespace HslAppModule
{
  /// <summary>
  /// Wrapper class CHslThemeShowHelper 
  /// </summary>
  public class HslThemeShowHelper : IDisposable
  {
    /// <summary>
    /// Makes the native helper (88 bytes), which DisposeUnmanaged frees.
    /// </summary>
    public unsafe HslThemeShowHelper()
    {
      m_Impl = Module1.New<CHslThemeShowHelper>();
    }
    public unsafe int GetExtTransitionTypeCount()
    {
      // A plain count from cxm; the getters down to GetIndexbyAttributeID add no checks of their
      // own on ids or indexes.
      return  Module1.cxm(m_Impl);
    }
    public unsafe int GetAdditionalExtTransitionTypeCount()
    {
      return  Module1.cxn(m_Impl);
    }
    public unsafe int GetAdditionalExtTransitionTypeID(int index)
    {
      return  Module1.cxo(m_Impl, index);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsWarning(int typeID)
    {
      return  Module1.cxp(m_Impl, typeID);
    }
    public unsafe int GetThemeSkinID(int typeID)
    {
      return  Module1.cxq(m_Impl, typeID);
    }
    public unsafe int GetThemeTransitionID(int typeID)
    {
      return  Module1.cxr(m_Impl, typeID);
    }
    public unsafe int GetThemeAttributeID(int typeID)
    {
      return  Module1.cxs(m_Impl, typeID);
    }
    public unsafe int GetThemeSoundIndex(int typeID)
    {
      return  Module1.cxt(m_Impl, typeID);
    }
    public unsafe int GetAttributeID(int transitionID, int index)
    {
      return  Module1.cxu(m_Impl, transitionID, index);
    }
    public unsafe int GetAttributeCount(int transitionID)
    {
      return  Module1.cxv(m_Impl, transitionID);
    }
    public unsafe int GetIndexbyAttributeID(int transitionID, int attributeID)
    {
      return  Module1.cxw(m_Impl, transitionID, attributeID);
    }
    public unsafe IntPtr GetPreviewHandle(IntPtr hParent, int width, int height)
    {
      // The parent handle becomes a window pointer and the app instance from GetHslAppInstance is
      // added. The returned window pointer is wrapped back into an IntPtr, which is zero when the
      // native call returns null.
      IntPtr ptr = new System.IntPtr((void*) Module1.cxx(m_Impl, (HWND__*) hParent.ToPointer(), Module1.GetHslAppInstance(), width, height));
      return ptr;
    }
    public unsafe void StartPreview(TalretecParameterSet Set, IntPtr hWnd, int width, int height)
    {
      // Set must not be null, because GetNative is called on it before any check. With no native
      // parameter set, no preview starts.
      CTalretecParameterSet* model = (CTalretecParameterSet*) Set.GetNative();
      
      if (null != model)
      {
        Module1.cxy(m_Impl, model, (HWND__*) hWnd.ToPointer(), width, height);
      }
    }
    /// <summary>
    /// Draws the preview of the skin (a custom skin's file when a path is given) into the device
    /// context.
    /// </summary>
    public unsafe void DrawPreview(IntPtr hdc, int width, int height, string skinPath)
    {
      // skinPath goes to the native call as given, and the helper decides what to do with a null
      // or empty path.
      Module1.DrawThemeShowPreview(m_Impl, hdc, width, height, skinPath);
    }
    public unsafe void StopPreview()
    {
      Module1.cxz(m_Impl);
    }
    public unsafe void SetSkinID(int skinID)
    {
      Module1.cya(m_Impl, skinID);
    }
    public unsafe void StopSound()
    {
      // Stops sound through cyc; StopPreview uses a separate call, cxz.
      Module1.cyc(m_Impl);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsJsType(int typeID)
    {
      return  Module1.cyd(m_Impl, typeID);
    }
    public unsafe int GetThemeSkinCount()
    {
      return  Module1.cye(m_Impl);
    }
    #region IDisposable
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
      CHslThemeShowHelper* model = m_Impl;
      if (null != model)
      {
        // cxl runs while the helper is still allocated; only then is the memory freed with the
        // same 88-byte size used at allocation.
        Module1.cxl(model);
        Module1.delete(model, 88);
      }
      // Set to null whatever its earlier value, so a second Dispose skips both native calls.
      m_Impl = null;
    }
    #endregion

    #region private variables
    private unsafe CHslThemeShowHelper* m_Impl;
    #endregion
  }
}
