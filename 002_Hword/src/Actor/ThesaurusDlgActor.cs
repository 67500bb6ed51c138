/*
 * Shows the thesaurus dialog only after probing that three dictionaries can be opened, and pairs
 * the thesaurus text field with the dictionary selected-text field. Each probe opens and
 * immediately closes one dictionary, and a failed open stops the chain so the popup returns 0.
 */
using System.Text;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Manager;
using TalretecOfficeModule;

namespace Hword.Actor
{
    class ThesaurusDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // A single string mapping between HPID_THESAURUS_TALK and HPID_DIC_SEL_TEXT.
            ParameterSetConverter converter = new ParameterSetConverter((int)ParameterSetId.HPID_COMMON_START, (int)ParameterSetId.HPID_THESAURUS_START);
            converter.Add((int)ParameterSetId.HPID_THESAURUS_TALK, (int)ParameterSetId.HPID_DATA_TYPE_STRING,
                (int)ParameterSetId.HPID_DIC_SEL_TEXT, (int)ParameterSetId.HPID_DATA_TYPE_STRING,
                false, ParameterSetConverter.ConvertDir.TO_DIC);

            return converter;
        }
        protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            DicManagerProxy dic = new DicManagerProxy();
            // GetDicList runs before GetDicPath is asked for paths by the titles read from the
            // IDS_TITLE_ string resources.
            dic.GetDicList();

            bool isSuccessOpenDic = dic.OpenDIC(dic.GetDicPath(HwordApp.ControlEngine.StringManager.GetString("IDS_TITLE_0x1021")));
            if (isSuccessOpenDic)
            {
                dic.CloseDIC();

                isSuccessOpenDic = dic.OpenDIC(dic.GetDicPath(HwordApp.ControlEngine.StringManager.GetString("IDS_TITLE_0x0c21")));
                if(isSuccessOpenDic)
                {
                    dic.CloseDIC();
                    string strPath = PathManager.SharedDataDir + @"\TalretecDics\";
                    string filename = strPath + "HNCKKTH.dic";
                    isSuccessOpenDic = dic.OpenDIC(filename);
                    if (isSuccessOpenDic)
                    {
                        dic.CloseDIC();
                    }
                }
            }
            

            // isSuccessOpenDic is true here only if all three opens succeeded, since each later
            // probe runs only after the previous one succeeded.
            dic.Dispose();

            if (isSuccessOpenDic)
            {
                return base.OnPopup(ref engineSet);
            }

            return 0;
        }
    }
}
