using Talretec.Controls.Widgets;
using Hsl;
using Hsl.Define;
using HslAppModule;
using TalretecOfficeModule;


namespace Hsl.Updater
{
    /// <summary>
    /// ClipboardDeleteAll용 업데이트 클래스
    /// </summary>
    class ClipboardDeleteAllUpdater : ClipboardListUpdater
    {
    }
}
