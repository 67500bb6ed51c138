/*
 * Process-wide setup for the same TalretecWebBrowser.dll. The library is loaded lazily and four
 * exports are resolved by delegate type name into static fields. Init and Shutdown consult the
 * native initialized flag, so each acts only when the state needs changing. Close drops the
 * delegates and frees the library, and a later Init loads it again. IsUsable checks only that the
 * internal add-in file exists and requests a download when it is missing; it does not load
 * anything.
 */
using Talretec.Controls.Native;

using System;
using System.Runtime.InteropServices;

namespace Talretec.Util
{
    public static class TalretecWebBrowserUtil
    {
        #region Delegate

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void TalretecWebBrowserInit(IntPtr hWnd);

        /// <summary>
        /// Init, Shutdown and IsInstalledFlshPlugin test this field as the sign that the library is
        /// loaded.
        /// </summary>
        public static TalretecWebBrowserInit talretecWebBrowserInit = null;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsTalretecWebBrowserInitialized();

        public static IsTalretecWebBrowserInitialized isTalretecWebBrowserInitialized = null;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void TalretecWebBrowserShutdown();

        public static TalretecWebBrowserShutdown talretecWebBrowserShutdown = null;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public delegate bool IsInstalledFlashPlugin();

        public static IsInstalledFlashPlugin isInstalledFlashPlugin = null;

        #endregion Delegate

        #region Fields

        private static String dll = "TalretecWebBrowser.dll";
        /// <summary>
        /// Module handle shared by all static members; Close resets it to zero after freeing the
        /// library.
        /// </summary>
        private static IntPtr dllPtr;

        #endregion Fields

        #region Delegate N Load dll

        /// <summary>
        /// Same lookup as the proxy class: the export is found by typeof(T).Name, and a missing
        /// export gives null plus a console message.
        /// </summary>
        public static T SetDelegate<T>() where T : class
        {
            var funcPtr = NativeMethods.GetProcAddress(dllPtr, typeof(T).Name);
            if (IntPtr.Zero == funcPtr)
            {
                Console.WriteLine("[Error] SetDelegate(funcPtr); funcPtr=" + funcPtr.ToString());
                return null;
            }

            return SetDelegate<T>(funcPtr);
        }

        public static T SetDelegate<T>(IntPtr funcPtr) where T : class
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
        /// On a failed load the delegates are left as they were, so callers see a null
        /// talretecWebBrowserInit and return early.
        /// </summary>
        public static void LoadDll()
        {
            dllPtr = NativeMethods.LoadLibraryW(dll);
            if (IntPtr.Zero != dllPtr)
            {
                InitDll();
            }
        }

        public static void InitDll()
        {
            talretecWebBrowserInit = SetDelegate<TalretecWebBrowserInit>();
            isTalretecWebBrowserInitialized = SetDelegate<IsTalretecWebBrowserInitialized>();
            talretecWebBrowserShutdown = SetDelegate<TalretecWebBrowserShutdown>();
            isInstalledFlashPlugin = SetDelegate<IsInstalledFlashPlugin>();
        }

        #endregion Delegate N Load dll

        #region Export Method

        /// <summary>
        /// Initializes with IntPtr.Zero as the parent window handle.
        /// </summary>
        public static void Init()
        {
            TalretecWebBrowserUtil.Init(IntPtr.Zero);
        }

        /// <summary>
        /// Loads the library lazily on first use. Only talretecWebBrowserInit is checked, so the
        /// other exports are assumed to resolve together with it.
        /// </summary>
        public static void Init(IntPtr hwndParent)
        {
            if (null == talretecWebBrowserInit)
            {
                LoadDll();
            }

            // The second check covers a failed load or a missing export and makes Init return
            // silently.
            if (null == talretecWebBrowserInit)
            {
                return;
            }

            // Init runs only when the native side reports it is not initialized, so calling Init
            // twice does not re-initialize.
            if (false == isTalretecWebBrowserInitialized())
            {
                talretecWebBrowserInit(hwndParent);
            }
        }

        /// <summary>
        /// Never loads the library. If it was not loaded, or Close has already cleared the
        /// delegates, this does nothing, so call Shutdown before Close.
        /// </summary>
        public static void Shutdown()
        {
            if (null == talretecWebBrowserInit)
            {
                return;
            }

            if (true == isTalretecWebBrowserInitialized())
            {
                talretecWebBrowserShutdown();
            }
        }

        /// <summary>
        /// Loads the library on demand like Init and returns false when the library or its init
        /// export is unavailable.
        /// </summary>
        public static bool IsInstalledFlshPlugin()
        {
            if (null == talretecWebBrowserInit)
            {
                LoadDll();
            }

            if (null == talretecWebBrowserInit)
            {
                return false;
            }

            return isInstalledFlashPlugin();
        }

        /// <summary>
        /// Nulling the delegates makes the next Init or IsInstalledFlshPlugin call reload the
        /// library through LoadDll. Close does not call Shutdown itself.
        /// </summary>
        public static void Close()
        {
            // 웹브라우져 초기화 정보 free
            if (IntPtr.Zero != dllPtr)
            {
                talretecWebBrowserInit = null;
                isTalretecWebBrowserInitialized = null;
                talretecWebBrowserShutdown = null;
                isInstalledFlashPlugin = null;
                NativeMethods.FreeLibrary(dllPtr);
                dllPtr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Returns false after requesting a download of the add-in under the given resource ID when
        /// the file is absent, and true otherwise.
        /// </summary>
        public static bool IsUsable(string resID = "IDS_NetfficeDlg")
        {
            // 내부 애드인 파일이 존재하지 않을경우 설치요청
            if (false == InternalAddin.TalretecExistInternalAddin("${Common}\\TalretecWebBrowser.dll"))
            {
                InternalAddin.TalretecDownloadInternalAddin(resID);
                return false;
            }

            return true;
        }
        #endregion Export Method
    }
}
