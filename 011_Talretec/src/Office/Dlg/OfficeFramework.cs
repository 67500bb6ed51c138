using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Framework of the office programs. Each program derives its own to resolve its resources and
    /// route external commands; the engine proxies are handed it as their framework site.
    /// </summary>
    public class OfficeFramework : Talretec.Controls.Framework
    {
        public OfficeFramework()
            : base()
        {
        }
    }
}
