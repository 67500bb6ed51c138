/*
 * Applies a border color chosen from a color list. OnRun reads the ColorInfo from the sender and
 * converts it to a color set. It clones that set into a fresh set carrying this actor's SetId. The
 * fresh set goes to the engine through the OnSaveColorSet override, and the color is recorded
 * among the recent line colors.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword.Dlg;
using HwordAppModule;
using Talretec.Office.Util;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格边框颜色列表"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_OUTLINE_COLOR_LIST)]
    internal class TableBorderColorListActor : HwordColorPickerActor
    {
        public TableBorderColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_OUTLINE_COLOR)
        {
        }

        protected override bool OnRun(RunEventArgs args)
        {
            // A sender with no color yields null, and nothing is applied.
            ColorInfo colorInfo = OnGetColorInfo(args.Sender);
            if (colorInfo == null)
            {
                return false;
            }

            TalretecParameterSetModule.TalretecParameterSet colorSet =
                ParameterSetUtil.ToColorParameterSet(colorInfo);
            if (colorSet == null)
            {
                return false;
            }

            TalretecParameterSetModule.TalretecParameterSet tempset =
                        new TalretecParameterSetModule.TalretecParameterSet(this.SetId) as
                        TalretecParameterSetModule.TalretecParameterSet;

            // Copies the converted color into tempset; tempset, not colorSet, is the set that gets
            // saved.
            colorSet.Clone(tempset);

            this.OnSaveColorSet(tempset);
            // Records the color in the recent list under the line color type, not the fill type.
            HwordApp.RecentManager.AddColor(HwordApp.PathManager.AppName, colorInfo,
                (int)HwordDefine.ColorType.HWORD_COLOR_TYPE_LINE);
            // Both sets were created in this method and are disposed only after the engine and the
            // recent list have used them.
            colorSet.Dispose();
            tempset.Dispose();
            return true;
        }

        /// <summary>
        /// Sends the saved set straight to the engine as color property 13, the property the
        /// automatic-color actor also sets.
        /// </summary>
        protected override void OnSaveColorSet(TalretecParameterSetModule.TalretecParameterSet set)
        {
            HwordApp.Instance.EngineSiteProxy.SetColorProperty(13u, set);
        }
    }
}
