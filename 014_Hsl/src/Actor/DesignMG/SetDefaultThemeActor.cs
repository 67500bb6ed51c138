/*
 * Selectable theme actor that uses the DocSummaryInfo parameter type and the same
 * control-id-to-group mapping as the remove-theme actor. It does not override the async hook.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;
using Talretec.Controls.Views;
namespace Hsl.Actor.DesignMG {
    class SetDefaultThemeActor : HslSelectEditableActor {
        public SetDefaultThemeActor() {
            this.ParameterType = ParameterType.DocSummaryInfo;
        }

        /// <summary>
        /// Current and user ids map directly. The default id falls back to Theme_User when there
        /// are no default themes, no frame or no UI helper. Any other id gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id) {
            switch (id) {
                case "IDC_CurrentThemeGroup":
                    return (int)EN_GROUP_INDEX.Theme_Current;
                case "IDC_UserThemeGroup":
                    return (int)EN_GROUP_INDEX.Theme_User;
                case "IDC_DefaultThemeGroup":
                    var frame = HslApp.Instance.Current;
                    if (frame == null) return (int)EN_GROUP_INDEX.Theme_User;
                    HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper == null) return (int)EN_GROUP_INDEX.Theme_User;
                    return (uiHelper.GetThemeCount((int)EN_GROUP_INDEX.Theme_Default) > 0) ? (int)EN_GROUP_INDEX.Theme_Default : (int)EN_GROUP_INDEX.Theme_User;
                default:
                    return -1;
            }
        }

    }
}
