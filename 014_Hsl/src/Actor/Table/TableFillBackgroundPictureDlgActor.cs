/*
 * Lets the user pick an image and writes it into the set: a one-entry array holding the file name
 * under 28672, and 28675 set to 1 when the picture is to be included in the document, else 0.
 * Returns 1 when the set was filled and 0 otherwise.
 */
using System;

using Hsl.Define;
using Hsl.Dlg;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Actor.Table
{
    class TableFillBackgroundPictureDlgActor : Hsl.Actor.HslActor
    {
        protected override int OnModify(ref TalretecParameterSet set)
        {
            if (HslApp.Instance.Current == null)
                return 0;

            Hsl.HslFileDialogManager.HslFileDialogInfo info = null;
            // A dialog that reports success but gives no info returns 0 at once.
            if (Hsl.HslFileDialogManager.Instance.OnPopupDialog(Hsl.HslFileDialogManager.Type.Image, "", out info, false)
                && info == null)
            {
                return 0;
            }

            // Missing info or an empty file list also returns 0, and the set is left untouched.
            if (info == null ||
                info.FileNames == null ||
                info.FileNames.Length == 0)
            {
                return 0;
            }

            TalretecParameterArray array = new TalretecParameterArray(1);
            array.SetString(0, info.FileName);
            set.SetItemArray(28672, array);
            set.SetUInt(28675, 6, info.IsIncludeDocument ? 1 : 0);

            return 1;
        }
    }
}
