/*
 * Gates the dictionary command before handing it to the base actor's Run. The decision uses two
 * framework options and whether TalretecDic.exe sits in the folder resolved from ${App}.
 */
using Talretec.Office.Util;
using Talretec.Controls;

namespace Hword.Actor
{
    class DicDlgActor : HwordActor
    {
        public override bool Run(RunEventArgs args)
        {
            bool tOfficeApp = HwordApp.Framework.IsOption(OptionAttr.TalroTo);
            bool lightsizeOption = HwordApp.Framework.IsOption(OptionAttr.LightSize);
            const string dic_app_file_name = @"\TalretecDic.exe";
            string dicAppPath = TalretecOfficeModule.PathUtil.PathToAbsolute("${App}") + dic_app_file_name;

            bool isDicAppFileExist = System.IO.File.Exists(dicAppPath);

            // With neither option set, the command fails only when the executable is also missing.
            if (!tOfficeApp && !lightsizeOption && !isDicAppFileExist)
                return false;

            // Having both options set blocks the command even when the executable exists.
            if (tOfficeApp && lightsizeOption)
                return false;

            return base.Run(args);
        }
    }
}
