/*
 * Adds nothing to OutlineColorActor, so it runs exactly as that actor under another class name.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Hword.Actor.Shape
{
    internal class OutlineZoneHeaderColorActor : OutlineColorActor
    {
        #region 构造函数
        public OutlineZoneHeaderColorActor() { }
        #endregion
    }

}
