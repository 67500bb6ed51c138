/*
 * Actors for line formatting: dash style, pen width, arrow endings, and the outline and arrow
 * option dialogs. The dialogs open the object-property workspace on the shape tab with the
 * IDC_Line zone expanded. The dash list keeps item 0 for opening its option dialog instead of
 * applying a style. The pen width actor has its own OnRun so it can pass the sender widget along,
 * which lets a width typed into a SpinCombo be used directly.
 */
using System;

using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using Talretec.Office.Presentation;
using Talretec.Controls;

using HWP = Talretec.Office.Presentation;

using Talretec.Foundation;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 테두리 대시 스타일
    /// </summary>
    class DashStyleListActor : HslSelectEditableActor
    {
        /// <summary>
        /// This is the action run when the dash list's first entry is chosen.
        /// </summary>
        private const int OptionActionId = 45450;

        public DashStyleListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.DashStyle;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Index -1 means nothing is selected; this goes together with OnGetActionId returning
            // -1 for the same case.
            if (-1 == itemIndex)
                return null;

            // Item 0 carries no parameters, because OnGetActionId sends it to the option action.
            if (0 == itemIndex)
                return null;

            return base.OnGetParameterSet(groupIndex, itemIndex);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            if (-1 == itemIndex)
                return -1;

            if (0 == itemIndex)
                return OptionActionId;
                
            return base.OnGetActionId(groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// 테두리 굵기 스타일
    /// </summary>
    class PenWidthStyleListActor : HslSelectEditableActor
    {
        /// <summary>
        /// This method is not an override. It is called only from this class's OnRun, which passes
        /// the sender as the widget.
        /// </summary>
        protected TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex, Widget widget)
        {
            float fWidth = 0.0f;
            // fScale is 914400, so each entry in the table becomes entry × 12700.
            float fScale = 12700 * 72;

            SpinCombo spinCombo = widget as SpinCombo;
            TalretecParameterSet pSet = new TalretecParameterSet(this.SetId);
            // The typed spin value is used only when the widget is a SpinCombo and no list item is
            // selected (index -1).
            if (null == spinCombo || -1 != itemIndex)
            {
                float[] outlineSizes = {
                                           0.25F, 0.5F, 0.75F,  1.0F, 1.5F, 2.25F, 3.0F, 4.5F, 6.0F,
                                       };

                // For example, item 3 (1.0) gives 1.0 / 72 × 914400 = 12700, and item 0 (0.25)
                // gives 3175.
                fWidth = outlineSizes[itemIndex] / 72F * fScale;
            }
            else
            {
                // The spin's value is already in document units, so it is used as it is.
                fWidth = (float)spinCombo.Value;
            }

            pSet.SetFloat((int)LineParam.Id.Width, (int)LineParam.Level.Line, fWidth);
            return pSet;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            HslFrame hslFrame = HslApp.Instance.Current as HslFrame;
            if (null == hslFrame)
                return false;

            ITalretecSelectEditable selectable = null;
            // When the actor runs from a menu item, the list is taken from the second entry of
            // AddedDatas rather than from the sender.
            if (this.OnIsMenuItem(args))
            {
                selectable = args.AddedDatas[1] as ITalretecSelectEditable;
            }
            else
            {
                selectable = args.Sender as ITalretecSelectEditable;
            }

            if (null == selectable)
                return false;

            Int32 groupIndex = OnGetGroupIndex(selectable.Id);
            if (-1 == groupIndex)
                return false;

            Int32 itemIndex = selectable.SelectedIndex;

            // The base hook may change both indexes before the width is worked out.
            this.OnModifyIndex(selectable as Widget, selectable.Id, ref groupIndex, ref itemIndex);

            TalretecParameterSet pSet = this.OnGetParameterSet(groupIndex, itemIndex, args.Sender);

            if (null != pSet)
            {
                // The action's result is ignored: once a selection was resolved, OnRun returns
                // true.
                hslFrame.ExecuteSetAction(this.ActionId, pSet);

                pSet.Dispose();
                pSet = null;
            }

            return true;
        }
    }

    /// <summary>
    /// 화살표 시작 / 끝 스타일
    /// </summary>
    class ArrowStyleListActor : HslSelectEditableActor
    {
        public ArrowStyleListActor()
        {
            this.ParameterType = HslAppModule.ParameterType.Endings;
        }
    }

    /// <summary>
    /// 테두리 서식 설정
    /// </summary>
    class OutlineOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public OutlineOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Line";
            // The empty detail tab id makes OnSelectTab stop after expanding the Line zone, so the
            // -1 index is never used.
            DetailTabId = "";
            DetailTabIndex = -1;
        }
    }

    /// <summary>
    /// 화살표 서식 설정
    /// </summary>
    class ArrowOptionDlgActor : OutlineOptionDlgActor
    {
        /// <summary>
        /// The constructor adds nothing, so the arrow dialog opens exactly the same Line zone as
        /// the outline dialog.
        /// </summary>
        public ArrowOptionDlgActor()
        {
        }
    }
}
