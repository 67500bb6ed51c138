/*
 * Applies, updates and edits paragraph styles in the active frame. The list actors turn a list
 * position into a local style index through the UI helper and apply it with action 28672. When a
 * heading is applied and the next list entry is not the following heading, they flag a style
 * preset update, gated by defaults read from action 54766. The update and quick-format actors take
 * the current style position from engine properties 112 and 113 instead of a list. Each successful
 * change ends with SetUpdateStylePreset calls on the helper.
 */
using System;
using System.Text;
using Talretec.Controls.Native;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using C = Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Foundation.UI;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Actor.Style
{
    /// <summary>
    /// [액터] Workspace에 표시되는 스타일을 Toggle.
    /// </summary>    
    class OpenFormatStyleWSActor : HwordWorkspaceToggleActor
    {        
        /// <summary>
        /// Only sets the workspace id that the base toggle actor works with.
        /// </summary>
        public OpenFormatStyleWSActor()
        {
            WorkspaceId = "IDC_WS_Style";
        }
    }

    /// <summary>
    /// [액터] 스타일 리스트에서 새로운 스타일 선택시 선택한 문단에 해당 스타일 적용.
    /// </summary>
    class FormatStyleListActor : HwordFrameActor
    {
        /// <summary>
        /// Passed to GetLocalStyleIndex so a list position is mapped either as a plain list
        /// position (false) or as a workspace position (true); WSStyleListActor sets it to true.
        /// </summary>
        public bool isWorkspace;
        public FormatStyleListActor()
        {
            this.isWorkspace = false;                        
        }
        
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;                
            }                

            HwordFrame hwordFrame = (HwordFrameManager.Instance.ActiveFrame as HwordFrame);

            if (hwordFrame == null)
            {
                return false;
            }

            // Any sender implementing ITalretecSelectEditable is accepted, and an index of -1 ends
            // the run with false.
            ITalretecSelectEditable list = args.Sender as ITalretecSelectEditable;
            if( list == null || list.SelectedIndex == -1)
            {
                return false;                
            }
                       
            int nIndex = list.SelectedIndex;
            
            if (nIndex < 0)
            {
                return false;
            }

            HwordUIHelper uiHelper = (HwordUIHelper)hwordFrame.FrameProxy.GetUIHelper();
            if (uiHelper == null || nIndex == -1)
            {
                return false;
            }

            // The list position is not the style's index; the helper translates it, and item 513
            // receives the translated local index.
            int localIndex = uiHelper.GetLocalStyleIndex(nIndex, isWorkspace);

            TalretecParameterSet set = new TalretecParameterSet(31);
            set.SetInt(513, 9, localIndex);
            
            int commandID = 28672;    
            bool result = false;

            result = hwordFrame.ExecuteSetAction(commandID, set);

            set.Dispose();
            set = null;

            // The heading and preset steps run only after the style was applied; a failed apply
            // returns false at once.
            if (result == true)
            {
                bool changeStylePreset = false;
                // 변경된 스타일이 제목1일경우 제목2가 제목1+인지 체크, 만일 (+)라면 제목스타일셋 변경

                bool exist = hwordFrame.Marker.IsCustomStyle(localIndex);
                // Custom styles skip the heading check, so changeStylePreset stays false for them.
                if (exist == false)
                {
                    string newStyle = uiHelper.GetStyleName(localIndex, false, true);
                    
                    // Compares the applied style name with the localized names of headings 1 to 9.
                    // For example, i = 2 looks up "IDS_StyleHeading2". On a match it reads the
                    // style one list position below and compares that with "IDS_StyleHeading3". If
                    // the next style is empty or equals that name, nothing is flagged; otherwise
                    // the presets are flagged and the loop stops.
                    for (int i = 1; i <= 9; ++i )
                    {
                        string strStyleName = "IDS_StyleHeading";
                        strStyleName = strStyleName.Insert(strStyleName.Length, i.ToString());

                        string strHeadingStyle = HwordApp.StringManager.GetString(strStyleName, false);

                        if (newStyle.Equals(strHeadingStyle))
                        {
                            // The next position is nIndex + 1 in list terms, translated again
                            // through GetLocalStyleIndex.
                            int idx = uiHelper.GetLocalStyleIndex(nIndex + 1, isWorkspace);
                            string nexStyleName = uiHelper.GetStyleName(idx, false, true);

                            string nexStyleDisplay = string.Format("IDS_StyleHeading{0}", i + 1);
                            string strNextStyle = HwordApp.StringManager.GetString(nexStyleDisplay, false);

                            if (string.IsNullOrEmpty(nexStyleName) || nexStyleName.Equals(strNextStyle))
                            {
                                break;
                            }
                            uiHelper.SetUpdateStylePreset(true, false);

                            changeStylePreset = true;
                            break;
                        }
                    }
                }

                // Action 54766 is created only to read its defaults. Item 514 feeds readonlyMode
                // and item 526 feeds isTheme, and item 517 must equal 1 for changeStylePreset to
                // stay true.
                commandID = 54766;
                TalretecAction hwordAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(commandID);

                if (hwordAction != null)
                { 
                    TalretecParameterSet hwpSet = new TalretecParameterSet(138);                        
                    hwordAction.GetDefault(hwpSet);

                    bool readonlyMode = hwpSet.GetInt(514) == 1;                    
                    bool isTheme = hwpSet.GetInt(526) == 1;

                    changeStylePreset = changeStylePreset && hwpSet.GetInt(517) == 1;

                    if ( changeStylePreset )
                    {
                        uiHelper.SetUpdateStylePreset(true, false);
                    }

                    // The (true, true) call needs readonlyMode false or isTheme true, while (true,
                    // false) needs only changeStylePreset. For example, readonlyMode true with
                    // isTheme false issues just (true, false).
                    if ( changeStylePreset && ( readonlyMode == false || isTheme == true ) )
                    {                        
                        uiHelper.SetUpdateStylePreset(true, true);
                    }

                    hwpSet.Dispose();
                    hwpSet = null;

                    // The action is disposed after its defaults are read and is never executed.
                    hwordAction.Dispose();
                }
            }
            else
            {
                return false;
            }
            return true;

        }

    }

    /// <summary>
    /// Behaves like FormatStyleListActor with isWorkspace true.
    /// </summary>
    class WSStyleListActor : FormatStyleListActor
    {
        public WSStyleListActor()
        {
            isWorkspace = true;
        }        
    }

    /// <summary>
    /// 현재 선택된 부분의 스타일 아이템을 현재 커서위치의 스타일로 업데이트 합니다..
    /// </summary>
    class UpdateStyleToSelectionActor : HwordFrameActor
    {
        /// <summary>
        /// Takes the style at the current position and puts its index (513) and display name (514)
        /// into a set with id 134. It fills that set from action 54756's defaults and embeds the
        /// defaults of actions 54528 and 54529 into nested item 515 before executing 54756.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {

            if (args == null)
            {
                return false;                
            }

            HwordFrame hwordFrame = (HwordFrameManager.Instance.ActiveFrame as HwordFrame);

            if (hwordFrame == null)
            {
                return false;                
            }

            int value = -1;
            bool isSelection = true; ;

            // Property 112 is read first. Any value above -1 is used with isSelection false;
            // otherwise property 113 supplies the value and isSelection stays true. If the final
            // value is -1, the run returns false.
            HwordApp.Instance.EngineSiteProxy.GetProperty(112u, ref value);
            // value이 셀로 표시. -1 미표시
            if (value > -1)
            {
                isSelection = false;
            }
            else
            {
                HwordApp.Instance.EngineSiteProxy.GetProperty(113u, ref value);
            }

            HwordUIHelper uiHelper = (HwordUIHelper)hwordFrame.FrameProxy.GetUIHelper();
            if (uiHelper == null || value == -1)
            {
                return false;
            }

            // Unlike the list actors, the second argument here is isSelection, not isWorkspace.
            int nIndex = uiHelper.GetLocalStyleIndex(value, isSelection);
            
            if (nIndex == -1)
            {
                return false;
            }                                                

            TalretecParameterSet set = new TalretecParameterSet(134);
            
            set.SetInt(513, 4, nIndex);
            set.SetString(514, uiHelper.GetDisplayStyleName(nIndex, false));            
            
            int commandID = 54756;                
            TalretecAction hwordAction = HwordFrameManager.Instance.ActiveFrame.CreateAction( commandID );
            if( hwordAction == null )
            {
                return false;
            }

            hwordAction.GetDefault(set);

            TalretecParameterSet refParam= new TalretecParameterSet(1);
            TalretecParameterSet oldParam = new TalretecParameterSet(2);

            int commandIDPara = 54528;
            TalretecAction hwordParaAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(commandIDPara);
            // Each early return disposes the actions created before it.
            if (hwordParaAction == null)
            {
                hwordAction.Dispose();
                return false;
            }
            hwordParaAction.GetDefault(refParam);

            int commandIDChar = 54529;
            TalretecAction hwordCharAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(commandIDChar);
            if (hwordCharAction == null)
            {
                hwordAction.Dispose();
                hwordParaAction.Dispose();
                return false;
            }
            hwordCharAction.GetDefault(oldParam);

            // The nested set 515 from the defaults gets refParam (54528's defaults) in item 517
            // and oldParam (54529's defaults) in item 518. It is then written back into 515 before
            // Execute.
            TalretecParameterSet reformSet = set.GetItemSet(515);
            reformSet.SetItemSet(517, refParam);
            reformSet.SetItemSet(518, oldParam);
            
            set.SetItemSet( 515 , reformSet);
                        
            bool result = hwordAction.Execute(set);

            if (result == true)
            {
                // Both preset flags are set after a successful update.
                uiHelper.SetUpdateStylePreset(true, true);
                uiHelper.SetUpdateStylePreset(true, false);
            }

            refParam.Dispose();
            refParam = null;
            oldParam.Dispose();
            oldParam = null;
            reformSet.Dispose();
            reformSet = null;
            set.Dispose();
            set = null;

            hwordParaAction.Dispose();
            hwordCharAction.Dispose();
            hwordAction.Dispose();

            return result;
        }
    }

    /// <summary>
    /// 선택한 스타일을 빠른 스타일에 추가 한다.
    /// </summary>
    class ChangeStyleQFormatActor : HwordFrameActor
    {
        /// <summary>
        /// Uses the same position lookup as UpdateStyleToSelectionActor, then runs action 54765
        /// with the translated style index in item 512 of a set with id 139.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }            

            HwordFrame hwordFrame = (HwordFrameManager.Instance.ActiveFrame as HwordFrame);

            if (hwordFrame == null)
            {
                return false;
            }

            int value = -1;
            bool isSelection = true; ;

            HwordApp.Instance.EngineSiteProxy.GetProperty(112u, ref value);
            // value이 셀로 표시. -1 미표시
            if (value > -1)
            {
                isSelection = false;
            }
            else
            {
                HwordApp.Instance.EngineSiteProxy.GetProperty(113u, ref value);
            }

            HwordUIHelper uiHelper = (HwordUIHelper)hwordFrame.FrameProxy.GetUIHelper();
            if (uiHelper == null || value == -1)
            {
                return false;
            }

            int nIndex = uiHelper.GetLocalStyleIndex(value, isSelection);

            if (nIndex == -1)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(139);

            set.SetInt(512, 4, nIndex);

            int commandID = 54765;
            TalretecAction hwordAction = HwordFrameManager.Instance.ActiveFrame.CreateAction(commandID);
            if (hwordAction == null)
            {
                return false;
            }

            bool result = hwordAction.Execute(set);

            if (result == true)
            {
                // 특정 스타일 그룹이 바뀌어서 Update 해줌.
                uiHelper.SetUpdateStylePreset(true, false);

            }

            set.Dispose();
            set = null;

            hwordAction.Dispose();

            return result;
        }
    }


                                      
    /// <summary>
    /// 양식 설정 다이얼로그를 띄우는 액터.
    /// </summary>
    /// 
    class StylePropertiesDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Both can be changed by derived actors; by default the dialog opens in edit mode with no
        /// style index.
        /// </summary>
        protected bool editMode
        {
            get;
            set;
        }

        protected int styleIndex
        {
            get;
            set;
        }

        public StylePropertiesDlgActor()
        {
            editMode = true;
            styleIndex = -1;
        }

        /// <summary>
        /// 액션설정 메소드입니다
        /// </summary>
        /// <param name="command">커맨드</param>
        /// <returns>실행결과</returns>
        protected override bool OnInit(HwordCommand command)
        {
            // Only passes the base result through.
            if (!base.OnInit(command))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 액션정보 설정
        /// </summary>
        /// <param name="set">파라미터셋</param>
        /// <returns>액션정보 설정 결과</returns>
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            // With the default -1, item 513 is left to the base defaults; a non-negative index is
            // written before the base fills the rest.
            if (styleIndex > -1)
            {
                set.SetInt(513, 4, styleIndex);
            }
            return base.OnGetDefault(ref set);
        }

        /// <summary>
        /// 컨트롤에 설정값 반영
        /// </summary>
        /// <param name="dlgSet">파라미터셋</param>
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            // Dialog item 5 carries 1 in edit mode and 0 otherwise.
            if (editMode)
            {
                dlgSet.SetUInt(5, 6, 1);
            }
            else
            {
                dlgSet.SetUInt(5, 6, 0);
            }
        }

        /// <summary>
        /// 컨버터
        /// </summary>
        /// <returns>파라미터셋 컨버팅</returns>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Pairs dialog fields 0 to 3 with set items 512 to 515, using the same second and
            // fourth argument on each side, all in the DLG_TO_PSET direction.
            ParameterSetConverter converter = new ParameterSetConverter(
                0,
                SetId);

            // Each entry maps one dialog field to one item of the parameter set, copied both ways:
            // the dialog opens on the style index (513) and status (515) the engine gives.
            converter.Add(
                0,
                4,
                512,
                4,
                false,
                ParameterSetConverter.ConvertDir.DLG_TO_PSET);

            converter.Add(
                1,
                4,
                513,
                4,
                false,
                ParameterSetConverter.ConvertDir.DLG_TO_PSET);

            converter.Add(
                2,
                1,
                514,
                1,
                false,
                ParameterSetConverter.ConvertDir.DLG_TO_PSET);

            converter.Add(
                3,
                32768,
                515,
                32768,
                false,
                ParameterSetConverter.ConvertDir.DLG_TO_PSET);

            return converter;
        }

        /// <summary>
        /// The helper is fetched before the dialog runs, so no dialog opens when it is missing.
        /// After a successful run, both preset flags are set.
        /// </summary>
        public override bool Run(RunEventArgs args)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            bool result = base.Run(args);
            if (result)
            {
                uiHelper.SetUpdateStylePreset(true, true);
                uiHelper.SetUpdateStylePreset(true, false);
            }

            return result;            
        }
    }
}
