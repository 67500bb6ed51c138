/*
 * Creates the workspace panel for a panel id string: each known id maps to its own panel type, and
 * any other id gets a plain WorkspaceItem built with the application's control engine. The
 * translate and plug-in panels receive an Init call right after construction. The chat bot panel
 * is built with the control engine and is disabled when the trial period check reports it is over.
 */
using Talretec.Controls.Views;
using Talretec.Frame.Loader;
using Talretec.Office.Dlg;

using Hsl.Dlg;
using ObjectPropertyWS = Lannelia.Dlg.ObjectPropertyWS;

namespace Hsl.Controls
{
    /// <summary>
    /// Hsl自定义的工作面板容器工厂类
    /// </summary>
    public class HslWorkspaceItemFactory : IWorkspaceItemFactory
    {
        /// <summary>
        /// 生成工作面板容器对象
        /// </summary>
        /// <param name="id">面板id</param>
        /// <returns>工作面板容器对象</returns>
        public WorkspaceItem Create(string id)
        {
            // Every branch of the switch assigns this, so the method returns a new panel for every
            // id.
            WorkspaceItem workspaceItem = null;

            switch (id)
            {
                case "IDC_ObjectProperty":
                    workspaceItem = new ObjectPropertyWS();
                    break;

                case "IDC_Translate":
                    workspaceItem = new TranslateWS();
                    TranslateWS translateWS = (TranslateWS)workspaceItem;

                    if (translateWS != null)
                    {
                        // These panels are initialised here, so they are returned ready to use.
                        translateWS.Init();
                    }

                    break;

                case "IDC_AttributeProperty":
                    workspaceItem = new AttributePropertyWS();
                    break;

                case "IDC_PlugIn":
                    workspaceItem = new PlugInWS();
                    PlugInWS ws = (PlugInWS)workspaceItem;

                    if (ws != null)
                    {
                        ws.Init();
                    }

                    break;

                case "IDC_ThemeLayout":
                    workspaceItem = new LayoutWS();
                    break;

                case "IDC_Animation":
                    workspaceItem = new AnimationWS();
                    break;

                case "IDC_ChatBot":
                    workspaceItem = new ChatBotWS(HslApp.ControlEngine);
                    // The panel is still created and returned, only marked disabled.
                    if (HslApp.Instance.Current.IsTrialDaysOver() == true)
                    {
                        workspaceItem.IsDisabled = true;
                    }
                    break;

                case "IDC_Comment":   //批注
                    workspaceItem = new CommentWS();
                    break;
                case "IDC_UserCatalog":
                    workspaceItem = new UserCatalogWS();
                    break;
                // Unknown ids, including any misspelled id, fall back to a generic panel rather
                // than null.
                default:
                    workspaceItem = new WorkspaceItem(HslApp.ControlEngine);
                    break;

            }

            return workspaceItem;
        }
    }
}
