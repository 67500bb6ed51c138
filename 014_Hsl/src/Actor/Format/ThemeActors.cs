/*
 * Provides theme file actors. The browse actor opens an open-theme file dialog with an empty
 * initial path and stores the chosen file as a one-element array in item 28672. The save actor
 * opens a save-theme dialog starting at the path in item 16384 and writes the chosen file back to
 * that item. Both report UnModified when the dialog fails or returns no info or no file name, and
 * report Modified otherwise. The download actor returns the result of the add-in download call.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;
using Talretec.Util;
using System;

namespace Hsl.Actor.Format
{
    class BrowseThemeDlgActor : HslActor
    {
        protected override int OnModify(ref TalretecParameterSet set)
        {
            HslFileDialogManager.HslFileDialogInfo dlgInfo = null;

            HslFileDialogManager dlgManager = HslFileDialogManager.Instance;
            bool ok = dlgManager.OnPopupDialog(HslFileDialogManager.Type.OpenTheme, "",
                out dlgInfo, true, false, 0, null, null, null);
            if (!ok)
            {
                return (int)HslActor.Modified.UnModified;
            }

            if (dlgInfo == null)
            {
                return (int)HslActor.Modified.UnModified;
            }

            if (string.IsNullOrEmpty(dlgInfo.FileName))
            {
                return (int)HslActor.Modified.UnModified;
            }

            TalretecParameterArray fileList = new TalretecParameterArray(1);
            fileList.SetString(0, dlgInfo.FileName);

            set.SetItemArray(28672, fileList);

            return (int)HslActor.Modified.Modified;
        }
    }
    class SaveThemeDlgActor : HslActor
    {
        protected override int OnModify(ref TalretecParameterSet set)
        {
            // The path read here seeds the dialog, and the same item receives the chosen file, so
            // a cancelled dialog leaves it unchanged.
            string path = set.GetString(16384);

            HslFileDialogManager.HslFileDialogInfo dlgInfo = null;

            HslFileDialogManager dlgManager = HslFileDialogManager.Instance;
            bool ok = dlgManager.OnPopupDialog(HslFileDialogManager.Type.SaveTheme, path,
                out dlgInfo, true, false, 0, null, null, null);
            if (!ok)
            {
                return (int)HslActor.Modified.UnModified;
            }

            if (dlgInfo == null)
            {
                return (int)HslActor.Modified.UnModified;
            }

            if (string.IsNullOrEmpty(dlgInfo.FileName))
            {
                return (int)HslActor.Modified.UnModified;
            }

            set.SetString(16384, dlgInfo.FileName);

            return (int)HslActor.Modified.Modified;
        }
    }
    class DownloadThemesActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (!InternalAddin.TalretecDownloadInternalAddin("IDS_DownloadThemes"))
            {
                return false;
            }

            return true;
        }
    }
}
