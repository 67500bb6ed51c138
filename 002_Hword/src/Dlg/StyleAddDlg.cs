/*
 * Adds a new paragraph style. The name edit is prefilled with the next default style name, and a
 * preview renders the dialog's parameter set after converting it through the ToEngineSet handler.
 * The Modify button copies the typed name into the set and raises ExecuteModify for the owner. OK
 * validates the name, then replaces the style status set with one that carries the name, the
 * paragraph type and a value copied from the current status set, and marks the set as an addition.
 */
using System;

using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

using TalretecParameterSetModule;


namespace Hword.Dlg
{
    public class StyleAddDlg : ParameterSetDlg
    {
        public event RoutedEventHandler ExecuteModify;

        public StyleAddDlg(Engine engine) : base(engine, "hword_style_add_dlg.xml")
        {
        }

        /// <summary>
        /// The disposed flag makes a second call return at once; handlers are released only on the
        /// managed path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            ExecuteModify.Dispose();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        private void InitComponent()
        {
            // 기본서식명 설정
            styleNameEdit = Find("IDC_Edit_Style_Name") as ITalretecTextEditable;
            if (styleNameEdit != null)
            {
                Binder.BindEdit(styleNameEdit, Set, (int)ItemId.ID_StyleName, false);
                // The text is set after binding, so the generated default name replaces what the
                // binding displayed.
                styleNameEdit.Text = StyleDlgUtil.GetNextDefaultStyleName();
            }


            // 미리보기
            stylePreview = Find("IDC_Preview_Style") as StyleDlgPreview;
            if (stylePreview != null)
            {
                // The preview's preset text is taken from the name edit, so the edit must already
                // have been found.
                stylePreview.presetText = styleNameEdit.Text;
                DrawPreview();
            }

            // 수정 버튼
            Button modifyButton = Find("IDC_Modify") as Button;
            if (modifyButton != null)
            {
                modifyButton.Commanding += ModifyButton_Commanding;
            }
        }

        protected override void OnOK()
        {
            // A new style has no index yet, so -1 is passed to the name check.
            int styleIndex = -1;
            string styleName = styleNameEdit.Text;

            styleName = StyleDlgUtil.CheckStyleName(styleIndex, styleName, false);
            if (string.IsNullOrEmpty(styleName))
            {
                string strMsg = HwordApp.StringManager.GetString("IDS_StyleAddErrorName");
                HwordApp.Framework.WarningMessage(strMsg);
                return;
            }

            TalretecParameterSet curSet = Set.GetItemSet((int)ItemId.ID_StyleStatusSet);
            TalretecParameterSet newSet;

            // 아이디어 모양에 대한 파라미터셋을 설정한다.
            if (Set.ItemExist((int)ItemId.ID_ChangeStyleStatusSet))
            {
                // A pending changed status set is reused when the set holds one; otherwise a fresh
                // set is created.
                newSet = Set.GetItemSet((int)ItemId.ID_ChangeStyleStatusSet);
            }
            else
            {
                newSet = new TalretecParameterSet(515);
            }

            newSet.SetString(513, styleName);
            newSet.SetInt(514, 9, (int)StyleType.FORMAT_PARA);
            newSet.SetInt(515, 4, curSet.GetInt(515));

            // The old status set is removed before the new one is stored under the same item, and
            // ID_StyleIsAdd is set to 1 to mark the result as an addition.
            Set.RemoveItem((int)ItemId.ID_StyleStatusSet);
            Set.SetInt((int)ItemId.ID_StyleIsAdd, 9, 1);
            Set.SetString((int)ItemId.ID_StyleName, styleName);
            Set.SetItemSet((int)ItemId.ID_StyleStatusSet,  newSet);

            newSet.Dispose();
            newSet = null;

            curSet.Dispose();
            curSet = null;

            base.OnOK();
        }

        public enum ItemId
        {
            None = -1,

            ID_StyleIsAdd,
            ID_StyleIndex,				// StyleType
            ID_StyleName,				// Wchar String
            ID_StyleStatusSet,			// ParameterSet
            ID_ChangeStyleStatusSet,	// ParameterSet
        }

        public enum SetId
        {
            Main = 0
        }

        /// <summary>
        /// Does nothing without a preview. ToEngineSet always has a handler here (the actor attaches
        /// one before the dialog shows); the converted set is then owned by the preview.
        /// </summary>
        public void DrawPreview()
        {
            if (stylePreview == null)
            {
                return;
            }

            stylePreview.Set = ToEngineSet(Set);
            stylePreview.InvalidateVisual();
        }

        private void ModifyButton_Commanding(object sender, EventArgs e)
        {
            // The typed name is written to the set before ExecuteModify is raised, so the handler
            // sees it; the event arguments are null.
            string styleName = styleNameEdit.Text;

            Set.SetString((int)ItemId.ID_StyleName, styleName);

            if (ExecuteModify != null)
            {
                ExecuteModify(this, null);
            }
        }

        #region Private Data

        /// <summary>
        /// Because this event returns a value, invoking it with several handlers attached yields
        /// only the last handler's result.
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        private ITalretecTextEditable styleNameEdit;
        private StyleDlgPreview stylePreview;


        private enum StyleType
        {
            FORMAT_PARA = 0
        }

        private bool disposed;
        #endregion
    }
}
