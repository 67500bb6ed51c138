/*
 * Lets the user edit a style's name and alias. The edit starts with the current name, or with
 * name,alias when an alias exists. OK validates the text against the style's index and stores the
 * result as ID_StyleAlias.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;


namespace Hword.Dlg
{
    public class StyleRenameDlg : ParameterSetDlg
    {
        public StyleRenameDlg(Engine engine) : base(engine, "hword_style_rename_dlg.xml")
        {
        }

        public enum ItemId
        {
            None = -1,
            ID_StyleIndex,	// : 수정할 스타일 index(StyleType)
            ID_StyleAlias,	// : 대체스타일명 입력
        }

        public enum SetId
        {
            Main = 0
        }
        /// <summary>
        /// Returns an empty string when there is no active frame, which OnInitDialog treats as
        /// having no alias.
        /// </summary>
        private string GetStyleName(int styleIndex, bool isAlias)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return "";
            }
            return frame.FrameProxy.GetUIHelper().GetStyleName(styleIndex, isAlias);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            styleNameEdit = Find("IDC_Edit_Style_Name") as Edit;

            if (styleNameEdit != null && Set.ItemExist((int)ItemId.ID_StyleIndex))
            {
                editStyleIndex = Set.GetInt((int)ItemId.ID_StyleIndex);
                string styleName = GetStyleName(editStyleIndex, false);
                string aliasName = GetStyleName(editStyleIndex, true);

                if (aliasName.Length == 0)
                {
                    styleNameEdit.Text = styleName;
                    return;
                }

                // Both inserts go at the end, so the name Body with the alias Text becomes
                // Body,Text.
                styleName = styleName.Insert(styleName.Length, ",");
                styleName = styleName.Insert(styleName.Length, aliasName);
                styleNameEdit.Text = styleName;
            }
        }

        protected override void OnOK()
        {
            string styleName = styleNameEdit.Text;
            // If the set has no ID_StyleIndex, editStyleIndex is still 0 when the name is checked.
            styleName = StyleDlgUtil.CheckStyleName(editStyleIndex, styleName, false);
            // An empty result shows a warning and returns without calling base.OnOK.
            if (string.IsNullOrEmpty(styleName))
            {
                string strMsg = HwordApp.StringManager.GetString("IDS_StyleAddErrorName");
                HwordApp.Framework.WarningMessage(strMsg);
                return;
            }

            Set.SetString((int)ItemId.ID_StyleAlias, styleName);

            base.OnOK();
        }

        int editStyleIndex = 0;

        private ITalretecTextEditable styleNameEdit;
    }
}
