using System.Windows;
using System.Windows.Interop;

using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Hsl.Define;

namespace Hsl.Actor.File
{
    /// <summary>
    /// 한워드 문서 형식으로 파일 오픈하는 Actor
    /// </summary>
    class HWordTypeDocumentActor : TypeDocumentBaseActor
    {
        public HWordTypeDocumentActor()
        {
            // Opens a new word-processor document through the base class.
            DocType = ".hwdt";
        }
    }
}
