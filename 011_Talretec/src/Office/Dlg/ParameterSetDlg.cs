using Talretec.Controls;
using Talretec.Controls.Views;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Dialog whose values travel in a parameter set: the actor hands the set in through Set before
    /// showing it, the bound widgets write into it, and the actor reads it back after OK.
    /// </summary>
    public class ParameterSetDlg : Dialog
    {
        /// <summary>
        /// What an actor's Modify step returns for the dialog; Cancel is 0, so a closed or modeless
        /// dialog counts as cancelled.
        /// </summary>
        public enum DialogResults
        {
            Cancel = 0,
            OK = 1
        }

        private bool disposed;

        /// <summary>
        /// The dialog's values. The dialog owns it: disposing the dialog disposes the set, so an
        /// actor that keeps the set after the dialog is gone sets this to null first.
        /// </summary>
        public TalretecParameterSet Set { get; set; }

        public ParameterSetDlg(Talretec.Controls.Engine engine, string uxXmlPath)
            : base(engine, uxXmlPath)
        {
        }

        public ParameterSetDlg(Talretec.Controls.Engine engine, System.Xml.XmlNode dialogNode)
            : base(engine, dialogNode)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposed && disposing && !IsCacheable)
            {
                disposed = true;
                if (Set != null)
                {
                    Set.Dispose();
                    Set = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
