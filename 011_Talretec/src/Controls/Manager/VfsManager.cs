/*
 * Turns protocol URLs into local working copies of remote files and handles their locking, upload
 * and cleanup through a lazily created protocol manager. ConvertProtocolToFilePath resolves a URL
 * to a file id, locks and downloads that file, and returns its local path. UploadFile, UnLockFile
 * and CloseFile later act on that path, each only when VfsUtils recognises it as a VFS file. The
 * protocol manager is built from the engine's PathManager on first use and disposed together with
 * this object.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using Talretec.Util;

namespace Talretec.Controls.Manager
{
    public sealed class VfsManager : IDisposable
    {
        private IProtocolManager protocolManager;

        private bool disposedValue;

        public Engine Engine { get; private set; }
        /// <summary>
        /// Built on first read from the engine's version name, culture name and server URL, then
        /// reused for later calls.
        /// </summary>
        public IProtocolManager ProtocolManager
        {
            get
            {
                if (protocolManager == null)
                    protocolManager = 
                            new HosiManager(Engine.PathManager.VersionName, Engine.PathManager.CultureName, Engine.PathManager.HosiServerUrl);

                return protocolManager;
            }
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing, and the protocol manager is
            // released only if it was ever created.
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (protocolManager != null)
                    {
                        ((IDisposable)protocolManager).Dispose();
                        protocolManager = null;
                    }
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public VfsManager(Engine engine)
        {
            Engine = engine;
        }

        /// <summary>
        /// Cloud 기능 활성화
        /// </summary>
        public bool IsEnabled()
        {
            // Reports only whether some network interface is up, not whether the server can be
            // reached.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // 불러오기 또는 붙여넣기 시
        public string ConvertProtocolToFilePath(string url)
        {
            // Returns url unchanged when no file id is resolved or opening fails, so text that is
            // not a protocol URL passes straight through.
            string fileId = ConnectProtocol(url);
            if (!string.IsNullOrEmpty(fileId) && OpenFile(fileId))
                return ProtocolManager.GetFilePath(fileId);
            else
                return url;
        }

        private string ConnectProtocol(string url)
        {
            string fileId = string.Empty;
            // The id stays empty when offline or when IsHosiProtocol reports -1 for url.
            if (IsEnabled() && VfsUtils.IsHosiProtocol(url) != -1)
            {
                if (ProtocolManager != null)
                {
                    ProtocolManager.ConnectProtocol(url, ref fileId);
                }
            }

            return fileId;
        }

        private bool OpenFile(string fileId)
        {
            bool rsl = true;
            // Locks first, then downloads into the VFS temp folder; if the download fails, the
            // lock is released by file path and false is returned.
            if (ProtocolManager.LockFile(fileId))
            {
                if (ProtocolManager.GetDownloadFile(fileId, VfsUtils.VfsTempPath))
                    ProtocolManager.AutoPutFile(ProtocolManager.GetFilePath(fileId));
                else
                {
                    ProtocolManager.UnLockFile(ProtocolManager.GetFilePath(fileId));
                    rsl = false;
                }
            }
            else
            {
                rsl = false;
            }
            return rsl;
        }

        // Ctrl + S / 문서 끝 경우 실행
        public void UploadFile(string filePath)
        {
            if (VfsUtils.IsVfsFile(filePath) == false)
                return;

            string filename = Path.GetFileName(filePath);
            string tempDirPath = Path.GetDirectoryName(filePath);
            // Plain concatenation rather than Path.Combine, so the copy directory is the temp
            // directory path with CopyDirectory appended to it.
            string directoryPath = tempDirPath + VfsUtils.CopyDirectory;

            VfsUtils.CopyFile(tempDirPath, directoryPath, filename);

            // The copy is passed to the upload together with the original and deleted only when
            // the upload succeeds; a failed upload leaves it on disk.
            string copyfilePath = Path.Combine(directoryPath, filename);

            // 파일을 업로드 한다 --> 1. 서버에 올린다 2. 로컬 변경
            if (ProtocolManager.UploadFile(filePath, copyfilePath))
                VfsUtils.DeleteFile(copyfilePath); // 2
        }


        public void LockFile(string fileId)
        {
            // Null or empty ids are ignored.
            if (string.IsNullOrEmpty(fileId))
                return;

            ProtocolManager.LockFile(fileId);
        }

        public void UnLockFile(string filePath)
        {
            if (VfsUtils.IsVfsFile(filePath) == false)
                return;

            // 파일 IN/OUT XML 해제 (파일 잠금 풀림)
            ProtocolManager.UnLockFile(filePath);
        }

        /// <summary>
        /// Paths that are not VFS files are skipped; for VFS files the lock and the remote record
        /// are cleared before the local temp file is deleted.
        /// </summary>
        public void CloseFile(string filePath)
        {
            if (VfsUtils.IsVfsFile(filePath) == false)
                return;

            // 0. 파일 IN/OUT XML 해제 (파일 잠금 풀림)
            protocolManager.UnLockFile(filePath);

            // 1. 파일 IN/OUT XML 삭제
            protocolManager.DeleteFile(filePath);

            // 2. 임시파일 삭제
            VfsUtils.DeleteFile(filePath);
        }

        /// <summary>
        /// Falls back to a fixed version string when the engine or its PathManager is absent.
        /// </summary>
        private string GetVersion()
        {
            if (Engine != null && Engine.PathManager != null)
            {
                return Engine.PathManager.ExeVersionName;
            }
            return "0.0.0.0";
        }

        /// <summary>
        /// Falls back to a fixed culture name when the engine or its PathManager is absent.
        /// </summary>
        private string GetCultureName()
        {
            if (Engine != null && Engine.PathManager != null)
            {
                return Engine.PathManager.CultureName;
            }
            return "ko-KR";
        }
    }
}
