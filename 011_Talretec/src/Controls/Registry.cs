using System;
using Microsoft.Win32;

namespace Talretec.Controls
{
    /// <summary>
    /// 레지스트리 래퍼 클래스.
    /// </summary>
    public class Registry
    {
        /// <summary>
        /// 레지스트리의 주요 키의 이름을 나타냅니다.
        /// </summary>
        public enum RootKeyType
        {
            /// <summary>
            /// HKEY_CURRENT_USER 하위 키가 있는 RegistryKey를 나타냅니다.
            /// </summary>
            CurrentUser,

            /// <summary>
            /// HKEY_LOCAL_MACHINE 하위 키가 있는 RegistryKey를 나타냅니다.
            /// </summary>
            LocalMachine,

            /// <summary>
            /// HKEY_CLASSES_ROOT 하위 키가 있는 RegistryKey를 나타냅니다.
            /// </summary>
            ClassesRoot,
        }

        /// <summary>
        /// Root Key
        /// </summary>
        private RootKeyType RootKey { get; set; }

        /// <summary>
        /// 실제 구현부입니다.
        /// </summary>
        private RegistryKey Impl { get; set; }

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="subKey">서브키</param>
        /// <param name="writable">수정 가능 여부</param>
        /// <param name="rootKeyType">루트 키 타입</param>
        public Registry(string subKey, bool writable, RootKeyType rootKeyType = RootKeyType.CurrentUser)
        {
            // The hive is kept so that CreateSubKey reopens under the same root the constructor
            // used.
            RootKey = rootKeyType;

            switch (rootKeyType)
            {
            case RootKeyType.CurrentUser:
                // OpenSubKey returns null when the key does not exist. IsValid then reports false,
                // and later calls do nothing or return null or 0.
                Impl = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey, writable);
                break;
            case RootKeyType.LocalMachine:
                Impl = OpenLocalMachine().OpenSubKey(subKey, writable);
                break;
            case RootKeyType.ClassesRoot:
                Impl = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(subKey, writable);
                break;
            }
        }

        /// <summary>
        /// On a 64-bit OS the 64-bit view is forced, so a 32-bit process reads the native
        /// HKEY_LOCAL_MACHINE rather than its redirected 32-bit view.
        /// </summary>
        private static RegistryKey OpenLocalMachine()
        {
            var view = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
        }

        /// <summary>
        /// 접근할 레지스트리가 열려 있는지 여부를 반환합니다.
        /// </summary>
        /// <returns><c>true</c>, if valid was ised, <c>false</c> otherwise.</returns>
        public bool IsValid()
        {
            return Impl != null ? true : false;
        }

        /// <summary>
        /// 레지스트리를 닫습니다.
        /// </summary>
        public void Close()
        {
            // Does nothing when no key was opened.
            if (Impl == null)
            {
                return;
            }

            Impl.Close();
            Impl.Dispose();
        }

        /// <summary>
        /// Sub키를 생성합니다.
        /// </summary>
        /// <param name="subKey">접근할 서브키</param>
        /// <returns>서브키 생성을 성공하면 true, 실패하면 false 를 반환합니다.</returns>
        public bool CreateSubKey(string subKey)
        {
            // The current key is released before the hive's CreateSubKey replaces Impl. That call
            // opens the key if it already exists and returns it writable.
            Close();
            Impl = null;

            switch (RootKey)
            {
            case RootKeyType.CurrentUser:
                Impl = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subKey);
                break;
            case RootKeyType.LocalMachine:
                Impl = OpenLocalMachine().CreateSubKey(subKey);
                break;
            case RootKeyType.ClassesRoot:
                Impl = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(subKey);
                break;
            }

            return IsValid();
        }

        /// <summary>
        /// 지정된 키에 값을 가져옵니다.
        /// </summary>
        /// <param name="name">접근할 이름</param>
        /// <returns>name을 갖고 있는 Value</returns>
        public object GetValue(string name)
        {
            return Impl?.GetValue(name);
        }

        /// <summary>
        /// 지정된 키에 값을 가져옵니다.
        /// </summary>
        /// <param name="name">접근할 이름</param>
        /// <param name="defaultValue">요청한 name을 찾을 수 없는 경우에 반환할 값입니다.</param>
        /// <returns>name을 갖고 있는 Value, name에 해당하는 Value가 없는 경우에는 defaultValue</returns>
        public object GetValue(string name, object defaultValue)
        {
            // Without an open key the result is null, not defaultValue.
            return Impl?.GetValue(name, defaultValue);
        }

        /// <summary>
        /// 레지스트리 키 값을 설정합니다.
        /// </summary>
        /// <param name="name">설정 이름입니다. (이 이름을 가진 키가 없으면 새로 생성합니다.)</param>
        /// <param name="value">설정 값입니다.</param>
        public void SetValue(string name, object value)
        {
            // If the key was opened read-only, RegistryKey.SetValue throws
            // UnauthorizedAccessException. Without an open key nothing is written.
            Impl?.SetValue(name, value);
        }

        /// <summary>
        /// GetValueCount.
        /// </summary>
        /// <returns>The value count.</returns>
        public int GetValueCount()
        {
            // Returns 0 both for an unopened key and for a key with no values.
            return Impl != null ? Impl.ValueCount : 0;
        }

        /// <summary>
        /// 키의 값이름을 문자열 배열로 반환합니다.
        /// </summary>
        /// <returns>키의 값 이름 배열</returns>
        public string[] GetValueNames()
        {
            // Returns null rather than an empty array when no key is open.
            return Impl?.GetValueNames();
        }

        /// <summary>
        /// 지정된 키에 지정된 값을 삭제합니다.
        /// </summary>
        /// <param name="name">키에서 제거할 값의 이름</param>
        public void DeleteValue(string name)
        {
            // RegistryKey.DeleteValue throws ArgumentException when the named value is missing.
            Impl?.DeleteValue(name);
        }

        /// <summary>
        /// 문자열 값을 가져옵니다.
        /// </summary>
        /// <param name="path">레지스트리 경로</param>
        /// <param name="valueKey">값 키</param>
        /// <returns>요청한 키에 대한 값</returns>
        public static string GetStringValue(string path, string valueKey)
        {
            // Always reads from HKEY_CURRENT_USER and opens the key read-only.
            var reg = new Registry(path, false, RootKeyType.CurrentUser);
            if (reg.IsValid())
            {
                var value = reg.GetValue(valueKey);
                if (value != null)
                {
                    // Non-string values are converted with ToString, so a DWORD of 5 comes back as
                    // "5".
                    return value.ToString();
                }
            }

            // Returns null both when the key is missing and when the value is missing.
            return null;
        }
    }
}
