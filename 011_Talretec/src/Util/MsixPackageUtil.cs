/*
 * Detects whether the process runs inside an MSIX package. GetCurrentPackageFullName is called
 * twice: first with an empty buffer to learn the required length, then with a buffer of that
 * length. IsRunningMsixPackage skips the call on Windows 7 or lower and counts any return other
 * than APPMODEL_ERROR_NO_PACKAGE as packaged.
 */
using System;
using System.Text;

using Talretec.Controls.Native;

namespace Talretec.Util
{
    public sealed class MsixPackageUtil
    {
        const long APPMODEL_ERROR_NO_PACKAGE = 15700L;  // Not running as MSIX

        public static int GetCurrentPackageFullName(ref string packageFullName)
        {
            // 문자열 길이 가져오기
            int pLength = 0;
            StringBuilder pPackageFullName = new StringBuilder(0);
            // This first call only fills pLength, which the second call uses as the buffer
            // capacity.
            NativeMethods.GetCurrentPackageFullName(ref pLength, pPackageFullName);

            // 문자열 내용 가져오기
            pPackageFullName = new StringBuilder(pLength);
            int retValue = NativeMethods.GetCurrentPackageFullName(ref pLength, pPackageFullName);

            // 결과 값을 문자열 형태로 변환
            packageFullName = pPackageFullName.ToString();

            return retValue; // 0: msix 패키지로 실행됨
        }

        public static bool IsRunningMsixPackage()
        {
            if (IsWindows70rLower() == true)
                return false;
            string packageFullName = null;
            return (GetCurrentPackageFullName(ref packageFullName) != APPMODEL_ERROR_NO_PACKAGE) ? true : false;
        }

        private static bool IsWindows70rLower()
        {
            // Version 6.1 gives 6 + 1/10.0 = 6.1, which passes the test. Version 6.2 gives 6.2 and
            // fails it, so only Windows 7 and older skip the package query.
            return Environment.OSVersion.Version.Major + Environment.OSVersion.Version.Minor/10.0 <= 6.1;
        }
    }
}
