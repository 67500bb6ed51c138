/*
 * A dialog subclass that only passes the engine, its layout file name and the AnimationTypeImpose
 * type to AnimationEtcBaseDlg, adding no behavior of its own.
 */
using Hsl.Define;

using Talretec.Controls;
using static Hsl.Define.HslAnimationDef;

namespace Hsl.Dlg
{
    /// <summary>
    /// 强调动画
    /// </summary>
    internal sealed class AnimationEmphasisEtcDlg : AnimationEtcBaseDlg
    {
        public AnimationEmphasisEtcDlg(Talretec.Controls.Engine engine)
            : base(engine, "hshow_animation_emphasis_etc_dlg.xml", HslAnimationDef.AnimationType.AnimationTypeImpose)
        {
        }
    }
}
