using System.Collections.Generic;
using System.Linq;
using HslAppModule;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// Edit > Selection pane on a slide with a text box and a shape: the list as
    /// SelectObjectListUpdater reads it (SelectObjectList.cs:214, :234-237, :334-350: the objects
    /// reversed, each one's caption, hidden and locked flags) and a pick there as
    /// SelectObjectListActor hands it on (SelectObjectListActor.cs:28, :38-49).
    /// </summary>
    public class SelectionPaneTests : NewPresentation
    {
        public SelectionPaneTests()
        {
            HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertTextBox);
            using (var shape = new TalretecParameterSet(0))
            using (TalretecAction insert = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), HslActionManager.ActionInsertShape))
            {
                shape.SetItemSet(HslActionManager.InsertShapeItem, new TalretecParameterSet(0));
                insert.Execute(shape);
            }
        }

        private HslWSSelectObjectBase Pane() => new HslWSSelectObjectBase(proxy.GetWorkspaceManager().GetSelectObjectBase());

        /// <summary>The pane's rows, top first, as the updater shows them: caption, shown (checked) and selected.</summary>
        private List<(string caption, bool shown, bool selected)> Rows()
        {
            HslWSSelectObjectBase pane = Pane();
            List<HslShapeIdData> shapes = pane.GetAllShapeId();
            shapes.Reverse();
            return shapes.Select(shape =>
            {
                string caption = string.Empty;
                bool isCheck = false, isLock = false;
                Assert.True(pane.GetShapeDataByID(shape.shapeID, shape.IsInk, ref caption, ref isCheck, ref isLock));
                return (caption, !isCheck, shape.IsSelected);
            }).ToList();
        }

        [Fact]
        public void The_pane_lists_the_slides_objects_and_a_pick_there_selects_one()
        {
            Assert.Equal(new[] { ("Shape 2", true, true), ("TextBox 1", true, false) }, Rows());

            HslShapeIdData textBox = Pane().GetAllShapeId()[0];
            Pane().SetShapeSelect(new List<KeyValuePair<uint, bool>> { new KeyValuePair<uint, bool>(textBox.shapeID, textBox.IsInk) }, true);

            Assert.Equal(HslActionManager.ObjectTextBox, proxy.GetObjectTypeAtFirst());
            Assert.Equal(new[] { ("Shape 2", true, false), ("TextBox 1", true, true) }, Rows());
        }

        /// <summary>A row's eye (ToggleVisible), a rename in place (ChangeShapeName) and the header's check (ToggleAllShapeHidden) read back on the next update.</summary>
        [Fact]
        public void Names_and_hidden_objects_set_in_the_pane_read_back()
        {
            Pane().ToggleVisible(1u, false);
            Pane().ChangeShapeName(2u, false, "Logo");
            Assert.Equal(new[] { ("Logo", true, true), ("TextBox 1", false, false) }, Rows());
            Assert.False(Pane().IsAllShapeHidden());

            Pane().ToggleAllShapeHidden(false);
            Assert.True(Pane().IsAllShapeHidden());
        }
    }
}
