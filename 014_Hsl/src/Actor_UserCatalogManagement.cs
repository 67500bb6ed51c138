/*
 * Actors for the user catalog panel, whose groups are Expander widgets inside the linear found by
 * id "IDC_UserCatalogLinear". Store and load ask for a folder and put it into a directory record.
 * Save and initialise send a catalog set, while add, remove and rename fill an item record with
 * group and item indexes. Most of them first record each expander's open state through HslUIHelper
 * and tag their set with the linear's hash code as the component id; this is the same key used for
 * that open state, so the helper and the action refer to the same panel. Most finish by requesting
 * a single-document view update.
 */
using System.Windows.Forms;
using TalretecParameterSetModule;
using HslAppModule;

using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Hsl.Define;
using Hsl.Define.HslID;

namespace Hsl
{
    namespace Actor
    {
        namespace UserCatalog
        {
            /// <summary>
            /// CatalogSet identifies the set sent by the save and initialise actors; the other
            /// three ids build the folder record in the store and load actors.
            /// </summary>
            static class UserCatalogParameterId
            {
                public const int CatalogSet = 12491;
                public const int DirSet = 12292;
                public const int DirArray = 28672;
                public const int DirRecord = 28673;
            }

            class StoreUsertCatalogActor : HslActor
            {
                /// <summary>
                /// Lets the user pick a folder and, when one is chosen, fills the passed set with a
                /// one-entry directory record and the linear's component id, then returns 1. A
                /// missing frame or helper, a cancelled dialog or an empty path returns 0 and adds
                /// nothing to the set.
                /// </summary>
                protected override int OnModify(ref TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return 0;
                    }

                    HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper == null)
                    {
                        return 0;
                    }

                    FolderBrowserDialog dialog = new FolderBrowserDialog();

                    dialog.ShowNewFolderButton = true;

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Open states are saved as soon as the dialog returns OK, before the path
                        // is checked, so they are recorded even when the path turns out to be
                        // empty.
                        int i = 0;
                        Linear linear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
                        foreach (Widget widget in linear.Children)
                        {
                            // The hard cast requires every child of the linear to be an Expander;
                            // any other widget throws InvalidCastException.
                            Expander expander = (Expander)widget;

                            // The index i is the expander's position in the linear, and the
                            // linear's hash code keys the state to this panel instance.
                            uiHelper.SetUserCatalogOpenStatus(i, expander.IsExpand, linear.GetHashCode());
                            i++;
                        }

                        string dir = dialog.SelectedPath;

                        if (string.IsNullOrEmpty(dir) == false)
                        {
                            TalretecParameterSet recordSet = new TalretecParameterSet(UserCatalogParameterId.DirSet);
                            // A one-element array carries the single selected path.
                            TalretecParameterArray array = new TalretecParameterArray(1);
                            array.SetString(0, dir);

                            recordSet.SetItemArray(UserCatalogParameterId.DirArray, array);

                            set.SetItemSet(UserCatalogParameterId.DirRecord, recordSet);
                            set.SetUInt((int)CommonSetId.ID_P_COMP_ID, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, linear.GetHashCode());

                            return 1;
                        }
                    }

