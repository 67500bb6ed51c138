/*
 * Drives the options dialog. OnInit attaches two dialog button handlers. A nested converter
 * translates between the engine's parameter set, which groups settings into five keyed sub-sets,
 * and the dialog's flat numbered set. ToDlgSet fills the dialog from the engine set and also from
 * live FrameSite and RecentManager values. ToEngineSet rebuilds all five sub-sets and, as it goes,
 * writes several choices straight back to FrameSite and RecentManager. One button runs the
 * reset-environment action on the current frame. The other opens the search-history dialog through
 * its own actor, which the handler creates, runs and disposes.
 */
using System;
using Hsl.Dlg;
using System.Windows;
using System.Text;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// Dialog actor for the options dialog. Dlg, SetId and IsInit, which are used below, come from
    /// the base HslDlgActor.
    /// </summary>
    class ConfigDlgActor : HslDlgActor
    {
        /// <summary>
        /// Read only where the converter is created. When true, dialog key 0 gets 2; otherwise it
        /// gets 0. The setter is protected, so only this type or a derived one can change it.
        /// </summary>
        protected bool IsKinsoku { get; set; }
        public ConfigDlgActor()
        {
            IsKinsoku = false;
        }
        /// <summary>
        /// Runs the base initialisation first and fails if it fails. The button events are attached
        /// afterwards, so Dlg must be a ConfigDlg by then or the casts below throw.
        /// </summary>
        protected override bool OnInit(HslCommand command)
        {
            #region 이니셜 체크하기

            // IsInit is sampled before base.OnInit changes it, so the handlers below are attached
            // only on the first successful init. Attaching them again would make each click run
            // its action twice.
            bool bFlags = IsInit;
            if (!base.OnInit(command))
            {
                return false;
            }

            #endregion

            #region 이벤트 핸들러 초기화

            if (bFlags == false)
            {
                ((Hsl.Dlg.ConfigDlg)this.Dlg).ExecuteResetEnv += new RoutedEventHandler(ConfigDlgActor_ExecuteResetEnv);
                ((Hsl.Dlg.ConfigDlg)this.Dlg).ExecuteRemoveSearch += new RoutedEventHandler(ConfigDlgActor_ExecuteRemoveSearch);
            }
            #endregion

            return true;
        }

        /// <summary>
        /// The dialog set id is fixed at 0 and the engine set id is this actor's SetId. The current
        /// IsKinsoku value is copied into the converter as a bool, so later changes to the property
        /// do not reach a converter that already exists.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ConfigDlgParameterSetConvert(0, SetId, IsKinsoku);
        }
        /// <summary>
        /// Without a current frame nothing happens, and the app's reset flag is also left unset.
        /// </summary>
        private void ConfigDlgActor_ExecuteResetEnv(object sender, RoutedEventArgs e)
        {
            HslFrame hslFrame = HslApp.Instance.Current;//프레임을 가져온다.
            if (hslFrame == null)
            {
                return;
            }

            // The action is created from the frame, executed once with no parameter set and
            // disposed. The reset flag is raised only after Execute has returned.
            TalretecParameterSetModule.TalretecAction talretecAction = hslFrame.CreateAction(Hsl.Define.HslAID.HSLAID_RESET_ENVIRONMENT);//프레임에 액션을 가져온다.
            talretecAction.Execute(null);
            talretecAction.Dispose();

            HslApp.Instance.SetResetEnv(true);
        }

        /// <summary>
        /// Opens the search-history dialog as a nested step: it looks up the command, creates and
        /// initialises a RemoveSearchHistoryDlgActor, lets it fill default values, shows the
        /// dialog, and finally runs the actor with the edited set.
        /// </summary>
        private void ConfigDlgActor_ExecuteRemoveSearch(object sender, RoutedEventArgs e)
        {
            // The as-cast yields null both when the command is missing and when it is not an
            // HslCommand; either way no dialog is shown.
            HslCommand com = HslApp.CommandManager.GetCommand("RemoveSearchHistoryDlg") as HslCommand;

            if (com == null)
            {
                return;//명령어 체크
            }

            RemoveSearchHistoryDlgActor actor = new RemoveSearchHistoryDlgActor();
            actor.Init(com);

            if (!IsInit)
            {
                return;//엑터의 이니셜 체크하기.
            }
            // The set is created with id 40960 and passed by reference, so GetDefault or Modify
            // may hand back a different instance. The null check after Modify guards the instance
            // that comes back.
            TalretecParameterSetModule.TalretecParameterSet pSet = new TalretecParameterSetModule.TalretecParameterSet(40960);

            //셋 가져오기에 실패 했을 경우
            if (!actor.GetDefault(ref pSet))
            {
                pSet.Dispose();
                actor.Dispose();
                return;
            }

            //수정하기에 실패한 경우,Dlg가 닫히지 않은경우
            if (actor.Modify(ref pSet) == 0)
            {
                if (pSet != null)
                {
                    pSet.Dispose();
                }

                actor.Dispose();
                return;
            }

            //检索历史的用户执行
            actor.Execute(pSet);
            // After Execute, both the set and the nested actor are released, matching the two
            // failure exits above.
            pSet.Dispose();
            actor.Dispose();
        }

        /// <summary>
        /// Maps between the engine set and the flat dialog set. The engine side has sub-sets under
        /// keys 16384–16388 plus a top-level key 16389. The dialog keys written by each section do
        /// not overlap: edit 1–11, file 12–25 plus 77–78, font 27–33, info 35–38 plus 72, etc 43–54
        /// plus 74–75, and 0 and 76 at top level. So the order of the section calls does not change
        /// the result.
        /// </summary>
        class ConfigDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            private int dlgSetId;//Dlg ID
            private int engineSetId;//엔진셋 ID
            private bool m_IsKinsoku;

            public ConfigDlgParameterSetConvert(int dlgSetId, int engineSetId, bool isKinsoku)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.m_IsKinsoku = isKinsoku;
            }

            /// <summary>
            /// Builds a new dialog set on each call. Every engine sub-set is optional, and a
            /// missing one leaves its dialog keys unset, while key 0 is always written.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                //엔진셋을 다이얼로그셋으로 바꾼다.
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);

                int kinsokuCheck = 0;
                if (m_IsKinsoku == true)//금치 처리
                {
                    kinsokuCheck = 2;// Enumeration.OpKinsoku.CanOperate; 今回はシートごとの設定が // ここの定義がEnumerationにあるが参照できない。でワンライナーで 2を設定しておく。
                }

                // 協業/編集 -> 禁則処理
                dlgSet.SetUInt(0, 6, kinsokuCheck);

                // Copied only when present, so an engine set without top-level key 16389 gives a
                // dialog set without key 76. ToEngineSet does not write this top-level key back.
                if (engineSet.ItemExist(16389))//中国契約
                {
                    dlgSet.SetUInt(76,6,engineSet.GetUInt(16389));
                }

                TalretecParameterSetModule.TalretecParameterSet editSet = engineSet.GetItemSet(16384);//编辑
                if (editSet != null)
                {
                    ToDlgSetEdit(editSet, dlgSet);
                }

                TalretecParameterSetModule.TalretecParameterSet fileSet = engineSet.GetItemSet(16385);//文件
                if (fileSet != null)
                {
                    ToDlgSetFile(fileSet, dlgSet);
                }

                TalretecParameterSetModule.TalretecParameterSet infoSet = engineSet.GetItemSet(16387);//信息
                if (infoSet != null)
                {
                    ToDlgSetInfo(infoSet, dlgSet);
                }

                TalretecParameterSetModule.TalretecParameterSet fontSet = engineSet.GetItemSet(16386);//字体
                if (fontSet != null)
                {
                    ToDlgSetFont(fontSet, dlgSet);
                }

                TalretecParameterSetModule.TalretecParameterSet etcSet = engineSet.GetItemSet(16388);//其他
                if (etcSet != null)
                {
                    ToDlgSetEtc(etcSet, dlgSet);
                }

                return dlgSet;
            }

            /// <summary>
            /// Always emits all five sub-sets, each newly built from the dialog set, whatever the
            /// dialog set contains. The edit, font and etc helpers also update FrameSite or
            /// RecentManager directly, so calling this applies those settings at once, not only
            /// into the returned set.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);

                ToEngineSetEdit(dlgSet, engineSet);//编辑
                ToEngineSetFile(dlgSet, engineSet);//文件
                ToEngineSetInfo(dlgSet, engineSet);//信息
                ToEngineSetFont(dlgSet, engineSet);//字体
                ToEngineSetEtc(dlgSet, engineSet);//其他

                return engineSet;
            }

            /// <summary>
            /// Dialog keys 3, 2 and 5 come from live FrameSite properties rather than the engine
            /// sub-set, with booleans written as 1 or 0. The remaining keys copy engine sub-set
            /// keys, and ToEngineSetEdit reverses exactly these pairs.
            /// </summary>
            private void ToDlgSetEdit(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                if (engineSet == null)
                {
                    return;
                }

                dlgSet.SetUInt(3, 6, (HslApp.ControlEngine.FrameSite.IsShowRecentFileList) ? 1 : 0);
                dlgSet.SetUInt(2, 8, HslApp.ControlEngine.FrameSite.MaxRecentFileCount);
                dlgSet.SetUInt(5, 6, (HslApp.ControlEngine.FrameSite.UseOtherAppRecentFileList) ? 1 : 0);
                dlgSet.SetUInt(4, 6, engineSet.GetUInt(16389));
                dlgSet.SetUInt(1, 8, engineSet.GetUInt(16384));
                dlgSet.SetUInt(6, 6, engineSet.GetUInt(16385));
                dlgSet.SetUInt(7, 6, engineSet.GetUInt(16386));
                dlgSet.SetUInt(8, 6, engineSet.GetUInt(16387));
                dlgSet.SetUInt(9, 6, engineSet.GetUInt(16388));
                dlgSet.SetUInt(10, 6, engineSet.GetUInt(16390));
                dlgSet.SetUInt(11, 6, engineSet.GetUInt(16391));
            }

            private void ToDlgSetFile(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                if (engineSet == null)
                {
                    return;
                }

                dlgSet.SetUInt(16, 6, engineSet.GetUInt(16389));
                dlgSet.SetString(17, engineSet.GetString(16397));
                dlgSet.SetUInt(20, 6, engineSet.GetUInt(16390));
                dlgSet.SetUInt(21, 6, engineSet.GetUInt(16391));
                dlgSet.SetUInt(22, 6, engineSet.GetUInt(16395));
                dlgSet.SetUInt(77, 6, engineSet.GetUInt(16399));
                dlgSet.SetUInt(78, 6, engineSet.GetUInt(16400));
                dlgSet.SetUInt(24, 9, engineSet.GetUInt(16394));
                dlgSet.SetUInt(12, 6, engineSet.GetUInt(16384));
                dlgSet.SetUInt(14, 6, engineSet.GetUInt(16386));
                dlgSet.SetUInt(13, 8, engineSet.GetUInt(16385));
                dlgSet.SetUInt(15, 8, engineSet.GetUInt(16387));

                // An empty template path falls back to a folder under My Documents. The folder
                // name depends on the TalroTo option.
                string strTemplatePath = engineSet.GetString(16398);
                if (string.IsNullOrEmpty(strTemplatePath))
                {
                    string strOption = null;
                    if (HslApp.ControlEngine.Framework.IsOption("TalroTo"))
                    {
                        strOption = "Personal Templates";
                    }
                    else
                    {
                        strOption = "개인 서식 파일";
                    }
                    // Example: with the TalroTo option on, the result is the Personal special
                    // folder, a backslash, and Personal Templates. The chosen path goes to key 25,
                    // and ToEngineSetFile copies key 25 back to 16398, so once the dialog is
                    // applied the engine stores the full fallback path instead of an empty one.
                    strTemplatePath = string.Format("{0}\\{1}", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), strOption);
                }
                dlgSet.SetString(25, strTemplatePath);
            }

            /// <summary>
            /// Four strings are copied directly. The engine array at key 16389, when present, is
            /// rebuilt element by element as new sets with id 73 and stored at dialog key 72; when
            /// it is absent, key 72 stays unset.
            /// </summary>
            private void ToDlgSetInfo(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                if (engineSet == null)
                {
                    return;
                }

                dlgSet.SetString(35, engineSet.GetString(16384));
                dlgSet.SetString(36, engineSet.GetString(16385));
                dlgSet.SetString(37, engineSet.GetString(16386));
                dlgSet.SetString(38, engineSet.GetString(16387));

                //日付詳細の配列セット：

                TalretecParameterSetModule.TalretecParameterArray enginePSA = engineSet.GetItemArray(16389);
                if (enginePSA != null)
                {
                    int enginePSAlength = enginePSA.GetCount();
                    TalretecParameterSetModule.TalretecParameterArray dlgPSA = new TalretecParameterSetModule.TalretecParameterArray(enginePSAlength);

                    for (int i = 0; i < enginePSAlength; i++)
                    {
                        //エンジンから値をとってくる 
                        TalretecParameterSetModule.TalretecParameterSet enginePs = enginePSA.GetItemSet(i);
                        // Each element maps engine keys 16384–16400 to dialog keys 55–71 by a
                        // fixed offset: dialog key = engine key − 16384 + 55, so 16390 becomes 61.
                        // The first four values are ints and the other thirteen are strings, and
                        // ToEngineSetInfo applies the inverse.
                        TalretecParameterSetModule.TalretecParameterSet dlgPs = new TalretecParameterSetModule.TalretecParameterSet(73);//自定義日期格式的id

                        dlgPs.SetInt(55, 4, enginePs.GetInt(16384));
                        dlgPs.SetInt(56, 4, enginePs.GetInt(16385));
                        dlgPs.SetInt(57, 4, enginePs.GetInt(16386));
                        dlgPs.SetInt(58, 4, enginePs.GetInt(16387));
                        dlgPs.SetString(59, enginePs.GetString(16388));
                        dlgPs.SetString(60, enginePs.GetString(16389));
                        dlgPs.SetString(61, enginePs.GetString(16390));
                        dlgPs.SetString(62, enginePs.GetString(16391));
                        dlgPs.SetString(63, enginePs.GetString(16392));
                        dlgPs.SetString(64, enginePs.GetString(16393));
                        dlgPs.SetString(65, enginePs.GetString(16394));
                        dlgPs.SetString(66, enginePs.GetString(16395));
                        dlgPs.SetString(67, enginePs.GetString(16396));
                        dlgPs.SetString(68, enginePs.GetString(16397));
                        dlgPs.SetString(69, enginePs.GetString(16398));
                        dlgPs.SetString(70, enginePs.GetString(16399));
                        dlgPs.SetString(71, enginePs.GetString(16400));
                        //エンジンから値をとってくる END

                        //ダイアロクの配列にぶっこむ↓
                        dlgPSA.SetItemSet(i, dlgPs);
                    }
                    //ダイアログからぶっこむ　END
                    // 配列をセットする
                    dlgSet.SetItemArray(72, dlgPSA);
                }
                //日付詳細の配置セット END：

            }

            /// <summary>
            /// Dialog keys 27–30 are read from FrameSite, and only key 33 comes from the engine
            /// sub-set. ToEngineSetFont writes 27–30 back both to FrameSite and to the new sub-set.
            /// </summary>
            private void ToDlgSetFont(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                if (engineSet == null)
                {
                    return;
                }

                dlgSet.SetUInt(27, 6, (HslApp.ControlEngine.FrameSite.IsFontNamePreview) ? 1 : 0);
                dlgSet.SetUInt(28, 6, (HslApp.ControlEngine.FrameSite.HasRecentFontName) ? 1 : 0);
                dlgSet.SetUInt(29, 8, HslApp.ControlEngine.FrameSite.MaxRecentFontCount);
                dlgSet.SetUInt(30, 6, (HslApp.ControlEngine.FrameSite.IsCategoryFontNameCombo) ? 1 : 0);
                dlgSet.SetUInt(33, 6, engineSet.GetUInt(16388));
            }

            private void ToDlgSetEtc(TalretecParameterSetModule.TalretecParameterSet engineSet, TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                if (engineSet == null)
                {
                    return;
                }

                dlgSet.SetUInt(43, 6, engineSet.GetUInt(16386));
                dlgSet.SetUInt(45, 6, engineSet.GetUInt(16388));
                dlgSet.SetUInt(46, 6, engineSet.GetUInt(16389));
                dlgSet.SetUInt(48, 6, engineSet.GetUInt(16391));
                // The engine value is stored one lower in the dialog, and ToEngineSetEtc adds 1
                // back. Example: engine 3 becomes dialog 2 and then engine 3 again.
                dlgSet.SetUInt(44, 6, engineSet.GetUInt(16392) - 1);
                dlgSet.SetString(74, engineSet.GetString(16385));

                // The string array at engine key 16394 is copied into a new array at dialog key
                // 75. If the array is absent, key 75 stays unset.
                TalretecParameterSetModule.TalretecParameterArray enginePSA = engineSet.GetItemArray(16394);
                if (enginePSA != null)
                {
                    int enginePSAlength = enginePSA.GetCount();
                    TalretecParameterSetModule.TalretecParameterArray dlgPSA = new TalretecParameterSetModule.TalretecParameterArray(enginePSAlength);

                    for (int i = 0; i < enginePSAlength; i++)
                    {
                        dlgPSA.SetString(i, enginePSA.GetString(i));
                    }
                    dlgSet.SetItemArray(75, dlgPSA);
                }
                // The value is inverted: a true don't-show-again flag for the app gives 0, and
                // false gives 1. ToEngineSetEtc maps 0 back to true, so the value round-trips.
                dlgSet.SetUInt(53, 6, (HslApp.ControlEngine.RecentManager.GetLauncherDontShowAgain(HslApp.ControlEngine.PathManager.AppName)) ? 0 : 1);
                dlgSet.SetUInt(54, 6, engineSet.GetUInt(16395));
                //混和
                dlgSet.SetUInt(51, 6, (HslApp.ControlEngine.FrameSite.IsBallonTip) ? 1 : 0);
                // Keys 51 and 52 come only from FrameSite and are written back only to FrameSite,
                // never to an engine sub-set.
                dlgSet.SetUInt(52, 6, (HslApp.ControlEngine.FrameSite.IsShowToastTip) ? 1 : 0);
            }

            /// <summary>
            /// Keys 3, 2 and 5 go only to FrameSite and not to the sub-set. Key 5 treats any
            /// nonzero value as true, while key 3 needs exactly 1.
            /// </summary>
            private void ToEngineSetEdit(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                // The five ToEngineSet helpers pair sub-set ids 558–562 with engine keys
                // 16384–16388: edit, file, font, info and etc in key order.
                TalretecParameterSetModule.TalretecParameterSet pSetEdit = new TalretecParameterSetModule.TalretecParameterSet(558);//这个id是固定的没错

                //直接设置值
                HslApp.ControlEngine.FrameSite.IsShowRecentFileList = (dlgSet.GetUInt(3) == 1) ? true : false;
                HslApp.ControlEngine.FrameSite.MaxRecentFileCount = dlgSet.GetUInt(2);
                HslApp.ControlEngine.FrameSite.UseOtherAppRecentFileList = (dlgSet.GetUInt(5) == 0) ? false : true;
                pSetEdit.SetUInt(16389, 6, dlgSet.GetUInt(4));
                pSetEdit.SetUInt(16384, 8, dlgSet.GetUInt(1));
                pSetEdit.SetUInt(16385, 6, dlgSet.GetUInt(6));
                pSetEdit.SetUInt(16386, 6, dlgSet.GetUInt(7));
                pSetEdit.SetUInt(16387, 6, dlgSet.GetUInt(8));
                pSetEdit.SetUInt(16388, 6, dlgSet.GetUInt(9));
                pSetEdit.SetUInt(16390, 6, dlgSet.GetUInt(10));
                pSetEdit.SetUInt(16391, 6, dlgSet.GetUInt(11));
                //直接设置值 END
                //把辅助数组设置到数组里
                engineSet.SetItemSet(16384, pSetEdit);
            }

            private void ToEngineSetFile(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet pSetFile = new TalretecParameterSetModule.TalretecParameterSet(559);//这个id是固定的没错

                //直接设置值                
                pSetFile.SetUInt(16389, 6, dlgSet.GetUInt(16)); //备份： 转换备份
                // The backup location is kept only while flag key 16 is nonzero. When the flag is
                // off, an empty string is stored, which clears any earlier location.
                if (dlgSet.GetUInt(16) != 0)
                {
                    pSetFile.SetString(16397, dlgSet.GetString(17));//备份位置：
                }
                else
                {
                    pSetFile.SetString(16397, string.Empty);
                }
                pSetFile.SetUInt(16390, 6, dlgSet.GetUInt(20));  //保存状态：
                pSetFile.SetUInt(16391, 6, dlgSet.GetUInt(21));  //自动保存周期:
                pSetFile.SetUInt(16395, 6, dlgSet.GetUInt(22));  //自动保存状态:
                pSetFile.SetUInt(16399, 6, dlgSet.GetUInt(77));
                pSetFile.SetUInt(16400, 6, dlgSet.GetUInt(78)); //恢复已保存的文档
                pSetFile.SetUInt(16394, 9, dlgSet.GetUInt(24)); //保存窗口位置
                pSetFile.SetUInt(16384, 6, dlgSet.GetUInt(12));  //活动文档：
                pSetFile.SetUInt(16386, 6, dlgSet.GetUInt(14));  //结束时保存：
                pSetFile.SetUInt(16385, 8, dlgSet.GetUInt(13));  //制定文档保存路径
                pSetFile.SetUInt(16387, 8, dlgSet.GetUInt(15));  //关闭其他个窗口时向我确认
                // When the engine had no template path, this receives the fallback path built in
                // ToDlgSetFile.
                pSetFile.SetString(16398, dlgSet.GetString(25)); //访问常用文档文件夹                
                //直接设置值 END

                //把辅助数组设置到数组里
                engineSet.SetItemSet(16385, pSetFile);
            }

            private void ToEngineSetInfo(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet pSetFile = new TalretecParameterSetModule.TalretecParameterSet(561);//这个id是固定的没错

                pSetFile.SetString(16384, dlgSet.GetString(35));
                pSetFile.SetString(16385, dlgSet.GetString(36));
                pSetFile.SetString(16386, dlgSet.GetString(37));
                pSetFile.SetString(16387, dlgSet.GetString(38));

                // When dialog key 72 is absent, engine key 16389 is not written into the new
                // sub-set.
                TalretecParameterSetModule.TalretecParameterArray dlgSetArray = dlgSet.GetItemArray(72);

                //日付詳細　配列
                if (dlgSetArray != null)
                {
                        int dlgSetArrayLength = dlgSetArray.GetCount();
                        TalretecParameterSetModule.TalretecParameterArray engineSetArray = new TalretecParameterSetModule.TalretecParameterArray(dlgSetArrayLength);

                        for (int j = 0; j < dlgSetArrayLength; j++)
                        {
                            TalretecParameterSetModule.TalretecParameterSet dlgSetForArray = dlgSetArray.GetItemSet(j);
                            // Element sets use id 601 here, while the dialog side uses 73.
                            TalretecParameterSetModule.TalretecParameterSet engineSetFutureTimeSet = new TalretecParameterSetModule.TalretecParameterSet(601);

                            engineSetFutureTimeSet.SetInt(16384, 4, dlgSetForArray.GetInt(55));
                            engineSetFutureTimeSet.SetInt(16385, 4, dlgSetForArray.GetInt(56));
                            engineSetFutureTimeSet.SetInt(16386, 4, dlgSetForArray.GetInt(57));
                            engineSetFutureTimeSet.SetInt(16387, 4, dlgSetForArray.GetInt(58));
                            engineSetFutureTimeSet.SetString(16388, dlgSetForArray.GetString(59));
                            engineSetFutureTimeSet.SetString(16389, dlgSetForArray.GetString(60));
                            engineSetFutureTimeSet.SetString(16390, dlgSetForArray.GetString(61));
                            engineSetFutureTimeSet.SetString(16391, dlgSetForArray.GetString(62));
                            engineSetFutureTimeSet.SetString(16392, dlgSetForArray.GetString(63));
                            engineSetFutureTimeSet.SetString(16393, dlgSetForArray.GetString(64));
                            engineSetFutureTimeSet.SetString(16394, dlgSetForArray.GetString(65));
                            engineSetFutureTimeSet.SetString(16395, dlgSetForArray.GetString(66));
                            engineSetFutureTimeSet.SetString(16396, dlgSetForArray.GetString(67));
                            engineSetFutureTimeSet.SetString(16397, dlgSetForArray.GetString(68));
                            engineSetFutureTimeSet.SetString(16398, dlgSetForArray.GetString(69));
                            engineSetFutureTimeSet.SetString(16399, dlgSetForArray.GetString(70));
                            engineSetFutureTimeSet.SetString(16400, dlgSetForArray.GetString(71));

                            engineSetArray.SetItemSet(j, engineSetFutureTimeSet);
                        }
                        pSetFile.SetItemArray(16389, engineSetArray);
                }
                //日付詳細の設定　END
                engineSet.SetItemSet(16387, pSetFile);
            }

            /// <summary>
            /// Each of keys 27–30 is written twice: once to the matching FrameSite property, where
            /// nonzero means true, and once to the new sub-set.
            /// </summary>
            private void ToEngineSetFont(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet pSetFont = new TalretecParameterSetModule.TalretecParameterSet(560);//这个id是固定的没错

                HslApp.ControlEngine.FrameSite.IsFontNamePreview = (dlgSet.GetUInt(27) == 0) ? false : true;
                pSetFont.SetUInt(16384, 6, dlgSet.GetUInt(27));
                HslApp.ControlEngine.FrameSite.HasRecentFontName = (dlgSet.GetUInt(28) == 0) ? false : true;
                pSetFont.SetUInt(16385, 6, dlgSet.GetUInt(28));
                HslApp.ControlEngine.FrameSite.MaxRecentFontCount = dlgSet.GetUInt(29);
                pSetFont.SetUInt(16386, 8, dlgSet.GetUInt(29));
                HslApp.ControlEngine.FrameSite.IsCategoryFontNameCombo = (dlgSet.GetUInt(30) == 0) ? false : true;
                pSetFont.SetUInt(16387, 6, dlgSet.GetUInt(30));
                pSetFont.SetUInt(16388, 6, dlgSet.GetUInt(33));

                engineSet.SetItemSet(16386, pSetFont);
            }

            private void ToEngineSetEtc(TalretecParameterSetModule.TalretecParameterSet dlgSet, TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet pSetEtc = new TalretecParameterSetModule.TalretecParameterSet(562);//这个id是固定的没错

                //直接设置值
                pSetEtc.SetUInt(16386, 6, dlgSet.GetUInt(43));
                pSetEtc.SetUInt(16388, 8, dlgSet.GetUInt(45));
                pSetEtc.SetUInt(16389, 6, dlgSet.GetUInt(46));
                pSetEtc.SetUInt(16391, 6, dlgSet.GetUInt(48));
                // Reverses the minus one from ToDlgSetEtc, so dialog 2 becomes engine 3.
                pSetEtc.SetUInt(16392, 6, dlgSet.GetUInt(44) + 1);
                pSetEtc.SetString(16385, dlgSet.GetString(74));

                TalretecParameterSetModule.TalretecParameterArray dlgPSA = dlgSet.GetItemArray(75);
                if (dlgPSA != null)
                {
                    int dlgPSALength = dlgPSA.GetCount();
                    TalretecParameterSetModule.TalretecParameterArray enginePSA = new TalretecParameterSetModule.TalretecParameterArray(dlgPSALength);

                    for (int i = 0; i < dlgPSALength; ++i)
                    {
                        enginePSA.SetString(i, dlgPSA.GetString(i));
                    }
                    pSetEtc.SetItemArray(16394, dlgPSA);
                }
                // Dialog value 0 means don't show again, mirroring the inversion in ToDlgSetEtc.
                HslApp.ControlEngine.RecentManager.AddLauncherDontShowAgain(HslApp.ControlEngine.PathManager.AppName, (dlgSet.GetUInt(53) == 0) ? true : false);

                pSetEtc.SetUInt(16395, 6, dlgSet.GetUInt(54));

                //混合 BallonTip
                HslApp.ControlEngine.FrameSite.IsBallonTip = (dlgSet.GetUInt(51) == 0) ? false : true;
                // Balloon and toast tip choices go only to FrameSite.
                HslApp.ControlEngine.FrameSite.IsShowToastTip = (dlgSet.GetUInt(52) == 0) ? false : true;
                //直接设置值 END

                //把辅助数组设置到数组里
                engineSet.SetItemSet(16388, pSetEtc);
            }
        }
    }
}
