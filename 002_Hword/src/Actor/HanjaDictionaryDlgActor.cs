/*
 * Checks that the hanja dictionary file exists and that the engine set carries selected text
 * before letting the base actor show the dialog. Each failed check returns 0 without a popup.
 */
using System.Text;
using Talretec.Util;
using TalretecParameterSetModule;
using Talretec.Controls;

namespace Hword.Actor
{
    class HanjaDictionaryDlgActor : HwordDlgActor
    {
         protected override int OnPopup(ref TalretecParameterSet engineSet)
         {
             string hanjaFileFullPath = HwordApp.PathManager.BinDir + @"ProofTools\Dics\JAJUN.DIC";
             // In the light-size build without TalroTo, a missing file triggers an add-in
             // download. In every other option combination, it shows a load error instead.
             if (!HwordApp.ControlEngine.Framework.IsOption(OptionAttr.TalroTo) &&
                 HwordApp.ControlEngine.Framework.IsOption(OptionAttr.LightSize))
             {
                 if (!PathUtil.ExistsFile(hanjaFileFullPath))
                 {
                     InternalAddin.TalretecDownloadInternalAddin("IDS_HanjaDictionary");
                     return 0;
                 }
             }
             else
             {
                 if (!PathUtil.ExistsFile(hanjaFileFullPath))
                 {
                     HwordApp.Framework.ErrorMessageUsingKey("IDS_HANJA_LOAD_ERR");
                     return 0;
                 }
             }
            
            // Reached only once the file exists. An empty or null selection gets an info message
            // instead of the dialog.
            string selectString = engineSet.GetString((int)ParameterSetId.HPID_DIC_SEL_TEXT);
            if (string.IsNullOrEmpty(selectString))
            {
                HwordApp.Framework.InfoMessageUsingKey("IDS_JAJUN_NODATA_MSG");
                return 0;
            }

            return base.OnPopup(ref  engineSet);
        }
    }
}
