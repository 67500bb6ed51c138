/*
 * Exposes the attribute grid to UI Automation as a DataGrid whose children are the editor controls
 * in the second column of each row. GetChildrenCore walks the owner's Items and finds each
 * realized DataGridRow that holds an AttrItem. For each such row it picks a named child of the
 * cell content according to the item's DataType. Each element it finds contributes the peer that
 * CreatePeerForElement returns for it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class AttributeGridImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public AttributeGridImplAutomationPeer(AttributeGridImpl owner)
            : base(owner)
        {
        }

        protected override String GetClassNameCore()
        {
            return "AttributeGridImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataGrid;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            AttributeGridImpl owner = Owner as AttributeGridImpl;
            // Returning null means there are no children. The same happens further down when the
            // grid has one column or fewer, because column index 1 holds the editors.
            if (owner == null || owner.Items == null || owner.Items.Count < 1 || owner.DataGridSite == null)
            {
                return null;
            }

            List<AutomationPeer> childrenCore = null;

            if (owner.Items != null && 0 < owner.Items.Count && 1 < owner.DataGridSite.Columns.Count)
            {
                if (childrenCore == null)
                {
                    childrenCore = new List<AutomationPeer>();
                }
                for (int i = 0; i < owner.Items.Count; i++)
                {
                    // ContainerFromIndex returns null for rows that have not been generated, such
                    // as rows virtualized off screen, so those rows add no peer.
                    var row = owner.DataGridSite.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;

                    if (row != null && row.Item is AttrItem)
                    {
                        // Column 1 is the value column, and a lookup only happens when its content
                        // is a ContentPresenter.
                        var colContent = owner.DataGridSite.Columns[1].GetCellContent(row) as ContentPresenter;

                        if (colContent != null)
                        {
                            FrameworkElement fewElement = null;
                            // Each ItemType maps to the element name of its editor in the cell
                            // template: Int, Float and Text map to "TextBox", Bool to
                            // "PART_Combo", StringList to "Combo", and Color and UserDefineData to
                            // "TextBlock". Types not listed leave fewElement null and add nothing.
                            switch ((row.Item as AttrItem).DataType)
                            {
                                case ItemType.Int:
                                case ItemType.Float:
                                case ItemType.Text:
                                    fewElement = Util.FindChild(colContent, "TextBox");
                                    break;
                                case ItemType.Bool:
                                    fewElement = Util.FindChild(colContent, "PART_Combo");
                                    break;
                                case ItemType.Color:
                                    fewElement = Util.FindChild(colContent, "TextBlock");
                                    break;
                                case ItemType.StringList://combobox
                                    fewElement = Util.FindChild(colContent, "Combo");
                                    break;
                                case ItemType.UserDefineData:
                                    fewElement = Util.FindChild(colContent, "TextBlock");
                                    break;
                            }

                            if (fewElement != null)
                            {
                                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(fewElement);

                                if (peer != null)
                                {
                                    childrenCore.Add(peer);
                                }
                            }
                        }
                    }
                }
            }

            return childrenCore;
        }
    }
}
