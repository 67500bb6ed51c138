/*
 * Adds nothing to FillColorActor, so it runs exactly as that actor under another class name.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Hword.Actor.Shape
{
    internal class FillZoneHeaderColorActor : FillColorActor
    {
        #region 构造函数
        public FillZoneHeaderColorActor() { }
        #endregion
    }

}
