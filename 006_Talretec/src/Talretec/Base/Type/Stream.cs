using System;
using System.IO;

namespace Talretec.Base.Type
{
    /// <summary>
    /// The bytes of a file held in memory: loaded from one path and saved to another.
    /// </summary>
    public sealed class Stream : IDisposable
    {
        private byte[] data;

        private Stream(byte[] data)
        {
            this.data = data;
        }

        public static Stream Load(string pathName)
        {
            Debug.AssertThrow(!string.IsNullOrEmpty(pathName), ErrorCode.InvalidArgument);

            return new Stream(File.ReadAllBytes(pathName));
        }

        public void Save(string pathName)
        {
            Debug.AssertThrow(!string.IsNullOrEmpty(pathName), ErrorCode.InvalidArgument);
            Debug.AssertThrow(data != null, ErrorCode.InvalidOperation);

            File.WriteAllBytes(pathName, data);
        }

        public void Dispose()
        {
            data = null;
        }
    }
}
