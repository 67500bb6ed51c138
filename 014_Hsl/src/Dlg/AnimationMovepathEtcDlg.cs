using Talretec.Controls;
using static Hsl.Define.HslAnimationDef;

namespace Hsl.Dlg
{
    /// <summary>
    /// アニメーション動作パスダイアログ
    /// </summary>
    internal sealed class AnimationMovepathEtcDlg : AnimationEtcBaseDlg
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="engine"></param>
        public AnimationMovepathEtcDlg(Engine engine)
            : base(engine, "hshow_animation_movepath_etc_dlg.xml", AnimationType.AnimationTypeMotion)
        {
        }
    }
}
