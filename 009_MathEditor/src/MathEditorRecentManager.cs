using System;

using Talretec.Office.Util;

namespace MathEditor
{
    /// <summary>
    /// Recent-color storage for the editor, keyed by the app name below.
    /// </summary>
    public class MathEditorRecentManager : OfficeRecentManager
    {
        /// <summary>
        /// 최근 문서 런타임 구분자
        /// </summary>
        public static String appName = "MathEditor";
    }
}
