using System.Windows;
using System.Windows.Interop;

using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Hsl.Define;

namespace Hsl.Actor.File
{
    /// <summary>
    /// 한셀 문서 형식으로 파일 오픈하는 Actor
    /// </summary>
    class HCellTypeDocumentActor : TypeDocumentBaseActor
    {
        public HCellTypeDocumentActor()
        {
            // Opens a new spreadsheet document through the base class.
            DocType = ".cell";
        }
    }
}
