/*
 * Handout master layout that adds nothing to HslOtherLayout except a view mode. Its main
 * constructor passes both managers and a fixed true flag to the base, and it reports the
 * handout-master view mode.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Hsl.Layout
{
    /// <summary>
    /// 讲义母版
    /// </summary>
    public class HslHandoutMasterLayout : HslOtherLayout
    {
        #region 构造

        public HslHandoutMasterLayout()
        {

        }

        /// <summary>
        /// 讲义母版构造Layout
        /// </summary>
        /// <param name="layoutManager">布局管理器</param>
        /// <param name="workspaceManager">空间管理器</param>
        public HslHandoutMasterLayout(HslLayoutManager layoutManager, WorkspaceManager workspaceManager)
            : base(layoutManager, true, workspaceManager)
        {

        }
         

        #endregion

        #region 免费视图ViewStyle

        /// <summary>
        /// 界面的显示模式
        /// </summary>
        /// <returns></returns>
        public override int GetViewStyle()
        {
            // The ViewMode enum value is cast to int to match the override's return type.
            return (int)ViewMode.HandOutMaster;
        }


        #endregion
    }
}
