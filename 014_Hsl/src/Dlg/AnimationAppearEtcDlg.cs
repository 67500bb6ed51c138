using Hsl.Define;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using static Hsl.Define.HslAnimationDef;

namespace Hsl.Dlg
{
    /// <summary>
    /// 进入动画
    /// </summary>
    internal sealed class AnimationAppearEtcDlg : AnimationEtcBaseDlg
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine">Talretec.Controls.Engine对象引用</param>
        public AnimationAppearEtcDlg(Talretec.Controls.Engine engine)
            : base(engine, "hshow_animation_appear_etc_dlg.xml", HslAnimationDef.AnimationType.AnimationTypeAppear)
        {
        }
    }
}
