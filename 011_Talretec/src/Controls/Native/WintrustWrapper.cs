/*
 * Checks a file's signature through the native WinVerifyTrust call. WINTRUST_FILE_INFO describes
 * the file path, and UnmanagedPointer owns the HGlobal buffers that receive the marshaled action
 * GUID and the WINTRUST_DATA block. WinVerifyTrust allocates all three in nested using blocks and
 * makes the native call while they are still alive. The blocks are then released in reverse order,
 * and IsTrusted reduces the raw result to a bool.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Talretec.Controls.Native
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WINTRUST_FILE_INFO : IDisposable
    {
        /// <summary>
        /// 이 구조체의 크기를 가진다.
        /// </summary>
        public uint cbStruct;

        /// <summary>
        /// 파일의 위치
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pcwszFilePath;

        /// <summary>
        /// 파일 핸들. file pointer. optional. Can be null.
        /// </summary>
        public IntPtr hFile;

        /// <summary>
        /// 파일의 유일한 식별자. GUID. not well defined. Can be null
        /// </summary>
        public IntPtr pgKnownSubject;

        public WINTRUST_FILE_INFO(string fileName, Guid subject)
        {
            // cbStruct must hold the marshaled size of this struct, the same size the native side
            // reads as the structure's length.
            this.cbStruct = (UInt32)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            this.pcwszFilePath = fileName;

            // A Guid.Empty subject leaves pgKnownSubject at zero, so nothing is allocated here and
            // Dispose has nothing to free.
            if (subject != Guid.Empty)
            {
                // The subject GUID is copied into its own HGlobal block, which this struct owns
                // until Dispose runs.
                this.pgKnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, this.pgKnownSubject, true);
            }
            else
            {
                this.pgKnownSubject = IntPtr.Zero;
            }

            this.hFile = IntPtr.Zero;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Only a non-zero pointer is released, so a struct built with Guid.Empty disposes
            // without touching native memory.
            if (this.pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(this.pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(this.pgKnownSubject);
            }
        }
    }

    /// <summary>
    /// Owns one unmanaged pointer and frees it with the free call that matches the allocation
    /// method it was given, either on Dispose or from the finalizer.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private AllocMethod m_meth;

        internal UnmanagedPointer(IntPtr ptr, AllocMethod method)
        {
            this.m_meth = method;
            this.m_ptr = ptr;
        }

        ~UnmanagedPointer()
        {
            this.Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (this.m_ptr != IntPtr.Zero)
            {
                // HGlobal memory goes to FreeHGlobal and CoTaskMem memory goes to FreeCoTaskMem;
                // afterwards m_ptr is zeroed so a second Dispose or the finalizer frees nothing
                // again.
                if (AllocMethod.HGlobal == this.m_meth)
                {
                    Marshal.FreeHGlobal(this.m_ptr);
                }
                else if (AllocMethod.CoTaskMem == this.m_meth)
                {
                    Marshal.FreeCoTaskMem(this.m_ptr);
                }

                this.m_ptr = IntPtr.Zero;
            }

            // After an explicit Dispose the memory is already released, so the finalizer is
            // suppressed.
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Lets the wrapper be passed straight to APIs that take an IntPtr; the pointer stays owned
        /// by the wrapper.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr) { return ptr.m_ptr; }

    }

    public static class WintrustWrapper
    {
        private static uint WinVerifyTrust(string fileName)
        {
            var wintrust_action_generic_verify_v2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
            uint result = 0;

            // The using blocks keep the file info, the GUID buffer and the data buffer alive
            // across the native call and free them in reverse order afterwards.
            using (WINTRUST_FILE_INFO wintrust_file_info = new WINTRUST_FILE_INFO(fileName, Guid.Empty))
            using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal))
            using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal))
            {
                //Create WINTRUST_DATA structure
                WINTRUST_DATA wintrust_data = new WINTRUST_DATA(wintrust_file_info);

                IntPtr pGuid = (IntPtr)guidPtr;
                IntPtr pWvtData = (IntPtr)wvtDataPtr;

                // The action GUID and the WINTRUST_DATA are marshaled into the unmanaged buffers,
                // because the native call takes pointers to them.
                Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGuid, true);
                Marshal.StructureToPtr(wintrust_data, pWvtData, true);

                //Call the WinVerifyTrust method
                result = NativeMethods.WinVerifyTrust(IntPtr.Zero, pGuid, pWvtData);
            }
            return result;
        }

        public static bool IsTrusted(string fileName)
        {
            // A result of 0 is WinVerifyTrust's success code; any non-zero status, whatever its
            // cause, counts as untrusted.
            return WinVerifyTrust(fileName) == 0;
        }
    }
}
