using Talretec.Controls;
using HslAppModule;

namespace Hsl.Updater.Edit
{
	// 슬라이드 레이아웃 ComboBox 변경 관련
	class LayoutListUpdater : HslUpdater
	{
	}
}
