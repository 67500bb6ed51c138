using Talretec.Controls;
using static Hsl.Define.HslAnimationDef;

namespace Hsl.Dlg
{
    /// <summary>
    /// アニメーション消えるダイアログ
    /// </summary>
    internal sealed class AnimationFinishEtcDlg : AnimationEtcBaseDlg
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="engine"></param>
        public AnimationFinishEtcDlg(Engine engine)
            : base(engine, "hshow_animation_finish_etc_dlg.xml", AnimationType.AnimationTypeDisappear)
        {
        }
    }
}
