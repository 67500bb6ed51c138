/*
 * Runs the modeless dialogs that apply additional animation effects to the selected shapes, and
 * each small subclass fixes the animation type and whether an existing animation is changed or a
 * new one is added. OnInit either brings an already open dialog of the same name to the front or
 * wires the dialog's preview and apply events to this actor. Both handlers turn the clicked list's
 * group-relative selection into one flat effect index with GetSelectIndex. They then pack that
 * index and the actor's state into a parameter set with CreateEngineSet and execute the
 * apply-animation action on the current frame. Preview also starts the workspace animation
 * preview, and apply stops any running preview first.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Hsl.Define;
using System;
using System.Windows;

namespace Hsl.Actor.Animation
{
    internal class AnimationEtcBaseDlgActor : HslDlgActor
    {
        /// <summary>
        /// Animation category passed to the engine both as the set's type value and as the key for
        /// the effect item count.
        /// </summary>
        protected HslAnimationDef.AnimationType Type { get; private set; }
        /// <summary>
        /// When true the dialog changes the selected shapes' existing animation instead of adding a
        /// new one.
        /// </summary>
        protected bool IsModify { get; private set; }

        public AnimationEtcBaseDlgActor(HslAnimationDef.AnimationType type, bool isModify)
        {
            Type = type;
            IsModify = isModify;
        }

        /// <summary>
        /// Asks the engine how many effects exist for this animation type; CreateEngineSet sends
        /// this count with every request.
        /// </summary>
        protected int GetItemCount()
        {
            return HslAppModule.HslActionUtil.GetAnimationEffectItemCount((int)Type);
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ParameterSetConverter(0, SetId);
        }

        /// <summary>
        /// Only one modeless dialog per name is kept: if one is already open it is shown again and
        /// false is returned, so no second instance is built or wired. The dialog settings and
        /// event hookups are applied only after base initialization has succeeded.
        /// </summary>
        protected override bool OnInit(HslCommand command)
        {
            var exsist = HslApp.ControlEngine.DlgManager.GetModeless(command.DlgName);
            if (exsist != null)
            {
                exsist.Show();
                return false;
            }

            if (!base.OnInit(command))
                return false;

            IsModeless = true;
            ((Hsl.Dlg.AnimationEtcBaseDlg)Dlg).IsModify = IsModify;
            ((Hsl.Dlg.AnimationEtcBaseDlg)Dlg).EventHandlerOwner = this;
            ((Hsl.Dlg.AnimationEtcBaseDlg)Dlg).ExecutePreviewEffect += new EventHandler(AnimationEtcBaseDlgDlgActor_ExecutePreviewEffect);
            ((Hsl.Dlg.AnimationEtcBaseDlg)Dlg).ExecuteApply += new RoutedEventHandler(AnimationEtcBaseDlgDlgActor_ExecuteApply);

            return true;
        }

        /// <summary>
        /// Runs only when the sender is a list widget. The set is built with add off and live
        /// preview on, and every frame, proxy and workspace-manager check comes before the action
        /// executes, so a missing piece means nothing is applied.
        /// </summary>
        private void AnimationEtcBaseDlgDlgActor_ExecutePreviewEffect(object sender, EventArgs e)
        {
            var list = sender as Talretec.Controls.Widgets.List;
            if (list != null)
            {
                var pSet = CreateEngineSet(GetSelectIndex(list.Id, list.SelectedIndex), false, true);
                if (pSet == null)
                    return;

                var app = HslApp.Instance;

                var frame = app.Current;
                if (frame == null)
                    return;

                if (frame.FrameProxy == null)
                    return;

                var workspaceManager = frame.FrameProxy.GetWorkspaceManager() as HslAppModule.HslWorkspaceManager;
                if (workspaceManager == null)
                    return;

                frame.ExecuteSetAction(HslAID.HSLAID_APPLY_ANIMATION_ETC, pSet);
                // The action has already applied the effect, so this only asks the workspace
                // animator to play the current preview.
                var animator = new HslAppModule.HslWSAnimationBase(workspaceManager.GetAnimationBase());
                animator.Notify_RunCurrentPreview();
            }
        }

        /// <summary>
        /// The running preview is stopped before the set is built, and the set is sent with add on
        /// and live preview off, unlike the preview handler.
        /// </summary>
        private void AnimationEtcBaseDlgDlgActor_ExecuteApply(object sender, RoutedEventArgs e)
        {
            var list = sender as Talretec.Controls.Widgets.List;
            if (list != null)
            {
                var frame = HslApp.Instance.Current;
                if (frame == null)
                    return;

                frame.StopPreviewShow();

                var pSet = CreateEngineSet(GetSelectIndex(list.Id, list.SelectedIndex), true, false);
                if (pSet == null)
                    return;

                frame.ExecuteSetAction(HslAID.HSLAID_APPLY_ANIMATION_ETC, pSet);
            }
        }

        /// <summary>
        /// Converts an index inside one of the grouped effect lists into an index over all groups
        /// by adding the sizes of the groups before it. The soft list adds group 0, the mild list
        /// adds groups 0 and 1, and the spectacular list adds groups 0 to 2; any other id keeps the
        /// index unchanged. Example: if groups 0 and 1 hold 5 and 7 effects, index 3 in the mild
        /// list gives 3 + 5 + 7 = 15.
        /// </summary>
        private int GetSelectIndex(string id, int selectIndex)
        {
            var retIndex = selectIndex;
            var groupCount = 0;
            if (id == "IDC_SoftEffectList")
            {
                groupCount = 1;
            }
            else if (id == "IDC_MildEffectList")
            {
                groupCount = 2;
            }
            else if (id == "IDC_SpectacularEffectList")
            {
                groupCount = 3;
            }

            for (int i = 0; i < groupCount; i++)
            {
                retIndex += HslAppModule.HslActionUtil.GetGroupAnimationCount((int)Type, i);
            }

            return retIndex;
        }

        /// <summary>
        /// Returns null when there is no current frame or the selected-shape list is null.
        /// Otherwise it writes the animation type, modify flag, live-preview flag, add flag, flat
        /// effect index, selected shape ids and effect item count into one set under fixed item
        /// keys.
        /// </summary>
        private TalretecParameterSet CreateEngineSet(int selectIndex, bool isAdd, bool isLivePreview)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            var pSet = new TalretecParameterSet(SetId);
            var selectedShapes = frame.GetSelectShapeIDs();
            if (selectedShapes == null)
                return null;

            pSet.SetUInt(28675, 6, (Int32)Type);
            pSet.SetUInt(28679, 6, IsModify ? 1 : 0);
            pSet.SetUInt(28682, 6, isLivePreview ? 1 : 0);
            pSet.SetUInt(28681, 6, isAdd ? 1 : 0);
            pSet.SetInt(28677, 5, selectIndex);
            pSet.SetItemArray(28680, selectedShapes);

            pSet.SetUInt(28678, 9, GetItemCount());

            return pSet;
        }
    }

    /// <summary>
    /// The subclasses come in pairs per animation type: the plain one passes false for adding a new
    /// animation, and the Change one passes true for modifying the existing one.
    /// </summary>
    internal class AnimationAppearEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationAppearEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeAppear, false)
        {
        }
    }

    internal class AnimationChangeAppearEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationChangeAppearEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeAppear, true)
        {
        }
    }

    internal class AnimationEmphasisEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationEmphasisEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeImpose, false)
        {
        }
    }

    internal class AnimationChangeEmphasisEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationChangeEmphasisEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeImpose, true)
        {
        }
    }

    internal class AnimationFinishEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationFinishEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeDisappear, false)
        {
        }
    }

    internal class AnimationChangeFinishEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationChangeFinishEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeDisappear, true)
        {
        }
    }

    internal class AnimationMovepathEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationMovepathEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeMotion, false)
        {
        }
    }

    internal class AnimationChangeMovepathEtcDlgActor : AnimationEtcBaseDlgActor
    {
        public AnimationChangeMovepathEtcDlgActor() : base(HslAnimationDef.AnimationType.AnimationTypeMotion, true)
        {
        }
    }
}
