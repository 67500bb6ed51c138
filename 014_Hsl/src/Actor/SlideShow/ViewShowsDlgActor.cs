/*
 * Connects the view shows dialog to the engine's slide show list and gates the dialog's commands
 * through the same DRM check as the theme setup dialog. ToDlgSet turns each engine slide show into
 * a scene with its name and a fixed normal scene type. ToEngineSet sends back the chosen show type
 * plus each scene's name and type. A null entry leaves its slot unfilled in either direction.
 */
using System.Text;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HslAppModule;
using Talretec.Controls.Views;
using Talretec.Controls;

namespace Hsl.Actor.SlideShow
{
    internal class ViewShowsDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ViewShowsDlgParameterSetConvert(0, SetId);
        }

        protected override bool OnInit(HslCommand command)
        {
            // IsInit is captured before base.OnInit, so the DRM handler is subscribed only on the
            // first successful init.
            bool wasInit = IsInit;
            if (!base.OnInit(command))
                return false;
            if (!wasInit)
            {
                Dlg.CheckDRMCommand += Dlg_CheckDRMCommand;
            }
            return true;
        }

        /// <summary>
        /// Handled stays false without a current frame or a Widget sender; otherwise it takes the
        /// DRM manager's answer for the widget Id and the frame window.
        /// </summary>
        void Dlg_CheckDRMCommand(object sender, DRMEventArgs e)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (null == Frame)
            {
                e.Handled = false;
                return;
            }
            Widget widget = sender as Widget;
            if (null == widget)
            {
                e.Handled = false;
                return;
            }
            e.Handled = HslDRMManagerProxy.GetInstance().CheckActionExecute(widget.Id, Frame.FrameWindow.GetWindowHandle());
        }

        class ViewShowsDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId;
            private int engineSetId;

            public ViewShowsDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                TalretecParameterArray scenes = engineSet.GetItemArray((int)ParameterSetId_ViewShowsDlgSet.SlideShows);
                if (null != scenes)
                {
                    int length = scenes.GetCount();
                    TalretecParameterArray showScenes = new TalretecParameterArray(length);
                    for (int i = 0; i < length; i++)
                    {
                        TalretecParameterSet scene = scenes.GetItemSet(i);
                        if (null != scene)
                        {
                            TalretecParameterSet showScene = new TalretecParameterSet((int)DlgSetId.ViewShowsDlg_Scene);
                            showScene.SetString((int)ParameterSetId_ViewShowsDlgScene.SceneName, scene.GetString((int)ParameterSetId_ViewShowSlideScene.SceneName));
                            // Every scene is marked with the normal type whatever the engine entry
                            // holds; only the name comes from the engine.
                            showScene.SetUInt((int)ParameterSetId_ViewShowsDlgScene.SceneType, 6, (int)ShowsSceneType.enumViewShowsScene_Normal);
                            showScenes.SetItemSet(i, showScene);
                        }
                        // The array is attached inside the loop, so an empty or missing SlideShows
                        // array leaves the dialog set without Scenes.
                        dlgSet.SetItemArray((int)ViewShowsDlgParameterSetId.Scenes, showScenes);
                    }
                }

                return dlgSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                // The dialog's ShowType becomes the engine's CurrentSlideShow value unchanged.
                engineSet.SetUInt((int)ParameterSetId_ViewShowsDlgSet.CurrentSlideShow, 6, dlgSet.GetUInt((int)ViewShowsDlgParameterSetId.ShowType));

                TalretecParameterArray showScenes = dlgSet.GetItemArray((int)ViewShowsDlgParameterSetId.Scenes);
                if (null != showScenes)
                {
                    int length = showScenes.GetCount();
                    TalretecParameterArray scenes = new TalretecParameterArray(length);
                    for (int i = 0; i < length; i++)
                    {
                        TalretecParameterSet showScene = showScenes.GetItemSet(i);
                        if (null != showScene)
                        {
                            // Each scene is rebuilt as a new set with its name and the type the
                            // dialog holds, so a type changed in the dialog reaches the engine.
                            TalretecParameterSet scene = new TalretecParameterSet((int)DlgSetId.ViewShowsDlg_Set);
                            scene.SetString((int)ParameterSetId_ViewShowSlideScene.SceneName, showScene.GetString((int)ParameterSetId_ViewShowsDlgScene.SceneName));
                            scene.SetUInt((int)ParameterSetId_ViewShowsDlgSet.SceneType, 6, showScene.GetUInt((int)ParameterSetId_ViewShowsDlgScene.SceneType));
                            scenes.SetItemSet(i, scene);
                        }
                        // As in ToDlgSet, an empty Scenes array writes no SlideShows entry.
                        engineSet.SetItemArray((int)ParameterSetId_ViewShowsDlgSet.SlideShows, scenes);
                    }
                }
                return engineSet;
            }
        }
    }
}
