/*
 * Loads TalretecWebBrowser.dll in the constructor and resolves each export whose name equals a
 * nested delegate type's name, storing it in the matching public field. It then creates one native
 * browser object, kept in browserObj. Callers invoke the public delegate fields directly, passing
 * browserObj to the per-browser calls. A field whose export failed to resolve stays null. Delete
 * or Dispose hands the object back to deleteTalretecWebBrowser.
 */
using Talretec.Controls.Native;

using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Talretec.Util
{
    public sealed class TalretecWebBrowserProxy : IDisposable
    {
        #region Struct

        /// <summary>
        /// Sequential layout marshals this as four consecutive 32-bit ints in left, top, right,
        /// bottom order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        #endregion Struct

        #region Delegate

        /// <summary>
        /// SetDelegate&lt;T&gt;() looks up each export by typeof(T).Name, so renaming any delegate
        /// type here breaks the lookup of its function. All of them use the cdecl calling
        /// convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CreateTalretecWebBrowser();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void DeleteTalretecWebBrowser(IntPtr browser);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CreateBrowser(IntPtr browser, IntPtr hwndParent, RECT rectBrowser, [MarshalAs(UnmanagedType.LPWStr)] String homepage);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ChangeBrowserLocation(IntPtr browser);

        /// <summary>
        /// The I1 return marshals a one-byte native boolean; without it the default four-byte BOOL
        /// would be assumed.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool SendBrowserMessage(IntPtr browser, [MarshalAs(UnmanagedType.LPWStr)] String title, [MarshalAs(UnmanagedType.LPWStr)] String msg);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ResizeBrowser(IntPtr browser, RECT rect);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UnHideBrowser(IntPtr browser);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void HideBrowser(IntPtr browser);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void DestroyBrowser(IntPtr browser);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsValidBrowser(IntPtr browser);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr GetBrowserHandle(IntPtr browser);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void OpenURL(IntPtr browser, [MarshalAs(UnmanagedType.LPWStr)] String url);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public delegate String GetURL(IntPtr browser);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public delegate String GetSource(IntPtr browser);

        /// <summary>
        /// These bool parameters carry no MarshalAs, so they marshal with the default four-byte
        /// BOOL layout.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetNeedSystemUIPopup(IntPtr browser, bool needSysUI);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetHandleEscapeKey(IntPtr browser, bool doHandle);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetHandleHelpKey(IntPtr browser, bool doHandle);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetPopupAsOtherBrowser(IntPtr browser, bool use);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetDefaultContextMenuDisabled(IntPtr browser, bool disabled);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetBrowserNavigationDisabled(IntPtr browser, bool disabled);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetUserAgent(IntPtr browser, [MarshalAs(UnmanagedType.LPWStr)] String userAgent);

        /// <summary>
        /// The cookie and storage-path calls take no browser pointer, so they are not tied to
        /// browserObj.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool SetCookie([MarshalAs(UnmanagedType.LPWStr)] String url, [MarshalAs(UnmanagedType.LPWStr)] String name, [MarshalAs(UnmanagedType.LPWStr)] String value,
            [MarshalAs(UnmanagedType.LPWStr)] String domain, [MarshalAs(UnmanagedType.LPWStr)] String path);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool SetCookieEx([MarshalAs(UnmanagedType.LPWStr)] String url, [MarshalAs(UnmanagedType.LPWStr)] String name, [MarshalAs(UnmanagedType.LPWStr)] String value,
            [MarshalAs(UnmanagedType.LPWStr)] String domain, [MarshalAs(UnmanagedType.LPWStr)] String path, bool isSecure, long expires);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool DeleteCookie([MarshalAs(UnmanagedType.LPWStr)] String url, [MarshalAs(UnmanagedType.LPWStr)] String name);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool SetStoragePath([MarshalAs(UnmanagedType.LPWStr)] String path, bool persistSessionCookies);

        #endregion Delegate

        #region Property

        /// <summary>
        /// Stays zero when the library or the create export was missing; Delete resets it to zero,
        /// and IsLoaded tests it.
        /// </summary>
        public IntPtr browserObj { get; private set; }

        #endregion Property

        #region Fields

        /// <summary>
        /// Each field is null when its export could not be resolved, so callers must check before
        /// invoking.
        /// </summary>
        public CreateTalretecWebBrowser createTalretecWebBrowser;
        public DeleteTalretecWebBrowser deleteTalretecWebBrowser;

        public CreateBrowser createBrowser;
        public ChangeBrowserLocation changeBrowserLocation;

        public SendBrowserMessage sendBrowserMessage;
        public ResizeBrowser resizeBrowser;
        public UnHideBrowser unHideBrowser;
        public HideBrowser hideBrowser;
        public DestroyBrowser destroyBrowser;

        public IsValidBrowser isValidBrowser;
        public GetBrowserHandle getBrowserHandle;
        public OpenURL openURL;
        public GetURL getURL;
        public GetSource getSource;

        public SetNeedSystemUIPopup setNeedSystemUIPopup;
        public SetHandleEscapeKey setHandleEscapeKey;
        public SetHandleHelpKey setHandleHelpKey;
        public SetPopupAsOtherBrowser setPopupAsOtherBrowser;

        public SetDefaultContextMenuDisabled setDefaultContextMenuDisabled;
        public SetBrowserNavigationDisabled setBrowserNavigationDisabled;

        public SetUserAgent setUserAgent;

        public SetCookie setCookie;
        public SetCookieEx setCookieEx;
        public DeleteCookie deleteCookie;

        public SetStoragePath setStoragePath;

        /// <summary>
        /// Passed as a bare file name, so LoadLibraryW resolves it through its normal DLL search
        /// order.
        /// </summary>
        private static String dll = "TalretecWebBrowser.dll";

        /// <summary>
        /// Module handle from the constructor. When it is zero, InitDll is not run, every delegate
        /// stays null, and browserObj stays zero.
        /// </summary>
        private IntPtr dllPtr;
        private bool disposed = false;

        #endregion Fields

        /// <summary>
        /// Each edge is cast to int, which truncates toward zero. Rect(1.9, 2.5, 10, 4) gives Left
        /// 1, Top 2, Right 11 (from 11.9) and Bottom 6 (from 6.5).
        /// </summary>
        public static RECT ToRECT(Rect rect)
        {
            RECT rt = new RECT();
            rt.Left = (int)rect.Left;
            rt.Top = (int)rect.Top;
            rt.Right = (int)rect.Right;
            rt.Bottom = (int)rect.Bottom;
            return rt;
        }

        /// <summary>
        /// Returns null and logs to the console when the export is absent. Otherwise it wraps the
        /// function pointer in a delegate of type T.
        /// </summary>
        public T SetDelegate<T>() where T : class
        {
            var funcPtr = NativeMethods.GetProcAddress(dllPtr, typeof(T).Name);
            if (IntPtr.Zero == funcPtr)
            {
                Console.WriteLine("[Error] SetDelegate(funcPtr); funcPtr=" + funcPtr.ToString());
                return null;
            }

            return SetDelegate<T>(funcPtr);
        }

        /// <summary>
        /// A failed conversion, such as a T that is not a delegate type, is caught and logged, and
        /// the method returns null.
        /// </summary>
        public T SetDelegate<T>(IntPtr funcPtr) where T : class
        {
            T result = null;
            try
            {
                result = Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(T)) as T;
            }
            catch (Exception e)
            {
                Console.WriteLine("[Exception] " + e.Message);
            }

            return result;
        }

        /// <summary>
        /// If LoadLibraryW fails, construction still succeeds but leaves every delegate null and
        /// browserObj zero.
        /// </summary>
        public TalretecWebBrowserProxy()
        {
            dllPtr = NativeMethods.LoadLibraryW(dll);
            if (IntPtr.Zero != dllPtr)
            {
                InitDll();
            }
        }

        /// <summary>
        /// The class has no finalizer, so the native browser object is deleted only when Dispose
        /// (or Delete) is called.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated Dispose calls do nothing after the first.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                // Skipped after Delete has already zeroed browserObj, so Delete followed by
                // Dispose does not delete the same object twice.
                if (IntPtr.Zero != browserObj)
                {
                    deleteTalretecWebBrowser(browserObj);
                }
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// Resolves every delegate first, then creates the browser object only if the create export
        /// was found, so browserObj is zero whenever that export is missing.
        /// </summary>
        public void InitDll()
        {
            createTalretecWebBrowser = this.SetDelegate<CreateTalretecWebBrowser>();
            deleteTalretecWebBrowser = this.SetDelegate<DeleteTalretecWebBrowser>();
            createBrowser = this.SetDelegate<CreateBrowser>();
            changeBrowserLocation = this.SetDelegate<ChangeBrowserLocation>();
            sendBrowserMessage = this.SetDelegate<SendBrowserMessage>();
            resizeBrowser = this.SetDelegate<ResizeBrowser>();
            unHideBrowser = this.SetDelegate<UnHideBrowser>();
            hideBrowser = this.SetDelegate<HideBrowser>();
            destroyBrowser = this.SetDelegate<DestroyBrowser>();
            isValidBrowser = this.SetDelegate<IsValidBrowser>();
            getBrowserHandle = this.SetDelegate<GetBrowserHandle>();
            openURL = this.SetDelegate<OpenURL>();
            getURL = this.SetDelegate<GetURL>();
            getSource = this.SetDelegate<GetSource>();
            setNeedSystemUIPopup = this.SetDelegate<SetNeedSystemUIPopup>();
            setHandleEscapeKey = this.SetDelegate<SetHandleEscapeKey>();
            setHandleHelpKey = this.SetDelegate<SetHandleHelpKey>();
            setPopupAsOtherBrowser = this.SetDelegate<SetPopupAsOtherBrowser>();
            setDefaultContextMenuDisabled = this.SetDelegate<SetDefaultContextMenuDisabled>();
            setBrowserNavigationDisabled = this.SetDelegate<SetBrowserNavigationDisabled>();
            setUserAgent = this.SetDelegate<SetUserAgent>();
            setCookie = this.SetDelegate<SetCookie>();
            setCookieEx = this.SetDelegate<SetCookieEx>();
            deleteCookie = this.SetDelegate<DeleteCookie>();
            setStoragePath = this.SetDelegate<SetStoragePath>();
            if (null != createTalretecWebBrowser)
            {
                browserObj = createTalretecWebBrowser();
            }
        }

        public bool IsLoaded()
        {
            return (this.browserObj != IntPtr.Zero) ? true : false;
        }

        /// <summary>
        /// Zeroing browserObj afterwards makes IsLoaded return false and stops Dispose from
        /// deleting the object again.
        /// </summary>
        public void Delete()
        {
            deleteTalretecWebBrowser(browserObj);
            browserObj = IntPtr.Zero;
        }
    }
}
