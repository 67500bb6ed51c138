/*
 * Asks for a print-to-file name, stores it in the set as PrintToFileName with a .prn extension and
 * returns 1. A cancelled dialog or an empty name returns 0 and leaves the set unchanged.
 */
using Talretec.IO;
using TalretecParameterSetModule;
using System.Windows.Forms;

namespace Hsl.Actor.File
{
    class PrintToFileActor : HslActor
    {
        protected override int OnModify(ref TalretecParameterSet set)
        {
            HslFileDialogManager.HslFileDialogInfo outFileInfo = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.PrintToFile, "", out outFileInfo))
            {
                string filename = string.Empty;
                filename = outFileInfo.FileName;

                if (!string.IsNullOrEmpty(filename))
                {
                    // The comparison is case-sensitive and appends rather than replaces: out
                    // becomes out.prn, out.txt becomes out.txt.prn, and out.PRN becomes
                    // out.PRN.prn.
                    if (System.IO.Path.GetExtension(filename) != ".prn")
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.AppendFormat("{0}.prn", filename);
                        filename = sb.ToString();
                    }

                    set.SetString(TalretecParameterSetModule.Const.D.PrintToFileName, filename);
                    return 1;
                }
            }
            return 0;
        }
    }
}
