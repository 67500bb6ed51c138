/*
 * Base for actors that open an office file of one fixed type: subclasses set DocType in their
 * constructors, and running passes it to OfficeUtil.OpenOfficeFile.
 */
using System.Windows;
using System.Windows.Interop;

using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Office.Util;
using Hsl.Define;

namespace Hsl.Actor.File
{
    /// <summary>
    /// 문서 파일 형식에 따른 Actor의 Base Class
    /// </summary>
    class TypeDocumentBaseActor : HslFrameActor
    {
        protected string DocType { get; set; }

        public TypeDocumentBaseActor()
        {
            DocType = "";
        }

        protected override bool OnRun(RunEventArgs args)
        {
            // The base constructor leaves DocType empty, so running the base class itself returns
            // false without opening anything.
            if (string.IsNullOrEmpty(DocType))
                return false;

            return OfficeUtil.OpenOfficeFile(HslApp.ControlEngine, DocType, 0, false, false);
        }
    }
}
