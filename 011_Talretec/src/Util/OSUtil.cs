/*
 * Holds OS checks, a named-mutex probe and a file-based store for a list of strings.
 * CreateOpenMemoryMappedFile writes the strings to a file under the roaming application-data
 * folder, named from app name, version and id, and moves id forward to a free name.
 * ReadOpenMemoryMappedFile, given that same id, reads them back and deletes the file.
 * AddUACWindowMessageFilter only calls the native filter on Vista or later.
 */
using Talretec.Controls.Native;
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;

namespace Talretec.Util
{
    /// <summary>
    /// 운영 체제의 정보를 제공
    /// </summary>
    public sealed class OSUtil
    {
        /// <summary>
        /// 현재 운영체제가 윈도우 비스타 혹은 그 이상인지 알아보는 헬퍼 메소드
        /// </summary>
        /// <returns>윈도우 비스타 혹은 그 이상 버전인 경우 true</returns>
        public static bool IsWinVistaFamliy()
        {
            OperatingSystem os = Environment.OSVersion;
            // Major version 6 and above covers Vista and later; XP reports 5.x.
            if (5 < os.Version.Major)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// UIPI (User Interface Privilege Isolation) 환경에서도 해당 프로세스가 message를 받을 수 있게 해준다. (주로 Drag & DropLib2.0 에서 사용)
        /// </summary>
        /// <param name="msg">추가하려는 메세지</param>
        /// <returns>추가하려는 메세지</returns>
        public static UInt32 AddUACWindowMessageFilter(UInt32 msg)
        {
            if (IsWinVistaFamliy() == false)
            {
                return msg;
            }
            UInt32 newMsg = 0;
            int MSGFLT_ADD = 1;

            bool result = NativeMethods.ChangeWindowMessageFilter(msg, MSGFLT_ADD);
            // Both branches set msg, so the caller gets its own message back whether or not the
            // filter call succeeded.
            if (result == true)
            {
                newMsg = msg;
            }
            else
            {
                newMsg = msg;
            }
            return newMsg;
        }

        public static void CreateOpenMemoryMappedFile(string appName, string version, string[] args, ref long id)
        {
            try
            {
                string pathStr = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                Directory.CreateDirectory(pathStr + "/TALRETEC/User/");
                string path = pathStr + "/TALRETEC/User/" + appName + version + id.ToString();
                // id is ref, so the caller learns the number actually used, and
                // ReadOpenMemoryMappedFile needs that number.
                while (System.IO.File.Exists(path))
                {
                    id = id + 1;
                    path = pathStr + "/TALRETEC/User/" + appName + version + id.ToString();
                }

                // Layout: a 4-byte count, then for each string a 4-byte byte length and its UTF-8
                // bytes. For {"ab","c"} this is 4 + (4+2) + (4+1) = 15 bytes, with "ab" at offset
                // 8 and "c" at 14.
                long bufferSize = 0;
                bufferSize += 4;
                for (int i = 0; i < args.Length; ++i)
                {
                    bufferSize += 4;
                    byte[] buffer = Encoding.UTF8.GetBytes(args[i]);
                    bufferSize += buffer.Length;
                }

                // The map is unnamed, so it cannot clash with another instance. A failure lands in
                // the catch, which bumps id and recurses with a new path.
                using (MemoryMappedFile mmf = MemoryMappedFile.CreateFromFile(/* File Path */path, /* File Mode */ FileMode.Create, /* Memory-mapped file name */ null, bufferSize))
                {
                    using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor())
                    {
                        // Argument Count
                        long offSet = 0;
                        accessor.Write(offSet, args.Length);

                        offSet += 4;

                        for (int i = 0; i < args.Length; ++i)
                        {
                            byte[] buffer = Encoding.UTF8.GetBytes(args[i]);

                            // Argument Buffer Size
                            accessor.Write(offSet, buffer.Length);
                            offSet += 4;

                            accessor.WriteArray<byte>(offSet, buffer, 0, buffer.Length);

                            offSet += buffer.Length;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On any failure the next id is tried by calling again with the same arguments.
                id = id + 1;
                CreateOpenMemoryMappedFile(appName, version, args, ref id);
            }
        }

        public static string[] ReadOpenMemoryMappedFile(string appName, string version, long id)
        {
            string pathStr = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string path = pathStr + "/TALRETEC/User/" + appName + version + id.ToString();

            // Returns null when no file exists for this id.
            if (System.IO.File.Exists(path))
            {
                MemoryMappedFile mmf = MemoryMappedFile.CreateFromFile(/* File Path */path, /* File Mode */ FileMode.Open);
                MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor();

                long offSet = 0;

                int argCount = 0;
                accessor.Read(offSet, out argCount);
                offSet += 4;

                string[] args = new string[argCount];
                for (int i = 0; i < argCount; ++i)
                {
                    int arglength = 0;
                    accessor.Read(offSet, out arglength);

                    offSet += 4;
                    byte[] argBuffer = new byte[arglength];
                    accessor.ReadArray<byte>(offSet, argBuffer, 0, arglength);

                    args[i] = Encoding.UTF8.GetString(argBuffer);

                    offSet += arglength;
                }

                // The view and map are disposed first because the open mapping keeps the file in
                // use, and File.Delete would fail.
                accessor.Dispose();
                mmf.Dispose();

                // Deleting makes the read one-time: a second call with the same id returns null.
                System.IO.File.Delete(path);

                return args;
            }
            return null;
        }

        public static bool OpenMutex(string mutexName, out Mutex mutex)
        {
            bool createdNew = false;
            // initiallyOwned is false, so this opens or creates the named mutex without taking it.
            mutex = new Mutex(false, mutexName);
            try
            {
                // A zero timeout only tests; success means this thread now owns it and the method
                // returns false, while true means another holder has it.
                createdNew = !mutex.WaitOne(TimeSpan.Zero, true);
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex is still acquired by this thread, so the method returns false
                // here too.
                createdNew = false;
            }

            return createdNew;
        }
    }
}
