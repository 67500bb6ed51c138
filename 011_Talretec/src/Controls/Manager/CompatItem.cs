/*
 * Holds one compatibility message entry: option, dialog id, message text, style and an argument
 * object. The constructor sets all of them, and they stay writable afterwards.
 */
using System;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// 개별 호환 문구 클래스 (struct가 아님)
    /// </summary>
    public class CompatItem : IDisposable
     {
        bool disposed;
        public string Option { get; set; }

        public string DlgId { get; set; }

        public string Msg { get; set; }

        public CompatStyle Style { get; set; }

        public object Args { get; set; }

        public CompatItem(string option, string dlgId, string msg, CompatStyle style, object args)
        {
            Option = option;
            DlgId = dlgId;
            Msg = msg;
            Style = style;
            Args = args;
        }
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Only the reference fields are cleared and Style is left as it is. A second call does
            // nothing.
            if (disposing)
            {
                Option = null;
                DlgId = null;
                Msg = null;
                Args = null;
            }

            disposed = true;
        }
    }
}
