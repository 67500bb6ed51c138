/*
 * On execute, requests the internal add-in download for "IDS_SlideThemeDesign" and reports its
 * boolean result; the incoming parameter set is ignored.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Util;

namespace Hsl.Actor.Edit
{
    internal class SlideThemeDesignButtonAddinActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            // A false result from the download is returned as false; any other result is returned
            // as true.
            var ret = InternalAddin.TalretecDownloadInternalAddin("IDS_SlideThemeDesign");
            if (ret == false)
            {
                return false;
            }

            return true;
        }
    }
}