                    return 0;
                }
            }


            class LoadUsertCatalogActor : HslActor
            {
                /// <summary>
                /// Same folder flow as the store actor, but it does not save open states, and it
                /// requests the view update itself before returning 1.
                /// </summary>
                protected override int OnModify(ref TalretecParameterSet set)
                {
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return 0;
                    }

                    FolderBrowserDialog dialog = new FolderBrowserDialog();

                    dialog.ShowNewFolderButton = true;

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string dir = dialog.SelectedPath;

                        if (string.IsNullOrEmpty(dir) == false)
                        {
                            TalretecParameterSet recordSet = new TalretecParameterSet(UserCatalogParameterId.DirSet);
                            Linear linear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;

                            TalretecParameterArray array = new TalretecParameterArray(1);
                            array.SetString(0, dir);

                            recordSet.SetItemArray(UserCatalogParameterId.DirArray, array);

                            set.SetItemSet(UserCatalogParameterId.DirRecord, recordSet);
                            set.SetUInt((int)CommonSetId.ID_P_COMP_ID, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, linear.GetHashCode());

                            HslApp.Framework.Update((int)Hsl.Define.HslDef.UpdateViewFlag.VIEW_SINGLE_DOC);

                            return 1;
                        }
                    }

                    return 0;
                }
            }

            class SaveUsertCatalogActor : HslFrameActor
            {
                /// <summary>
                /// Saves the catalog of the panel whose button was pressed. The Linear two parents
                /// above the sender is searched for the catalog linear, the open states are
                /// recorded, and the save action runs with that linear's component id.
                /// </summary>
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    // The sender must sit two levels below a Linear; otherwise the run returns
                    // false.
                    Linear linear = args.Sender.Parent.Parent as Linear;
                    if (linear == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper == null)
                    {
                        return false;
                    }

                    int i = 0;
                    Linear savedLinear = linear.Find("IDC_UserCatalogLinear", true) as Linear;

                    foreach (Widget widget in savedLinear.Children)
                    {
                        Expander expander = (Expander)widget;

                        uiHelper.SetUserCatalogOpenStatus(i, expander.IsExpand, savedLinear.GetHashCode());
                        i++;
                    }

                    TalretecParameterSet set = new TalretecParameterSet(UserCatalogParameterId.CatalogSet);
                    set.SetUInt((int)CommonSetId.ID_P_COMP_ID, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, savedLinear.GetHashCode());

                    bool ret = frame.ExecuteSetAction(ActionId, set);
                    // The view update is requested whether or not the action succeeded, and the
                    // action's result is what gets returned.
                    HslApp.Framework.Update((int)Hsl.Define.HslDef.UpdateViewFlag.VIEW_SINGLE_DOC);

                    return ret;
                }
            }

            class InitUsertCatalogActor : HslActor
            {
                /// <summary>
                /// Asks for confirmation first; on No nothing runs and false is returned.
                /// </summary>
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    if (HslApp.Framework.InfoMessage((string)HslApp.StringManager.GetString("IDS_UserCatalogConfirm", ContainerType.MessageBox), HslApp.StringManager.GetString("IDS_UserCatalog", ContainerType.None), Talretec.Controls.Framework.MB_YESNO) == Talretec.Controls.Framework.IDYES)
                    {
                        Linear savedLinear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;

                        // The parameter is reassigned, so any values the caller put in set are not
                        // passed to base.OnExecute; only the new catalog set with the component id
                        // is.
                        set = new TalretecParameterSet(UserCatalogParameterId.CatalogSet);
                        set.SetUInt((int)CommonSetId.ID_P_COMP_ID, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, savedLinear.GetHashCode());

                        bool ret = base.OnExecute(set);

                        HslApp.Framework.Update((int)Hsl.Define.HslDef.UpdateViewFlag.VIEW_SINGLE_DOC);

                        return ret;
                    }

                    return false;
                }
            }

            class AddUsertCatalogItemActor : HslActor
            {
                /// <summary>
                /// Prepares defaults for a new item in group 0. It makes sure the catalog workspace
                /// is shown, records the IDC_UserCatalog group as open and keeps the other groups'
                /// states, then fills an item record whose item index is the current count.
                /// </summary>
                protected override bool OnGetDefault(ref TalretecParameterSet set)
                {
                    if (set == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper == null)
                    {
                        return false;
                    }

                    // The workspace is opened first because the catalog linear is looked up right
                    // after; if it is still not found, false is returned.
                    if (frame.WorkspaceSite.IsVisible((int)AppID.ID_U_WORKSPACE_USERCATALOG_VIEW) == false)
                    {
                        HslApp.ActorManager.Run("UserCatalogWorkspace", null);
                    }

                    Linear linear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
                    if (linear == null)
                    {
                        return false;
                    }

                    for (int i = 0; i < linear.Count; i++)
                    {
                        Expander expander = linear.GetAt(i) as Expander;
                        if (expander != null)
                        {
                            List list = expander.Child as List;
                            
                            // The group holding the IDC_UserCatalog list is recorded as open
                            // whatever its current state; other expanders keep theirs.
                            if (list != null && list.Id != null && list.Id == "IDC_UserCatalog")
                            {
                                uiHelper.SetUserCatalogOpenStatus(i, true, linear.GetHashCode());
                            }
                            else
                            {
                                uiHelper.SetUserCatalogOpenStatus(i, expander.IsExpand, linear.GetHashCode());
                            }
                        }
                    }

                    TalretecParameterSet itemSet = new TalretecParameterSet((int)AppSetID.ID_HF_USERCATALOG_APP);
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_GROUP, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, 0);
                    // The item index equals the count of group 0, so with 3 items the new record
                    // points at index 3, one past the last existing item.
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_ITEM, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, uiHelper.GetUserCatalogCount(0, linear.GetHashCode()));

                    set.SetItemSet((int)UserCatalogSetID.ID_P_USERCATALOG_RECORD, itemSet);
                    set.SetUInt((int)CommonSetId.ID_P_COMP_ID, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, linear.GetHashCode());
                    // The default item name comes from the IDS_UserCatalog string.
                    set.SetString((int)CommonSetId.ID_P_STRING, (string)HslApp.StringManager.GetString("IDS_UserCatalog", ContainerType.None));

                    HslApp.Framework.Update((int)Hsl.Define.HslDef.UpdateViewFlag.VIEW_SINGLE_DOC);

                    return true;
                }
            }

            class RemoveUsertCatalogItemActor : HslSelectEditableActor
            {
                /// <summary>
                /// Removes the list entry that triggered the run from group 0, records the open
                /// states, and refreshes the view; true is returned once a frame, helper and list
                /// were found, whether or not an action ran.
                /// </summary>
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper == null)
                    {
                        return false;
                    }

                    List list = null;
                    // The list widget is taken from the second entry of AddedDatas; if it is not a
                    // List, false is returned.
                    list = args.AddedDatas[1] as List;
                    if (list == null)
                    {
                        return false;
                    }

                    // ExecuteIndex gives the item index, and the group is fixed at 0.
                    int itemIndex = list.ExecuteIndex;
                    int groupIndex = 0;

                    // An index of -1 gives a null set; then no component id is attached, and the
                    // action, if its id is not -1, runs without parameters.
                    TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);

                    int i = 0;
                    Linear savedLinear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
                    foreach (Widget widget in savedLinear.Children)
                    {
                        Expander expander = (Expander)widget;

                        uiHelper.SetUserCatalogOpenStatus(i, expander.IsExpand, savedLinear.GetHashCode());
                        i++;
                    }

                    int actionId = OnGetActionId(groupIndex, itemIndex);
                    if (set != null)
                    {
                        set.SetUInt((int)CommonSetId.ID_P_COMP_ID, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, savedLinear.GetHashCode());
                    }

                    // An action id of -1 skips execution, but the view update below still happens.
                    if (actionId != -1)
                    {
                        if (set == null)
                        {
                            frame.ExecuteAction(actionId);
                        }
                        else
                        {
                            frame.ExecuteSetAction(actionId, set);
                            set.Dispose();
                            set = null;
                        }
                    }

                    HslApp.Framework.Update((int)Hsl.Define.HslDef.UpdateViewFlag.VIEW_SINGLE_DOC);

                    return true;
                }

                /// <summary>
                /// Returns null for index -1; otherwise it returns a record with the given group
                /// and item indexes.
                /// </summary>
                protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
                {
                    if (itemIndex == -1)
                    {
                        return null;
                    }

                    TalretecParameterSet Set = new TalretecParameterSet(SetId);

                    TalretecParameterSet itemSet = new TalretecParameterSet((int)AppSetID.ID_HF_USERCATALOG_APP);
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_GROUP, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, groupIndex);
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_ITEM, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, itemIndex);

                    Set.SetItemSet((int)UserCatalogSetID.ID_P_USERCATALOG_RECORD, itemSet);

                    return Set;
                }
            }

            class RenameUsertCatalogItemActor : HslActor
            {
                /// <summary>
                /// Fills rename defaults with group 0, item 0 and the IDS_UserCatalog string;
                /// unlike the add and remove actors, it sets no component id.
                /// </summary>
                protected override bool OnGetDefault(ref TalretecParameterSet set)
                {
                    if (set == null)
                    {
                        return false;
                    }

                    TalretecParameterSet itemSet = new TalretecParameterSet((int)AppSetID.ID_HF_USERCATALOG_APP);
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_GROUP, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, 0);
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_ITEM, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, 0);

                    set.SetItemSet((int)UserCatalogSetID.ID_P_USERCATALOG_RECORD, itemSet);
                    set.SetString((int)CommonSetId.ID_P_STRING, (string)HslApp.StringManager.GetString("IDS_UserCatalog", ContainerType.None));

                    return true;
                }
            }
        }
    }
}
