/*
 * Opens the object-property workspace on a chosen shape tab, expands one zone and selects a detail
 * tab inside it. The fill gradation, texture and hatch option dialogs use this, as do the fill
 * texture and hatch lists that build fill parameter sets. Each dialog subclass sets four protected
 * properties in its constructor. OnSelectTab reads them when the workspace item is selected. It
 * walks from the tab control to the tab item, the zone and the detail tab, and stops quietly at
 * the first control it cannot find or the first empty id.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Controls;



namespace Hsl.Actor.Shape
{
    class ObjectPropertyWorkspaceBaseActor : HslWorkspaceViewActor
    {
        /// <summary>
        /// The enum values are cast to int and written straight to the tab control's SelectedIndex,
        /// so their order must match the tab order in IDC_ShapeProperty; Shape is 0.
        /// </summary>
        protected enum ObjectPropertyTab
        {
            Shape,
            ShapeEffect,
            Text,
            TextEffect,
            Picture,
            SizeProperty,
            ChartSeriesOption,
            ChartAxisOption,
            ChartAxisDateOption,
            ChartDataLabel,
            ChartDataLegend,
            Chart3DRotation,
        }

        public ObjectPropertyWorkspaceBaseActor()
        {
            // ObjectSetRatioActor finds the open workspace by this same id, so the two must stay
            // equal.
            this.WorkspaceId = "IDC_ObjectProperty";            
        }

        protected int TabIndex
        {
            get;
            set;
        }

        protected string ZoneId
        {
            get;
            set;
        }

        protected string DetailTabId
        {
            get;
            set;
        }

        protected int DetailTabIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Each step narrows the search to the control found in the step before. A missing control
        /// or an empty id leaves the workspace partly set up: for example, the tab is selected but
        /// no zone is expanded.
        /// </summary>
        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            var tabCtrl = workspaceitem.Find("IDC_ShapeProperty", true) as Tab;
            if (null == tabCtrl)
                return;

            tabCtrl.SelectedIndex = TabIndex;
            TabItem tabItem = tabCtrl.SelectedTabItem as TabItem;
            if (null == tabItem)
                return;

            // An empty ZoneId means only the top-level tab is selected.
            if (string.IsNullOrEmpty(ZoneId))
                return;

            var zoneCtrl = tabItem.Find(ZoneId, true) as Zone;
            if (null == zoneCtrl)
                return;

            // The zone is expanded before the detail tab is looked up. It stays expanded even when
            // there is no detail tab, which is what the outline dialogs rely on.
            zoneCtrl.IsExpanded = true;

            if (string.IsNullOrEmpty(DetailTabId))
                return;

            var tabDetailCtrl = zoneCtrl.Find(DetailTabId, true) as Tab;
            if (null == tabDetailCtrl)
                return;

            // DetailTabIndex is not range-checked here; the Tab control receives it as it is.
            tabDetailCtrl.SelectedIndex = DetailTabIndex;

        }
    }

    class FillGradationOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillGradationOptionDlgActor()
        {
            // ZoneId and DetailTabId are the same string. The detail tab is searched for inside
            // the zone that was found under that id, so the two lookups reach different controls.
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            // Gradation uses detail index 2, hatch uses 3 and texture uses 4 within the same
            // IDC_Fill detail tab.
            DetailTabIndex = 2;
        }
    }

    class FillTextureListActor : HslSelectEditableActor
    {
        /// <summary>
        /// This set id is fixed here and does not come from the actor's configured SetId.
        /// </summary>
        private const int FillSetId = 12289;

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet pSet = new TalretecParameterSet(FillSetId);
            // The list position itself becomes the texture id: selecting item 3 sends texture id 3
            // at the fill level.
            pSet.SetUInt((int)Talretec.Office.Presentation.FillParam.Id.TextureId, (int)Talretec.Office.Presentation.FillParam.Level.Fill, (uint)(itemIndex));

            return pSet;
        }
    }

    class FillTextureOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillTextureOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 4;
        }
    }

    class FillHatchListActor : HslSelectEditableActor
    {
        public FillHatchListActor()
        {
            // Hatch selection is built entirely by the base list actor from the PatternFill
            // parameter type.
            this.ParameterType = ParameterType.PatternFill;
        }
    }
    
    class FillHatchOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillHatchOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 3;
        }
    }
}
