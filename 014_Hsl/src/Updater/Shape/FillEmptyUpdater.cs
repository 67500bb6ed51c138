using Hsl.Define;
using HslAppModule;

using TalretecParameterSetModule;
namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 设置形状无填充
    /// </summary>
    class FillEmptyUpdater : HslCheckableUpdater
    {
    }
}
