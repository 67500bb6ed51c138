/*
 * Handles selection in the user catalog lists. Each list's id becomes a group index, the selected
 * entry becomes an item record tagged with the catalog linear's component id, and any valid pair
 * maps to the insert-textbox action. The run stores the command type before handing off to the
 * base select-editable flow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Controls.Panels;

using Hsl.Define;
using Hsl.Define.HslID;


namespace Hsl
{
    namespace Actor
    {
        namespace UserCatalog
        {
            class UserCatalogListActor : HslSelectEditableActor
            {
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    // Stored before base.OnRun, so the field holds the command type of the current
                    // run.
                    commandType = args.CommandType;

                    return base.OnRun(args);
                }

                /// <summary>
                /// Holds the command type of the latest run; it starts as Done_Click.
                /// </summary>
                CommandType commandType = CommandType.Done_Click;

                /// <summary>
                /// "IDC_UserCatalog" is group 0; any other id must be numeric text, so "2" gives
                /// group 2, and a non-numeric id makes Convert.ToInt32 throw FormatException.
                /// </summary>
                protected override int OnGetGroupIndex(string id)
                {
                    int ret = 0;

                    if (id != "IDC_UserCatalog")
                    {
                        ret = Convert.ToInt32(id);
                    }

                    return ret;
                }

                protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
                {
                    if (itemIndex == -1)
                    {
                        return null;
                    }

                    // The catalog linear is found again on each call so its hash code can be
                    // written as the component id.
                    Linear linear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;

                    TalretecParameterSet Set = new TalretecParameterSet(SetId);

                    TalretecParameterSet itemSet = new TalretecParameterSet((int)AppSetID.ID_HF_USERCATALOG_APP);
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_GROUP, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, groupIndex);
                    itemSet.SetUInt((int)UserCatalogSetID.ID_P_USERCATALOG_ITEM, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_UINT, itemIndex);

                    Set.SetItemSet((int)UserCatalogSetID.ID_P_USERCATALOG_RECORD, itemSet);
                    Set.SetUInt((int)CommonSetId.ID_P_COMP_ID, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_POINTER, linear.GetHashCode());

                    return Set;
                }

                /// <summary>
                /// Either index being -1 returns -1; every valid pair maps to the insert-textbox
                /// action.
                /// </summary>
                protected override int OnGetActionId(int groupIndex, int itemIndex)
                {
                    if (groupIndex == -1 || itemIndex == -1)
                    {
                        return -1;
                    }

                    return (int)HslActionId.HSL_ID_USERCATALOG_INSERT_TEXTBOX;
                }
            }
        }
    }
}
