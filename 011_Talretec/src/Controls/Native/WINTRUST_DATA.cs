using System;
using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// WINTRUST_DATA for WinVerifyTrust: checks one file, with no user interface and no
    /// revocation check.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WINTRUST_DATA
    {
        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public uint dwUIChoice;
        public uint fdwRevocationChecks;
        public uint dwUnionChoice;
        public IntPtr pFile;
        public uint dwStateAction;
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public uint dwProvFlags;
        public uint dwUIContext;

        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_FILE = 1;
        private const uint WTD_STATEACTION_IGNORE = 0;

        /// <summary>
        /// The file info is copied into unmanaged memory that stays allocated until the process
        /// ends the call; WinVerifyTrust reads it through pFile.
        /// </summary>
        public WINTRUST_DATA(WINTRUST_FILE_INFO fileInfo)
        {
            this.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
            this.pPolicyCallbackData = IntPtr.Zero;
            this.pSIPClientData = IntPtr.Zero;
            this.dwUIChoice = WTD_UI_NONE;
            this.fdwRevocationChecks = WTD_REVOKE_NONE;
            this.dwUnionChoice = WTD_CHOICE_FILE;
            this.pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            Marshal.StructureToPtr(fileInfo, this.pFile, false);
            this.dwStateAction = WTD_STATEACTION_IGNORE;
            this.hWVTStateData = IntPtr.Zero;
            this.pwszURLReference = IntPtr.Zero;
            this.dwProvFlags = 0;
            this.dwUIContext = 0;
        }
    }
}
