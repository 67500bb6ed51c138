/*
 * Static wrappers over NativeMethods for internal add-in modules. They load a module by path and
 * resource action ID, check that a path exists, request a download, free a module handle, and read
 * GetTalretecHjDicCount. Each method passes its arguments through and returns the native result
 * unchanged, with no checks or caching of its own.
 */
using Talretec.Controls.Native;

using System;

namespace Talretec.Util
{
    public static class InternalAddin
    {
        public static IntPtr TalretecLoadInternalAddinModule(String dllPath, String resActionID, Boolean isAutoFree)
        {
            return NativeMethods.TalretecLoadInternalAddinModule(dllPath, resActionID, isAutoFree);
        }

        public static Boolean TalretecExistInternalAddin(String path)
        {
            return NativeMethods.TalretecExistInternalAddin(path);
        }

        public static Boolean TalretecDownloadInternalAddin(String resActionID)
        {
            return NativeMethods.TalretecDownloadInternalAddin(resActionID);
        }

        public static bool FreeLibrary(IntPtr hModule)
        {
            return NativeMethods.FreeLibrary(hModule);
        }

        public static int GetTalretecHjDicCount()
        {
            return NativeMethods.GetTalretecHjDicCount();
        }
    }
}
