using System;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// XML-backed settings store (the option, recent and custom info files).
    /// </summary>
    public sealed class IniManager : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
