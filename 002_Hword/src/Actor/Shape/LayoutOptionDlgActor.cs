/*
 * Behaves as its object property workspace base actor, except that the constructor sets TabIndex
 * to 4.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 排版选项
    /// </summary>
	internal class LayoutOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        #region 构造函数
        public LayoutOptionDlgActor()
        {
            TabIndex = 4;
        }
        #endregion
    }

}
