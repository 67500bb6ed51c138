/*
 * Slide-and-note layout that inherits its behaviour from HslOtherLayout and only reports its own
 * view style to callers.
 */
using System.Windows;

using Talretec.Controls.Manager;

namespace Hsl.Layout
{
    public class HslSlideNoteLayout : HslOtherLayout
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public HslSlideNoteLayout()
        {
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="layoutManager">布局管理器全局唯一实例</param>
        public HslSlideNoteLayout(HslLayoutManager layoutManager, WorkspaceManager workspaceManager) : base(layoutManager, true, workspaceManager)
        {
        }

        #region Implementation of IHslViewLayout

        /// <summary>
        /// 获取当前视图样式
        /// </summary>
        /// <returns></returns>
        public override int GetViewStyle()
        {
            // The layout identifies itself as the slide-note-text view through this value.
            return (int)Define.HslDef.ViewStyle.eViewSilideNoteText;
        }
        #endregion
    }
}
