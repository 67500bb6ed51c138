using HslAppModule;
using Talretec.Controls;

namespace Hsl.Updater.Edit
{
    // 디자인 -> 슬라이드 테마 적용 콤보리스트
	class SlideThemeDesignListUpdater : HslUpdater
	{
	}

    // 단축메뉴에서 index 없이 일괄 적용
    class InsertAllSlideThemeDesignUpdater : HslUpdater
    {
    }
}
