/*
 * Tracks the application's open document frames in a single list owned by a singleton that is
 * created on first use. It also supplies the framework bridge that maps image keys to resource
 * paths and routes commands to actors. The order of the list doubles as activation order: setting
 * ActiveFrame moves that frame to the end, and closing or removing a frame makes the new last
 * entry active. Each CreateFrame overload refuses a new frame once 30 are open; otherwise it adds
 * the frame to the list before creating its window, then loads its state. HwordOfficeFramework
 * resolves image keys against a skin-dependent map that is rebuilt on skin change. It also turns
 * numeric action ids into commands whose actors are created, initialised and then asked for
 * defaults, changes or execution.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using HwordAppModule;
using TalretecOfficeModule;

namespace Hword
{
    public class HwordFrameManager
    {
        /// <summary>
        /// The list starts empty, and the skin handler is attached once per instance; Instance
        /// creates only one instance.
        /// </summary>
        public HwordFrameManager()
        {
            this.Frames = new List<HwordFrame>();
            HwordApp.FrameManager.SkinChanged += new EventHandler(this.FrameManager_SkinChanged);
        }
        private void FrameManager_SkinChanged(object sender, EventArgs e)
        {
            // The image map is rebuilt first so that the app proxy, views and frame proxies
            // notified below resolve ruler images under the new skin's folder.
            HwordApp.Framework.InitImageMap();
            HwordApp.Instance.AppProxy.OnChangeSkin();
            foreach (HwordFrame frame in this.Frames)
            {
                frame.FrameView.OnSkinChange();
                frame.FrameProxy.OnSkinChange();
            }
        }

        /// <summary>
        /// Searches the list in activation order and returns the first frame whose proxy compares
        /// equal, or null when none does.
        /// </summary>
        public HwordFrame GetFrame(HwordAppModule.HwordFrameProxy frameProxy)
        {
            foreach (HwordFrame frame in this.Frames)
            {
                if (frame.FrameProxy == frameProxy)
                {
                    return frame;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first frame whose window handle equals frameHandle, or null when no frame
        /// has that handle.
        /// </summary>
        public HwordFrame GetFrame(IntPtr frameHandle)
        {
            foreach (HwordFrame frame in this.Frames)
            {
                if (frame.GetWindowHandle() == frameHandle)
                {
                    return frame;
                }
            }
            return null;
        }

        public int GetFrameCount()
        {
            return this.Frames.Count;
        }

        /// <summary>
        /// Counts the frames that show the given document; for example, two windows on one document
        /// give 2.
        /// </summary>
        public int GetFrameCount(HwordAppModule.HwordDocProxy document)
        {
            int frameCount = 0;
            foreach (HwordFrame frame in this.Frames)
            {
                if (frame.Document == document)
                {
                    frameCount++;
                }
            }
            return frameCount;
        }

        /// <summary>
        /// Returns a 1-based position among the frames showing document, counted in list order.
        /// With frames A(doc1), B(doc2), C(doc1), asking for C with doc1 gives 2. If frame is not
        /// among them, the result is the number of frames for that document, and 0 if there are
        /// none.
        /// </summary>
        public int GetFrameIndex(HwordFrame frame, HwordAppModule.HwordDocProxy document)
        {
            int position = 0;
            foreach (HwordFrame item in this.Frames)
            {
                if (item.Document == document)
                {
                    position++;
                    if (item == frame)
                    {
                        break;
                    }
                }
            }
            return position;
        }

        /// <summary>
        /// RemoveFrame calls this with no argument so that every remaining frame refreshes its
        /// title; passing a document limits the refresh to the frames that show it.
        /// </summary>
        public void UpdateCaptionTitle(HwordAppModule.HwordDocProxy document = null)
        {
            foreach (HwordFrame frame in this.Frames)
            {
                //外面没有传文档指针 这里需要先更新一次全部，以免文档名末尾更新不及时
                if (document == null)
                {
                    frame.UpdateCaptionTitle();
                }
                else if (frame.Document == document)
                {
                    frame.UpdateCaptionTitle();
                }
            }
        }

        /// <summary>
        /// Called without an argument, this method requires an active frame to exist.
        /// </summary>
        public void CloseFrame(HwordFrame frame = null)
        {
            if (frame == null)
            {
                frame = this.ActiveFrame;
            }

            frame.FrameWindow.Close();
            // Closing the window may not take effect. Only when FrameClosed reports a close is the
            // frame removed from the list and the last remaining frame made active, or null set
            // when none is left.
            if (frame.FrameClosed)
            {
                this.Frames.Remove(frame);
                if (this.Frames.Count != 0)
                {
                    this.ActiveFrame = this.Frames[this.Frames.Count - 1];
                }
                else
                {
                    this.ActiveFrame = null;
                }
                frame = null;
            }
        }

        /// <summary>
        /// Unlike CloseFrame, this does not close the window; it only drops the frame from the
        /// list. When the last frame goes, the app proxy's SDS manager is released instead of a new
        /// active frame being chosen.
        /// </summary>
        public void RemoveFrame(HwordFrame frame)
        {
            this.Frames.Remove(frame);
            if (this.Frames.Count != 0)
            {
                this.ActiveFrame = this.Frames[this.Frames.Count - 1];
            }
            else
            {
                //释放SDS
                HwordApp.Instance.AppProxy.ReleaseSDSManager();
            }
            UpdateCaptionTitle();
        }

        /// <summary>
        /// Saves the current active frame's state before the new frame is created and loads state
        /// into it. The result is null when the 30-frame limit stops creation.
        /// </summary>
        public HwordFrame CreateFrame()
        {
            if (this.activeFrame != null)
            {
                this.activeFrame.SaveState();
            }
            HwordFrame frame = CreateFrame(HwordDefine.FrameModeFlag.Normal);
            if ((frame != null) && (frame != this.activeFrame))
            {
                frame.LoadState();
            }
            return frame;
        }

        /// <summary>
        /// LastError is reset first so a caller that gets null back can read why.
        /// </summary>
        public HwordFrame CreateFrame(HwordAppModule.HwordDocProxy doc)
        {
            HwordApp.LastError = HwordDefine.FrameErrorType.FrameError_NoError;
            // At 30 open frames, a 31st request shows the too-many-windows message, sets LastError
            // to TooManyWindow and returns null without adding a frame.
            if (Instance.GetFrameCount() >= 30)
            {
                Talretec.Controls.MessageBox.Show(HwordApp.ControlEngine, HwordApp.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_WINDOW"));
                HwordApp.LastError = HwordDefine.FrameErrorType.FrameError_TooManyWindow;
                return null;
            }
            HwordFrame item = new HwordFrame();
            this.Add(item);
            item.Create(HwordDefine.FrameModeFlag.Normal);
            item.LoadState();

            // The document is attached only after state is loaded. The frame is then shown, and
            // its layout, ruler and windows are refreshed in that order.
            item.SetDocument(doc, "");
            item.ShowFrame(true);
            item.FrameWindow.UpdateLayout();
            item.UpdateRullerInfo();
            item.FrameProxy.UpdateAllWindow();
            return item;
        }

        public HwordFrame CreateFrame(HwordDefine.FrameModeFlag mode)
        {
            HwordApp.LastError = HwordDefine.FrameErrorType.FrameError_NoError;
            if (Instance.GetFrameCount() >= 30)
            {
                Talretec.Controls.MessageBox.Show(HwordApp.ControlEngine, HwordApp.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_WINDOW"));
                HwordApp.LastError = HwordDefine.FrameErrorType.FrameError_TooManyWindow;
                return null;
            }
            HwordFrame item = new HwordFrame();
            this.Add(item);
            item.Create(mode);
            item.LoadState();

            // The launcher path applies only to the remaining modes. OleView, OleServerView,
            // NormalNoRuncher, HwordCtrl and FileOpen frames are returned without ShowFrame, so
            // the caller has to show them.
            if (mode != HwordDefine.FrameModeFlag.OleView &&
                mode != HwordDefine.FrameModeFlag.OleServerView &&
                mode != HwordDefine.FrameModeFlag.NormalNoRuncher &&
                mode != HwordDefine.FrameModeFlag.HwordCtrl && 
                mode != HwordDefine.FrameModeFlag.FileOpen)
            {
                //根据是否启动
                if (HwordApp.RecentManager.GetLauncherDontShowAgain(HwordApp.PathManager.AppName))
                {
                    //直接打开新文档 取消启动界面
                    item.OpenNewDocument(false);
                }
                // Shown in both cases, after any new document opened above is in place.
                item.ShowFrame(true);
            }
            return item;
        }

        /// <summary>
        /// The count is taken once, and each pass closes whatever frame is active at that moment.
        /// The loop ends at the first frame whose CloseFrame returns false, which leaves that frame
        /// and the rest open.
        /// </summary>
        public void CloseAllFrame()
        {
            int count = GetFrameCount();
            for (int i = 0; i < count; i++)
            {
                HwordFrame frame = Instance.ActiveFrame;
                if (frame == null)
                {
                    frame = GetAt(count - i - 1);
                }
                if (!frame.CloseFrame())
                {
                    break;
                }
            }        
        }

        /// <summary>
        /// Same pattern as CloseAllFrame, but it calls CloseDocument on each frame and stops at the
        /// first one that returns false.
        /// </summary>
        public void CloseAllDocument()
        {
            int count = GetFrameCount();
            for (int i = 0; i < count; i++)
            {
                HwordFrame frame = Instance.ActiveFrame;
                if (frame == null)
                {
                    frame = GetAt(count - i - 1);
                }
                if (!frame.CloseDocument())
                {
                    break;
                }
            }          
        }
        /// <summary>
        /// Returns null when index is at or past the number of frames.
        /// </summary>
        public HwordFrame GetAt(int index)
        {
            if (index >= this.Frames.Count)
            {
                return null;
            }
            return this.Frames[index];
        }

        private void Add(HwordFrame frame)
        {
            this.Frames.Add(frame);
        }

        /// <summary>
        /// Returns the frame after the given one in list order, or null when it is last or absent;
        /// in [A, B, C], B gives C and C gives null.
        /// </summary>
        public HwordFrame GetNextFrame(HwordFrame frame)
        {
            for (int i = 0; i < this.Frames.Count; i++)
            {
                if (this.Frames[i] == frame)
                {
                    if (this.Frames.Count <= (i + 1))
                    {
                        break;
                    }
                    return this.Frames[i + 1];
                }
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetNextFrame: in [A, B, C], B gives A and A gives null.
        /// </summary>
        public HwordFrame GetPreFrame(HwordFrame frame)
        {
            for (int i = 0; i < this.Frames.Count; i++)
            {
                if (this.Frames[i] == frame)
                {
                    if (0 > (i - 1))
                    {
                        break;
                    }
                    return this.Frames[i - 1];
                }
            }
            return null;
        }

        /// <summary>
        /// Created on first access, and that first access also subscribes the manager to
        /// SkinChanged.
        /// </summary>
        public static HwordFrameManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwordFrameManager();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// The getter falls back to the first frame in the list when none was set, and to null when
        /// the list is empty. The setter stores the frame and, if the list holds it, moves it to
        /// the end, so the last entry is the frame activated most recently. A frame not in the list
        /// is still stored, but the list is left unchanged.
        /// </summary>
        public HwordFrame ActiveFrame
        {
            get
            {
                if (this.activeFrame != null)
                {
                    return this.activeFrame;
                }
                if (this.Frames.Count != 0)
                {
                    return this.Frames[0];
                }
                return null;
            }
            set
            {
                this.activeFrame = value;
                if (this.Frames.Remove(value))
                {
                    this.Frames.Add(value);
                }
            }
        }
        private List<HwordFrame> Frames { get; set; }
        private HwordFrame activeFrame;
        private static HwordFrameManager s_Instance;
    }

    public class HwordOfficeFramework : OfficeFramework
    {
        /// <summary>
        /// Holds paths relative to the resource folder. It is empty until InitImageMap runs, so
        /// before then GetPathName returns an empty string for every key.
        /// </summary>
        private Dictionary<string, string> imageMap;

        public HwordOfficeFramework()
        {
            imageMap = new Dictionary<string, string>();
        }
        public void InitImageMap()
        {
            // Cleared first because Dictionary.Add throws on a key that already exists, and the
            // map is rebuilt on every skin change.
            imageMap.Clear();
            var commonPath = @"Common";
            string skinPath = "";
            // Only the ruler images depend on the skin. With skin "DarkTheme" the bar-tab key maps
            // to Common\ruler\DarkTheme\ruler_bar_tab.png, otherwise to
            // Common\ruler\ruler_bar_tab.png. The knob, scroll and effect images below use fixed
            // paths.
            if (HwordApp.PathManager.SkinName == "DarkTheme")
            {
                skinPath = @"\DarkTheme";
            }
            else
            {
                skinPath = "";
            }
            //标尺
            imageMap.Add("IDR_Engine_RulerBarTab", commonPath + @"\ruler" + skinPath + @"\ruler_bar_tab.png");
            imageMap.Add("IDR_Engine_RulerCenterTab", commonPath + @"\ruler" + skinPath + @"\ruler_center_tab.png");
            imageMap.Add("IDR_Engine_RulerDecimalTab", commonPath + @"\ruler" + skinPath + @"\ruler_decimal_tab.png");
            imageMap.Add("IDR_Engine_RulerFirstLineIndent", commonPath + @"\ruler" + skinPath + @"\ruler_first_line_indent.png");
            imageMap.Add("IDR_Engine_RulerHanging", commonPath + @"\ruler" + skinPath + @"\ruler_Hanging.png");
            imageMap.Add("IDR_Engine_RulerRightIndent", commonPath + @"\ruler" + skinPath + @"\ruler_right_indent.png");
            imageMap.Add("IDR_Engine_RulerLeftIndent", commonPath + @"\ruler" + skinPath + @"\ruler_left_indent.png");
            imageMap.Add("IDR_Engine_RulerLeftResizeColumn", commonPath + @"\ruler" + skinPath + @"\ruler_left_resize_colum.png");
            imageMap.Add("IDR_Engine_RulerFirstLine", commonPath + @"\ruler" + skinPath + @"\ruler_first_line.png");
            imageMap.Add("IDR_Engine_RulerRightTab", commonPath + @"\ruler" + skinPath + @"\ruler_right_tab.png");
            imageMap.Add("IDR_Engine_RulerMoveColumn", commonPath + @"\ruler" + skinPath + @"\ruler_move_column.png");
            imageMap.Add("IDR_Engine_RulerRightResizeColumn", commonPath + @"\ruler" + skinPath + @"\ruler_right_resize_column.png");
            imageMap.Add("IDR_Engine_RulerLeftTab", commonPath + @"\ruler" + skinPath + @"\ruler_left_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveLeftTab", commonPath + @"\ruler" + skinPath + @"\ruler_inactive_left_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveRightTab", commonPath + @"\ruler" + skinPath + @"\ruler_inactive_right_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveDecimalTab", commonPath + @"\ruler" + skinPath + @"\ruler_inactive_decimal_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveCenterTab", commonPath + @"\ruler" + skinPath + @"\ruler_inactive_center_tab.png");
            imageMap.Add("IDR_Engine_RulerInactiveBarTab", commonPath + @"\ruler" + skinPath + @"\ruler_inactive_bar_tab.png");
            imageMap.Add("IDR_Engine_RulerParaStartIndent", commonPath + @"\ruler" + skinPath + @"\ruler_para_start_indent_w.png");
            imageMap.Add("IDR_Engine_RulerInactiveParaStartIndent", commonPath + @"\ruler" + skinPath + @"\ruler_inactive_para_start_indent_w.png");
            imageMap.Add("IDR_Engine_RulerParaEndIndent", commonPath + @"\ruler" + skinPath + @"\ruler_para_end_indent_w.png");
            imageMap.Add("IDR_Engine_RulerInactiveParaEndIndent", commonPath + @"\ruler" + skinPath + @"\ruler_inactive_para_end_indent_w.png");
            imageMap.Add("IDR_Engine_RulerParaEndLimitIndent", commonPath + @"\ruler" + skinPath + @"\ruler_para_limit_indent_w.png");
            imageMap.Add("IDR_Engine_RulerParaStartLimitIndent", commonPath + @"\ruler" + skinPath + @"\ruler_gutter_indent.png");


            //图片效果调整
            imageMap.Add("IDR_Engine_AdjustKnob", @"Common\EditorImage\AdjustKnob.png");
            imageMap.Add("IDR_Engine_EdgeKnob", @"Common\EditorImage\EdgeKnob.png");
            imageMap.Add("IDR_Engine_EdgeKnob_line", @"Common\EditorImage\EdgeKnob_line.png");
            imageMap.Add("IDR_Engine_LineKnob", @"Common\EditorImage\LineKnob.png");
            imageMap.Add("IDR_Engine_RotationKnob", @"Common\EditorImage\RotationKnob.png");
            imageMap.Add("IDR_Engine_ScaleKnob", @"Common\EditorImage\ScaleKnob.png");
            imageMap.Add("IDR_Engine_TableSelectIcon", @"Hword\Engine\TableSelectIcon.png");
            imageMap.Add("IDB_Engine_ImageEffect", @"Common\UIImage\ImageEffect.png");
            imageMap.Add("IDB_Engine_PictureNeon", @"Common\UIImage\picture_neon.png");
            imageMap.Add("IDB_CELL_SELECT", @"Common\EditorImage\SelectedCellKnob.png");
            imageMap.Add("IDB_CELL_SELECT_STRICT", @"Common\EditorImage\ConnectionSiteKnob.png");
            imageMap.Add("IDB_AUTO_SCROLL_ALL", @"Common\Scroll\scroll-a.bmp");
            imageMap.Add("IDB_AUTO_SCROLL_VER", @"Common\Scroll\scroll-v.bmp");
            imageMap.Add("IDB_AUTO_SCROLL_HOR", @"Common\Scroll\scroll-h.bmp");
        }
        /// <summary>
        /// Joins the resource folder and the mapped relative path with no separator, so ResourceDir
        /// has to end with one; an unknown key gives an empty string rather than null.
        /// </summary>
        public override string GetPathName(string key)
        {
            var path = "";
            if (imageMap.TryGetValue(key, out string value))
            {
                path = string.Format("{0}{1}", HwordApp.PathManager.ResourceDir, value);
            }
            return path;
        }
        /// <summary>
        /// Lists the names ExecuteCommand accepts directly. Each value is the name looked up on the
        /// frame site, so InsertText runs InsertSmartSearchedText while the other names map to
        /// themselves.
        /// </summary>
        private static readonly Dictionary<string, string> CommandMap = new Dictionary<string, string>
        {
            { "New", "New"},
            { "NetfficeOpen", "NetfficeOpen"},
            { "NetfficeSave", "NetfficeSave"},
            { "NetfficeSaveAs", "NetfficeSaveAs"},
            { "UserFeedbackDlg", "UserFeedbackDlg"},
            { "Save", "Save"},
            { "LogInNetffice", "LogInNetffice" },
            { "SmartSearchPen", "SmartSearchPen"},
            { "StartSmartSearchPen", "StartSmartSearchPen"},
            { "InsertText", "InsertSmartSearchedText"},
            { "CancelSearchPen", "CancelSearchPen"},
        };

        /// <summary>
        /// A mapped command is queued on the WPF dispatcher at Normal priority. The method
        /// therefore returns before the command runs, and the actor runs on the dispatcher's
        /// thread.
        /// </summary>
        public override void ExecuteCommand(string commandName, string commandArgs = null)
        {
            if (CommandMap.ContainsKey(commandName))
            {
                var cmd = Engine.FrameSite.GetCommand(CommandMap[commandName]);
                if (cmd != null)
                {
                    //参数列表
                    Dictionary<string, string> paraListDic = null;
                    // Arguments are parsed only when present; a null or empty string leaves the
                    // dictionary null.
                    if (!string.IsNullOrEmpty(commandArgs))
                    {
                        paraListDic = ChatBotUtil.CreateDicByText(commandArgs);
                    }
                    var cmdArgs = new RunEventArgs(Engine, cmd, paraListDic, Talretec.Controls.CommandType.Done_Chatbot);
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        Engine.ActorManager.Run(cmdArgs);

                    }), System.Windows.Threading.DispatcherPriority.Normal);
                }                    
            }
            else
            {
                // The file id is sent back through a TalretecChatBot_ prefixed command, which the
                // branch below routes to ChatBotWS.
                if (commandName == "GetNetfficeFileId")
                {
                    //获取Netffice文件ID
                    var frame = HwordFrameManager.Instance.ActiveFrame;
                    // Without an active frame or its proxy, the request is dropped and nothing is
                    // sent back.
                    if (frame == null || frame.FrameProxy == null)
                    {
                        return;
                    }
                    var fileId = frame.FrameProxy.GetServerFileId();
                    ExecuteCommand("TalretecChatBot_GetNetfficeFileId", fileId);
                }
                else if (commandName.StartsWith("TalretecChatBot_"))
                {//特殊处理以HncChatBot_开头的命令名称
                    // A name outside the map that is neither GetNetfficeFileId nor carries this
                    // prefix matches no branch and is ignored.
                    ChatBotWS.ChatBotCommand(Engine, commandName, commandArgs);
                }
            }
        }

        /// <summary>
        /// Looks the command up by numeric id; an id that does not resolve to the application's
        /// command type returns false without running anything.
        /// </summary>
        public override bool Run(int actionId, IntPtr? marker)
        {
            HwordCommand cmd = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (cmd == null)
            {
                return false;
            }
            return HwordApp.ActorManager.Run(cmd, marker);
        }
        /// <summary>
        /// GetDefault, Modify and Execute follow one sequence: resolve the command, create an actor
        /// for it and the marker, initialise the actor, then delegate to it. A failure at any step
        /// returns false.
        /// </summary>
        public override bool GetDefault(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            HwordCommand cmd = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (cmd == null)
            {
                return false;
            }
            // An actor that does not implement the application's actor interface counts as a
            // failure, just like a missing actor.
            Actor.IHwordActor actor = HwordApp.ControlEngine.ActorManager.Create(cmd, marker) as Actor.IHwordActor;
            if (actor == null)
            {
                return false;
            }
            if (!actor.Init(cmd))
            {
                return false;
            }
            return actor.GetDefault(ref engineSet);
        }
        /// <summary>
        /// The int result comes straight from the actor, and 0 is also the value returned by each
        /// early exit.
        /// </summary>
        public override int Modify(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            HwordCommand cmd = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (cmd == null)
            {
                return 0;
            }
            Actor.IHwordActor actor = HwordApp.ControlEngine.ActorManager.Create(cmd, marker) as Actor.IHwordActor;
            if (actor == null)
            {
                return 0;
            }
            if (!actor.Init(cmd))
            {
                return 0;
            }
            return actor.Modify(ref engineSet);
        }
        public override bool Execute(int actionId, TalretecParameterSet engineSet, IntPtr? marker)
        {
            HwordCommand cmd = HwordApp.CommandManager.GetCommand(actionId) as HwordCommand;
            if (cmd == null)
            {
                return false;
            }
            Actor.IHwordActor actor = HwordApp.ControlEngine.ActorManager.Create(cmd, marker) as Actor.IHwordActor;
            if (actor == null)
            {
                return false;
            }
            if (!actor.Init(cmd))
            {
                return false;
            }
            return actor.Execute(engineSet);
        }

        /// <summary>
        /// Runs a command by name with no marker and CommandType.None. It uses the base actor
        /// interface and has no Init step, unlike the id-based methods above.
        /// </summary>
        public bool OnCommandExecute(string commandName)
        {
            HwordCommand cmd = HwordApp.CommandManager.GetCommand(commandName) as HwordCommand;
            if (cmd == null)
            {
                return false;
            }
            IActor actor = HwordApp.ControlEngine.ActorManager.Create(cmd, null);
            if (actor == null)
            {
                return false;
            }
            RunEventArgs args = new RunEventArgs(HwordApp.ControlEngine, cmd, Talretec.Controls.CommandType.None);
            return actor.Run(args);
        }

    }
}
