/*
 * Drives the custom show list dialog, wiring its New, Edit, Duplicate and Delete events to
 * handlers on first init. New and Edit open the create-custom-show dialog through a
 * CreateCustomShowDlgActor, running GetDefault, Modify and Execute in that order and stopping at
 * the first failure or cancel. Duplicate and Delete run frame actions directly. Each path that
 * completes refreshes the dialog's Scenes list from the subset show names in the resulting set.
 * The converter shows subset names in the dialog and sends back only the selected index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HslAppModule;

namespace Hsl.Actor.SlideShow
{
    internal class CustomShowDlgActor : HslDlgActor
    {
        protected override bool OnInit(HslCommand command)
        {
            // Returns early when already initialized, so the four handlers are not attached twice.
            if (IsInit)
                return true;
            if (!base.OnInit(command))
                return false;
            ((Dlg.CustomShowDlg)this.Dlg).ExecuteNew += new System.Windows.RoutedEventHandler(CustomShowDlgActor_ExecuteNew);
            ((Dlg.CustomShowDlg)this.Dlg).ExecuteEdit += new System.Windows.RoutedEventHandler(CustomShowDlgActor_ExecuteEdit);
            ((Dlg.CustomShowDlg)this.Dlg).ExecuteDuplicate += new System.Windows.RoutedEventHandler(CustomShowDlgActor_ExecuteDuplicate);
            ((Dlg.CustomShowDlg)this.Dlg).ExecuteDelete += new System.Windows.RoutedEventHandler(CustomShowDlgActor_ExecuteDelete);
            return true;
        }
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new CustomShowDlgParameterSetConvert(0, SetId);
        }

        void CustomShowDlgActor_ExecuteNew(object sender, System.Windows.RoutedEventArgs e)
        {
            // The create dialog's command is looked up by name; if it is not found, the button
            // does nothing.
            HslCommand createCommand = HslApp.CommandManager.GetCommand("CreateCustomShowDlg") as HslCommand;
            if (null == createCommand)
                return;
            CreateCustomShowDlgActor actor = new CreateCustomShowDlgActor();
            actor.Init(createCommand);
            if (!IsInit)
                return;
            TalretecParameterSet set = new TalretecParameterSet((int)DlgSetId.CreateCustomShowDlg);
            // An index of -1 tells the create dialog's converter there is no existing show to
            // load.
            set.SetInt((int)ParameterSetId_SlideShowCustom.SlideShowIndex, (int)TalretecParameterType.Int32, -1);
            // GetDefault and Modify take the set by ref and can hand back a different set, which
            // is the one later disposed and refreshed.
            if (!actor.GetDefault(ref set))
            {
                set.Dispose();
                actor.Dispose();
                return;
            }
            if (actor.Modify(ref set) == NotifyResult.Cancel)
            {
                if (null != set)
                    set.Dispose();
                actor.Dispose();
                return;
            }
            if (!actor.Execute(set))
            {
                set.Dispose();
                actor.Dispose();
                return;
            }
            // Reads the subset show names back from the executed set into the dialog's Scenes
            // list.
            InitCustomShowSet(set);
            set.Dispose();
            actor.Dispose();
        }

        void CustomShowDlgActor_ExecuteEdit(object sender, System.Windows.RoutedEventArgs e)
        {
            // The sender is the list of custom shows; its SelectedIndex picks the show to edit.
            List lstCustomShow = sender as List;
            if (null == lstCustomShow)
                return;
            HslCommand createCommand = HslApp.CommandManager.GetCommand("CreateCustomShowDlg") as HslCommand;
            if (null == createCommand)
                return;
            CreateCustomShowDlgActor actor = new CreateCustomShowDlgActor();
            actor.Init(createCommand);
            if (!IsInit)
                return;
            TalretecParameterSet set = new TalretecParameterSet((int)DlgSetId.CreateCustomShowDlg);
            // The selected index makes the create dialog's converter load that show's slide IDs
            // and name; a SelectedIndex of -1 is handled the same way as New.
            set.SetInt((int)ParameterSetId_SlideShowCustom.SlideShowIndex, (int)TalretecParameterType.Int32, lstCustomShow.SelectedIndex);
            if (!actor.GetDefault(ref set))
            {
                set.Dispose();
                actor.Dispose();
                return;
            }
            if (actor.Modify(ref set) == NotifyResult.Cancel)
            {
                if (null != set)
                    set.Dispose();
                actor.Dispose();
                return;
            }
            if (!actor.Execute(set))
            {
                set.Dispose();
                actor.Dispose();
                return;
            }
            InitCustomShowSet(set);
            set.Dispose();
            actor.Dispose();
        }

        void CustomShowDlgActor_ExecuteDuplicate(object sender, System.Windows.RoutedEventArgs e)
        {
            List lstCustomShow = sender as List;
            if (null == lstCustomShow)
                return;
            // The current frame supplies the action's marker; with no frame, duplicating does
            // nothing.
            HslFrame Frame = HslApp.Instance.Current;
            if (null == Frame)
                return;

            TalretecParameterSet set = new TalretecParameterSet((int)DlgSetId.CreateCustomShowDlg);
            set.SetInt((int)ParameterSetId_SlideShowCustom.SlideShowIndex, (int)TalretecParameterType.Int32, lstCustomShow.SelectedIndex);

            // The copy runs as a frame action on the selected index, with no dialog shown.
            TalretecAction Action = HslActionManager.GetInstance().CreateAction(Frame.FrameProxy.GetMarker(), Hsl.Define.HslAID.HSLAID_COPY_SHOW_CONFIG);
            Action.Execute(set);
            InitCustomShowSet(set);
            set.Dispose();
            Action.Dispose();
        }

        void CustomShowDlgActor_ExecuteDelete(object sender, System.Windows.RoutedEventArgs e)
        {
            List lstCustomShow = sender as List;
            if (null == lstCustomShow)
                return;
            HslFrame Frame = HslApp.Instance.Current;
            if (null == Frame)
                return;

            TalretecParameterSet set = new TalretecParameterSet((int)DlgSetId.CreateCustomShowDlg);
            set.SetInt((int)ParameterSetId_SlideShowCustom.SlideShowIndex, (int)TalretecParameterType.Int32, lstCustomShow.SelectedIndex);

            // Delete likewise runs a frame action on the selected index, then refreshes the list
            // from the same set.
            TalretecAction Action = HslActionManager.GetInstance().CreateAction(Frame.FrameProxy.GetMarker(), (int)HslActionId.DelCustomShowDlg_delete);
            Action.Execute(set);
            InitCustomShowSet(set);
            set.Dispose();
            Action.Dispose();
        }

        /// <summary>
        /// Copies subset show names from an engine set into the dialog's live Scenes array. If
        /// either the subset set or its name array is missing, the dialog list is left as it was.
        /// </summary>
        private void InitCustomShowSet(TalretecParameterSet engineSet)
        {
            TalretecParameterSet customSlideShow = engineSet.GetItemSet((int)ParameterSetId_SlideShowCustom.SubsetSlideShow);
            if (null != customSlideShow)
            {
                TalretecParameterArray customNames = customSlideShow.GetItemArray((int)ParameterSetId_SubsetSlideShow.Subsets);
                if (null != customNames)
                {
                    int length = customNames.GetCount();
                    TalretecParameterArray setCustomNames = new TalretecParameterArray(length);
                    for (int i = 0; i < length; i++)
                    {
                        setCustomNames.SetString(i, customNames.GetString(i));
                    }
                    this.Dlg.Set.SetItemArray((int)CustomShowDlgParameterSetId.Scenes, setCustomNames);
                }
            }      
        }

        /// <summary>
        /// The engine-to-dialog direction fills only the scene name list. The dialog-to-engine
        /// direction carries just the selected index, so a SelectedIndex of 2 becomes
        /// SlideShowIndex 2.
        /// </summary>
        class CustomShowDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public CustomShowDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                TalretecParameterSet customSlideShow = engineSet.GetItemSet((int)ParameterSetId_SlideShowCustom.SubsetSlideShow);
                if (null != customSlideShow)
                {
                    TalretecParameterArray customNames = customSlideShow.GetItemArray((int)ParameterSetId_SubsetSlideShow.Subsets);
                    if (null != customNames)
                    {
                        int length = customNames.GetCount();
                        TalretecParameterArray setCustomNames = new TalretecParameterArray(length);
                        for (int i = 0; i < length; i++)
                        {
                            setCustomNames.SetString(i, customNames.GetString(i));
                        }
                        dlgSet.SetItemArray((int)CustomShowDlgParameterSetId.Scenes, setCustomNames);
                    }
                }

                return dlgSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                 engineSet.SetInt((int)ParameterSetId_SlideShowCustom.SlideShowIndex, (int)TalretecParameterType.Int32, dlgSet.GetInt((int)CustomShowDlgParameterSetId.SelectedIndex));

                return engineSet;
            }
        }

    }
}
