/*
 * A network file dialog that preselects a file type: index 1 when opening and index 0 for any
 * other dialog type. The index is applied after base initialization, and the dispose logic runs
 * only once.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecOfficeModule;

namespace Hsl.Dlg
{
    public class HshowNetworkFileDlg : NetworkFileDlg
    {
        /// <summary>
        /// Set after the first Dispose call, so any later call returns without calling base.Dispose
        /// again.
        /// </summary>
        private bool disposed = false;

        public HshowNetworkFileDlg(Engine engine, NetworkFileDlgType type, CloudServiceType serviceType)
            : base(engine, type, serviceType)
        {
            if (type == NetworkFileDlgType.Open)
            {
                defaultFileTypeIndex = 1;
            }
            else
            {
                defaultFileTypeIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            base.Dispose(disposing);

            disposed = true;
        }

        public override void OnInit()
        {
            base.OnInit();
            // Applies the index chosen in the constructor once base.OnInit has finished.
            SetFileTypeComboSelectedIndex(defaultFileTypeIndex);
        }
    }
}
