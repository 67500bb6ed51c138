/*
 * Commands are carried out by actor classes built on two bases. HslFrameActor.Run initializes once
 * from the command and checks the DRM gate and enablement. It then closes the launcher unless a
 * subclass keeps it, calls the subclass's OnRun and, on success, runs OnUpdate and may move
 * keyboard focus back to the active view. HslActor.Run adds a parameter-set pipeline: Init creates
 * the engine action, GetDefault fills a fresh set, Modify may let the user edit it (HslDlgActor
 * shows a dialog there), and Execute runs it; the set held at that point is disposed before Run
 * returns. The small actors at the top hand their work to OfficeUtil, the clipboard manager proxy,
 * or the launcher and workspace panels.
 */
using Talretec.Office.Util;

namespace Hsl.Actor
{
    class HelpDlgActor : HslFrameActor
    {
        /// <summary>
        /// Opens help through OfficeUtil and reports success, so the base Run goes on to OnUpdate
        /// and the focus handling.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            OfficeUtil.DoHelp(HslApp.ControlEngine);
            return true;
        }
    }
    
    class WebQnADlgActor : HslFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The dialog is shown modally and its outcome is ignored; the command reports success
            // whatever the user chose.
            Talretec.Office.Dlg.WebQnADlg dialog = new Talretec.Office.Dlg.WebQnADlg(HslApp.ControlEngine);
        
            dialog.ShowDialog();	

            return true;
	    }
    }

    class UserFeedbackDlgActor : HslFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Feedback needs product information from the current frame's UI helper, so a missing
            // frame or helper fails the command and the base Run skips the update and focus steps.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslAppModule.HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            // The pattern binds the list once and requires more than three entries, so index 3
            // exists. A null list, or one with three or fewer items, sends nothing and returns
            // false. A four-item list passes its fourth item, the same slot the About dialog shows
            // as the product patch.
            if(helper.GetProductInfo() is var productInfo && productInfo != null && 3 < productInfo.Count)
            {
                OfficeUtil.DoUserFeedback(HslApp.ControlEngine, productInfo[3]);
                return true;
            }
            return false;
        }
    }

    class OnlineActor : HslFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            OfficeUtil.DoOnline(HslApp.ControlEngine);
            return true;
        }
    }

    class HomepageActor : HslFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            OfficeUtil.DoHomepage(HslApp.ControlEngine);
            return true;
        }
    }

	class BugBoardActor : HslFrameActor
	{
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The board address is a fixed string and is passed unchanged to OfficeUtil.
            string url = "https://groupware.example/ekp/scr/board/boardMain?brdId=BB6470842731452822879";
            OfficeUtil.DoBugBoard(HslApp.ControlEngine, url);
            return true;
        }
    }

    /// <summary>
    /// Fills the About dialog's parameter set; HslDlgActor.OnPopup calls OnUpdateDlgSet after
    /// assigning Dlg.Set and before the dialog is shown, and a missing frame or helper leaves the
    /// set unfilled.
    /// </summary>
    class AboutDlgActor : HslDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            // The product list is read at positions 0 to 3 as long name, version, code and patch,
            // and the folder list at positions 0 to 4. Each list must therefore hold at least four
            // and five entries respectively.
            var productInfo = helper.GetProductInfo();
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_LONG_NAME, productInfo[0]);
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.VERSION_TEXT, productInfo[1]);
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_CODE, productInfo[2]);
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_PATCH, productInfo[3]);
            var productFolderInfo = helper.GetProductFolderInfo();
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_FOLDER_HCELL, productFolderInfo[0]);
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_FOLDER_HP, productFolderInfo[1]);
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_FOLDER_HSHOW, productFolderInfo[2]);
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_FOLDER_HWORD, productFolderInfo[3]);
            dlgSet.SetString((int)Talretec.Office.Dlg.AboutDlg.ParamId.PRODUCT_FOLDER_COMM, productFolderInfo[4]);
        }
    }

    class BuyProductActor : HslFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            OfficeUtil.DoBuyProduct(HslApp.ControlEngine);

            return true;
        }
    }

    class MypageMelteVanActor : HslFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            OfficeUtil.DoMyPageMeltevan(HslApp.ControlEngine);

            return true;
        }
    }

    /// <summary>
    /// Pastes the clipboard entry chosen in a select-editable list widget that sent the run; any
    /// other sender type fails the command.
    /// </summary>
    class ClipboardListActor : HslSelectEditableActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if(args == null)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if(frame == null)
            {
                return false;
            }

            Talretec.Foundation.Interface.ITalretecSelectEditable selectEditable = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
            if(selectEditable == null)
            {
                return false;
            }

            // SelectedIndex -1 means no entry is selected, so there is nothing to open or paste.
            if(selectEditable.SelectedIndex == -1) 
            {
                return false;
            }

            int index = selectEditable.SelectedIndex;
            // The item is opened before the paste-special action runs, and the action's return
            // value becomes the command's result.
            TalretecOfficeModule.ClipboardManagerProxy.GetInstance().OpenItem(index);

            return frame.ExecuteAction((int)TalretecOfficeModule.InsertContents.EditPasteSpecial);
        }
    }

    class ClipboardPasteAllActor : HslActor
    {
        /// <summary>
        /// Overrides the whole execute step, so no engine action is used. It walks items from the
        /// last index down to 0, opening each and running paste-special: with three items the order
        /// is 2, 1, 0. With zero items the loop does not run and true is still returned.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set = new TalretecParameterSetModule.TalretecParameterSet(SetId);

            HslFrame frame = HslApp.Instance.Current;
            
            for(int index = TalretecOfficeModule.ClipboardManagerProxy.GetInstance().GetItemCount() - 1; index >= 0; index--)
            {
                TalretecOfficeModule.ClipboardManagerProxy.GetInstance().OpenItem(index);

                frame.ExecuteAction((int)TalretecOfficeModule.InsertContents.EditPasteSpecial);
            }

            set.Dispose();
            set = null;

            return true;
        }
    }

    class ClipboardDeleteAllActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            // Items are deleted only when the user answers Yes to the warning box. No still
            // returns true, so OnUpdate runs either way.
            if (HslApp.Framework.WarningMessageUsingKey("IDS_CLIPBOARD_DELETE_ALL_QUESTION", "IDS_Clipboard", Talretec.Controls.Framework.MB_YESNO) == Talretec.Controls.Framework.IDYES)
            {
                TalretecOfficeModule.ClipboardManagerProxy.GetInstance().DeleteAllItems();
            }

            return true;
        }

        protected override void OnUpdate()
        {
            // Refreshes the framework with the milestone flag after each successful execute.
            HslApp.Framework.Update((int)Talretec.Office.Etc.OnUpdateFlag.MILESTONE);
        }
    }

    /// <summary>
    /// Adds nothing to HslFrameActor, whose OnRun returns false, so a run does no work and skips
    /// the update step.
    /// </summary>
    class ClipboardPasteActor : HslFrameActor
    {
    }

    class ClipboardDeleteActor : HslFrameActor
    {
        /// <summary>
        /// Only the update step is overridden. OnRun stays the base one that returns false, and the
        /// base Run calls OnUpdate only on success.
        /// </summary>
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)Talretec.Office.Etc.OnUpdateFlag.MILESTONE);
        }
    }
    
    /// <summary>
    /// Base for commands that go through an engine action and a parameter set. An instance keeps
    /// its initialized state and action between runs, so Init does its work only once.
    /// </summary>
    class HslActor : IHslActor
    {
        /// <summary>
        /// Results of OnModify: UnModified (0) stops the command before Execute, Modified lets it
        /// run.
        /// </summary>
        public enum Modified
        {
            UnModified = 0,
            Modified = 1,
        }

        /// <summary>
        /// Set once by Dispose(bool), so the action is released at most once through that path.
        /// </summary>
        bool disposed;

        protected bool IsInit { get; set; }
        /// <summary>
        /// ActionId and SetId stay -1 until OnInit copies them from the command. An ActionId of -1
        /// means no engine action is created.
        /// </summary>
        protected int ActionId { get; set; }
        protected int SetId { get; set; }
        /// <summary>
        /// Owned by the actor: Dispose and ReleaseAction both dispose it and clear the reference.
        /// </summary>
        protected TalretecParameterSetModule.TalretecAction Action { get; set; }

        public HslActor()
        {
            this.IsInit = false;
            this.ActionId = -1;
            this.SetId = -1;
            this.Action = null;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Releases the action only when disposing is true. A second call returns at once because
        /// of the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.Action != null)
                {
                    this.Action.Dispose();
                    this.Action = null;
                }
            }

            this.disposed = true;
        }

        #region IActor 멤버

        public bool Run(Talretec.Controls.RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // HimResult is called and any running translate worker is stopped before the command
            // is examined, so both happen even when the command is later rejected.
            frame.HimResult();

            if (frame.IsBusyTranslateWorker())
            {
                frame.TranslateWorker.StopWorker();
            }

            // Every command other than CloseDocument sets the frame's force-close flag for the
            // last working popup.
            if (args.Command.Name != "CloseDocument")
            {
                frame.isForceCloseLastWorkingPopup = true;
            }

            if (args.Command == null && !(args.Command is HslCommand))
            {
                return false;
            }

            // When a subclass returns true from OnPreExecute, the run ends early with success,
            // before initialization and without OnUpdate or focus handling.
            if (this.OnPreExecute())
            {
                return true;
            }

            HslCommand command = args.Command as HslCommand;
            if (!this.Init(command))
            {
                return false;
            }

            // With the DRM check on, which is the default, IsDRMCheckExecute receives
            // GetDRMActionID (-1 unless overridden), and a false answer stops the command.
            if (IsCheckDRM())
            {
                if (!command.IsDRMCheckExecute(GetDRMActionID()))
                {
                    return false;
                }
            }

            if (!this.IsEnabled(command))
            {
                return false;
            }

            TalretecParameterSetModule.TalretecParameterSet set = null;

            // A set is created only when an action exists and the action manager reports that this
            // ActionId takes parameters. Otherwise set stays null and is passed as null to Modify
            // and Execute.
            if (this.Action != null && HslAppModule.HslActionManager.GetInstance().HasParam(this.ActionId))
            {
                set = new TalretecParameterSetModule.TalretecParameterSet(this.Action.GetSetId());
                                
                // OnPreGetDefault can prefill or replace the set before the action's defaults are
                // loaded, and a failed GetDefault disposes whatever set is held.
                this.OnPreGetDefault(ref set, args);

                if (!this.GetDefault(ref set))
                {
                    if (set != null)
                    {
                        set.Dispose();
                    }

                    return false;
                }
            }

            // A Modify result of 0, the UnModified value that a cancelled dialog also gives,
            // aborts the run. Any other value goes on to Execute.
            if (this.Modify(ref set) == 0)
            {
                if (set != null)
                {
                    set.Dispose();
                }

                return false;
            }

            // The set is disposed right after Execute whatever the result, so Execute must not
            // keep a reference to it.
            var result = this.Execute(set);

            if(set != null)
            {
                set.Dispose();
            }

            if (result)
            {
                this.OnUpdate();

                // Focus goes back to the active view in two cases. Either the command asks for it
                // and was sent from inside a workspace panel that lacks keyboard focus, or the
                // sender is a check widget in a toolbox, toolbar, menu bar or submenu.
                bool focusToMain = false;

                //dialog에서 수행되었을 때, focus를 main이 아닌 다른 것에 둘 수 있기 때문에, 그것을 방지 하기 위함입니다.
                if (command.IsFocusToMain && args.Sender != null)
                {
                    // FindParent walks up from the sender's native element to an enclosing
                    // workspace panel. When there is none, this check leaves focusToMain false.
                    Talretec.Controls.Native.WorkspacePanelImpl wspImpl = Talretec.Controls.Util.FindParent<Talretec.Controls.Native.WorkspacePanelImpl>
                                        (args.Sender.GetNativeImpl() as System.Windows.DependencyObject);
                    if (wspImpl != null)
                    {
                        focusToMain = !wspImpl.IsKeyboardFocusWithin;
                    }
                }

                if(args.Sender is Talretec.Controls.Widgets.Check)
                {
                    Talretec.Controls.ContainerType type = (args.Sender as Talretec.Controls.Widgets.Check).ContainerType;
                    if(type == Talretec.Controls.ContainerType.ToolBox || type == Talretec.Controls.ContainerType.ToolBar
                        || type == Talretec.Controls.ContainerType.MenuBar || type == Talretec.Controls.ContainerType.Submenu)
                    {
                        focusToMain = true;
                    }
                }

                if (focusToMain)
                {
                    HslApp.Instance.Current.SetFocusActiveView();
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Init, GetDefault, Modify and Execute each check a null command or IsInit first, then
        /// delegate to the virtual On method that subclasses override.
        /// </summary>
        public bool Init(HslCommand command)
        {
            if (command == null)
            {
                return false;
            }

            return this.OnInit(command);
        }

        /// <summary>
        /// Before initialization, GetDefault and Execute return false and Modify returns 0, so no
        /// run passes the pipeline without a successful Init.
        /// </summary>
        public bool GetDefault(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (!this.IsInit)
            {
                return false;
            }

            return this.OnGetDefault(ref set);
        }

        public int Modify(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (!this.IsInit)
            {
                return 0;
            }

            return this.OnModify(ref set);
        }

        public bool Execute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (!this.IsInit)
            {
                return false;
            }

            return this.OnExecute(set);
        }

        /// <summary>
        /// Disposes the action without marking the actor disposed. IsInit stays true, so a later
        /// OnInit returns early and Action remains null.
        /// </summary>
        public void ReleaseAction()
        {
            if (this.Action != null)
            {
                this.Action.Dispose();
                this.Action = null;
            }
        }

        protected virtual bool OnPreExecute()
        {
            return false;
        }

        /// <summary>
        /// The body runs once. After IsInit is set it returns true without reading the new command,
        /// so ActionId and SetId keep the values from the first command.
        /// </summary>
        protected virtual bool OnInit(HslCommand command)
        {
            if (command == null)
            {
                return false;
            }

            if (this.IsInit)
            {
                return true;
            }
            
            this.ActionId = command.ActionId;
            this.SetId = command.ParameterSetId;

            // An ActionId of -1 means no engine action, and initialization still succeeds with
            // Action null. A valid id whose CreateAction returns null fails Init and leaves IsInit
            // false, so the next run tries again.
            if (this.ActionId != -1)
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                {
                    return false;
                }

                TalretecParameterSetModule.TalretecAction action = frame.CreateAction(this.ActionId);
                if (action == null)
                {
                    return false;
                }

                this.Action = action;
            }
            
            this.IsInit = true;

            return true;
        }

        /// <summary>
        /// The default steps forward to the engine action: GetDefault fills the set with the
        /// action's defaults, and Execute runs the action with the set.
        /// </summary>
        protected virtual bool OnGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            return this.Action.GetDefault(set);
        }

        protected virtual int OnModify(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            // Without a dialog, the modify step always reports OK, so Run continues to Execute.
            return (int)Talretec.Office.Dlg.ParameterSetDlg.DialogResults.OK;
        }

        protected virtual bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            return this.Action.Execute(set);
        }

        /// <summary>
        /// A null command counts as enabled; otherwise the command's own IsEnabled flag decides.
        /// </summary>
        bool IsEnabled(HslCommand command)
        {
            return command == null || command.IsEnabled == true;
        }
        #region On Called
        protected virtual void OnPreGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set, Talretec.Controls.RunEventArgs args)
        {
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual Talretec.Controls.Views.FrameWindow.UpdatePriority OnGetUpdatePriority()
        {
            return Talretec.Controls.Views.FrameWindow.UpdatePriority.Send;
        }
        #endregion
        protected virtual int GetDRMActionID()
        {
            return -1;
        }
        
        /// <summary>
        /// DRM checking is on by default, and a subclass returns false here to skip
        /// IsDRMCheckExecute.
        /// </summary>
        protected virtual bool IsCheckDRM()
        {
            return true;
        }
    }

    /// <summary>
    /// Puts a parameter-set dialog into the Modify step. OnInit picks the dialog from the command's
    /// DlgName, OnPopup shows it, and the user's OK or cancel becomes Modify's result.
    /// </summary>
    abstract class HslDlgActor : HslActor
    {
        bool isModeless;

        protected Talretec.Office.Dlg.ParameterSetDlg Dlg { get; set; }
        /// <summary>
        /// When set, the converter translates between the engine's set and the dialog's own set in
        /// both directions. Null means the dialog edits the engine set directly.
        /// </summary>
        protected Talretec.Office.Dlg.IParameterSetConverter ParameterSetConverter { get; set; }

        /// <summary>
        /// Setting true registers the current Dlg with the dialog manager as modeless and stores
        /// the returned object as Dlg. The constructor sets false, which only stores the flag.
        /// </summary>
        protected bool IsModeless
        {
            get
            {
                return this.isModeless;
            }
            set
            {
                this.isModeless = value;
                if (value == true)
                {
                    this.Dlg = HslApp.ControlEngine.DlgManager.RegisterModeless(this.Dlg) as Talretec.Office.Dlg.ParameterSetDlg;
                }
            }
        }

        /// <summary>
        /// Holds the engine set last passed to OnPopup, which may be null.
        /// </summary>
        protected TalretecParameterSetModule.TalretecParameterSet EngineSet { get; set; }

        protected HslDlgActor()
            : base()
        {
            this.ActionId = -1;
            this.SetId = -1;
            this.IsModeless = false;
        }

        /// <summary>
        /// When loading defaults fails, a live modal dialog is closed and disposed here, because
        /// Run returns before Modify is reached. A modeless dialog is left open.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            bool result = base.OnGetDefault(ref set);

            if (!result)
            {
                if (this.Dlg != null && !this.Dlg.IsDisposed)
                {
                    if (!this.Dlg.IsModeless)
                    {
                        this.Dlg.Close();
                        this.Dlg.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// After the popup returns, a dialog that is still alive and not modeless is closed and
        /// disposed whatever the result. Modeless dialogs stay open.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            int result = OnPopup(ref set);

            if (this.Dlg != null && !this.Dlg.IsDisposed)
            {
                if (!this.Dlg.IsModeless)
                {
                    this.Dlg.Close();
                    this.Dlg.Dispose();
                }
            }

            return result;
        }

        protected virtual int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            // With no dialog the result is 0, which Run treats as cancel.
            if (this.Dlg == null)
            {
                return 0;
            }

            // A null engine set gives the dialog a fresh empty set with id 0, and no results are
            // copied back afterwards.
            bool isUseParams = true;
            if (engineSet == null)
            {
                isUseParams = false;
            }

            this.EngineSet = engineSet;
            if(isUseParams)
            {
                if(this.ParameterSetConverter == null)
                {
                    this.Dlg.Set = engineSet;
                }
                else
                {
                    this.Dlg.Set = this.ParameterSetConverter.ToDlgSet(engineSet);
                }
            }
            else {
                this.Dlg.Set = new TalretecParameterSetModule.TalretecParameterSet(0);
            }

            // Runs after Dlg.Set is assigned and before the dialog is shown, so subclasses can
            // fill extra fields.
            this.OnUpdateDlgSet(this.Dlg.Set);

            int result = 0;

            // A modeless dialog is shown and result stays 0, so Modify reports 0 and Run stops
            // before Execute.
            if (this.IsModeless)
            {
                this.Dlg.Show();
            }
            else
            {
                // Only a true result counts as OK; false or null leave result at 0.
                bool? nUserCommand = this.Dlg.ShowDialog();
                if (null != nUserCommand && nUserCommand == true)
                {
                    result = (int)Talretec.Office.Dlg.ParameterSetDlg.DialogResults.OK;

                    if (isUseParams)
                    {
                        if(this.ParameterSetConverter == null)
                        {
                            engineSet = this.Dlg.Set;
                            // TalretecOfficeModule.MainCommandSubProxy에서 GetParameterSet()에의해 발생한 메모리해제 에러 대처.
                            this.Dlg.Set = null;
                        }
                        else
                        {
                            // The dialog set is turned back into an engine set. If the set id
                            // differs from the incoming one, it replaces the caller's set; if the
                            // ids match, its values are merged into the existing set and the
                            // temporary one is disposed. For example, incoming id 5 and converted
                            // id 5 merge, while a converted id 7 would replace it.
                            var tempEngineSet = this.ParameterSetConverter.ToEngineSet(this.Dlg.Set);

                            if(engineSet.GetSetID() != tempEngineSet.GetSetID())
                            {
                                engineSet = tempEngineSet;
                            }
                            else
                            {
                                engineSet.Merge(tempEngineSet);
                                tempEngineSet.Dispose();
                            }                   
                        }

                        // OnUpdateEngineSet sees the final engine set, and only after OK on a run
                        // that had parameters.
                        this.OnUpdateEngineSet(engineSet);

                    }
                }

                // A modal dialog is disposed here on both OK and cancel.
                this.Dlg.Dispose();
            }

            return result;
        }

        protected virtual void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
        }

        protected virtual void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
        }

        /// <summary>
        /// Initializes the base first, then chooses the dialog by DlgName. An unknown name, or a
        /// factory that returns null, leaves Dlg null, which makes OnPopup return 0, yet Init still
        /// succeeds.
        /// </summary>
        protected override bool OnInit(HslCommand command)
        {
            if (this.IsInit)
            {
                return true;
            }

            if (!base.OnInit(command))
            {
                return false;
            }

            switch (command.DlgName)
            {
                // Two names reuse the print dialog class; WaterMarkDlg_HShow passes true as an
                // extra constructor argument.
                case "PrintDlg_HShow":
                    this.Dlg = new Talretec.Office.Dlg.PrintDlg_HShow(HslApp.Instance.FrameEngine);
                    break;
                case "WaterMarkDlg_HShow":
                    this.Dlg = new Talretec.Office.Dlg.PrintDlg_HShow(HslApp.Instance.FrameEngine, true);
                    break;
                // The show dialogs and the document-security dialog come from the factory and then
                // have Init called on their concrete type. A null from the factory skips that
                // Init.
                case "ShowPageListDlg":
                case "ShowHelpDlg":
                    Talretec.Office.Dlg.DlgFactory showDlgFactory = new Talretec.Office.Dlg.DlgFactory(HslApp.ControlEngine);
                    if (showDlgFactory == null)
                    {
                        break;
                    }

                    this.Dlg = showDlgFactory.Create(command.DlgName);
                    if (this.Dlg == null)
                    {
                        break;
                    }
                    (this.Dlg as Hsl.Dlg.ShowParameterSetDlg).Init();
                    break;
                case "DocSecurityDlg_HShow":
                    Talretec.Office.Dlg.DlgFactory securityDlgFactory = new Talretec.Office.Dlg.DlgFactory(HslApp.ControlEngine);
                    if(securityDlgFactory == null)
                    {
                        break;
                    }

                    this.Dlg = securityDlgFactory.Create(command.DlgName);
                    if(this.Dlg == null)
                    {
                        break;
                    }
                    (this.Dlg as Hsl.Dlg.DocSecurityDlg_HShow).Init();
                    break;
                default:
                {
                    Talretec.Office.Dlg.DlgFactory factory = new Talretec.Office.Dlg.DlgFactory(HslApp.ControlEngine);
                    if (factory != null)
                    {
                        this.Dlg = factory.Create(command.DlgName);
                    }
                }
                break;
            }

            // The converter is created after the dialog is chosen. The default hook returns null,
            // meaning no conversion.
            this.ParameterSetConverter = this.OnCreateParameterSetConverter();

            return true;
        }

        protected virtual Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return null;
        }

    }

    /// <summary>
    /// Base for commands that act directly on the frame with no parameter set: Run checks the
    /// command and hands the work to OnRun.
    /// </summary>
    class HslFrameActor : Talretec.Controls.IActor
    {
        protected bool IsInit { get; set; }
        protected int ActionId { get; set; }
        protected int SetId { get; set; }

        public HslFrameActor()
        {
            this.IsInit = false;
            this.ActionId = -1;
            this.SetId = -1;
        }

        #region IActor 멤버

        public bool Run(Talretec.Controls.RunEventArgs args)
        {
            if (args.Command == null && !(args.Command is HslCommand))
            {
                return false;
            }

            HslCommand command = args.Command as HslCommand;
            if (!this.Init(command))
            {
                return false;
            }

            // Here the DRM check is always made: GetDRMActionID, -1 by default, goes to
            // IsDRMCheckExecute on every run.
            if (!command.IsDRMCheckExecute(GetDRMActionID()))
            {
                return false;
            }

            if (!this.IsEnabled(command))
            {
                return false;
            }

            // Unless OnIsShowLauncher returns true, an open launcher on the current frame is
            // closed before OnRun runs.
            if (!OnIsShowLauncher())
            {
                if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
                {
                    HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                }
            }

            var result = this.OnRun(args);
            
            if (result)
            {
                this.OnUpdate();

                bool focusToMain = false;

                //launcher나 workspace에서 수행되었을 때, Focus를 Main에 두지 않기 때문에, 어쩔 수 없이 이같은 처리가 필요합니다. 
                if (command.IsFocusToMain && args.Sender != null)
                {
                    Talretec.Controls.Native.WorkspacePanelImpl wspImpl = Talretec.Controls.Util.FindParent<Talretec.Controls.Native.WorkspacePanelImpl>
                                        (args.Sender.GetNativeImpl() as System.Windows.DependencyObject);
                    if (wspImpl != null)
                    {
                        focusToMain = !wspImpl.IsKeyboardFocusWithin;
                    }
                }

                //ribbon, menu에서 수행 될 경우 Main에 Focus가 놓이지 않음.
                if (args.Sender is Talretec.Controls.Widgets.Check)
                {
                    Talretec.Controls.ContainerType type = (args.Sender as Talretec.Controls.Widgets.Check).ContainerType;
                    if (type == Talretec.Controls.ContainerType.ToolBox || type == Talretec.Controls.ContainerType.ToolBar
                        || type == Talretec.Controls.ContainerType.MenuBar || type == Talretec.Controls.ContainerType.Submenu)
                    {
                        focusToMain = true;
                    }
                }
                // ribbon .Ropop Color Picker가 Main에 Focus가 놓이지 않음.
                if (args.Sender is Talretec.Controls.Widgets.ColorPicker)
                {
                    Talretec.Controls.Widgets.ColorPicker colorPicker = args.Sender as Talretec.Controls.Widgets.ColorPicker;
                    if (colorPicker != null && FindColorButton(colorPicker) != null)
                        focusToMain = true;
                }
                
                if (focusToMain)
                {
                    // Focus is moved through the frame's dispatcher at Send priority rather than
                    // set directly.
                    HslApp.ControlEngine.FrameSite.CurrentFrame.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        HslApp.Instance.Current.SetFocusActiveView();
                    }),System.Windows.Threading.DispatcherPriority.Send);
                }
            }

            return result;
        }

        /// <summary>
        /// Does nothing, because the frame actor holds no engine action to release.
        /// </summary>
        public void Dispose()
        {
            
        }

        #endregion

        /// <summary>
        /// Enablement goes through the virtual OnIsEnabled, so subclasses can replace the rule; a
        /// null command still counts as enabled.
        /// </summary>
        bool IsEnabled(HslCommand command)
        {
            return command == null || this.OnIsEnabled(command);
        }

        bool Init(HslCommand command)
        {
            if (command == null)
            {
                return false;
            }

            return this.OnInit(command);
        }

        /// <summary>
        /// Records the command's ids on the first call only and creates no engine action.
        /// </summary>
        protected virtual bool OnInit(HslCommand command)
        {
            if (command == null)
            {
                return false;
            }

            if (this.IsInit)
            {
                return true;
            }

            this.ActionId = command.ActionId;
            this.SetId = command.ParameterSetId;
            this.IsInit = true;

            return true;
        }

        /// <summary>
        /// Returns false, so an actor that does not override it does nothing and skips OnUpdate and
        /// focus handling.
        /// </summary>
        protected virtual bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return false;
        }

        protected virtual bool OnIsShowLauncher()
        {
            return false;
        }

        protected virtual bool OnIsEnabled(HslCommand command)
        {
            return command == null || command.IsEnabled == true;
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual Talretec.Controls.Views.FrameWindow.UpdatePriority OnGetUpdatePriority()
        {
            return Talretec.Controls.Views.FrameWindow.UpdatePriority.Send;
        }

        protected virtual int GetDRMActionID()
        {
            return -1;
        }

        private Talretec.Controls.Widgets.ColorButton FindColorButton(Talretec.Controls.Widgets.ColorPicker picker)
        {
            if (picker == null)
                return null;

            var parent = picker.Parent;
            while (parent != null)
            {
                if (parent is Talretec.Controls.Widgets.ColorButton)
                    return parent as Talretec.Controls.Widgets.ColorButton;
                parent = parent.Parent;
            }
            return null;
        }

    }

    /// <summary>
    /// Shows the launcher body panel chosen by GetBodyType in the current frame; the command fails
    /// when no launcher exists.
    /// </summary>
    abstract class HslLauncherActor : HslFrameActor
    {
        public abstract Talretec.Controls.Native.LauncherBodyType GetBodyType();

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if(HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher == null)
            {
                return false;
            }

            var type = this.GetBodyType();

            // The sender's command name selects the matching launcher category before the body
            // changes.
            if (args.Sender != null)
                HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.CategoryFocus(args.Sender.CommandRef.Name);

            // A panel of this type that already exists is only reselected, so each panel is built
            // the first time only.
            if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.ContainBodyPanel(type)) 
            {
                HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(type);
                return true;
            }
            

            switch (type)
            {
                case Talretec.Controls.Native.LauncherBodyType.NewDocument:
                    // When IsTrialDaysOver or IsNetfficeExpired is true, the launcher shows no
                    // body (None) instead of the new-document panel.
                    if (HslApp.Instance.Current.IsTrialDaysOver()  || HslApp.Instance.Current.IsNetfficeExpired())
                    {
                        HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(Talretec.Controls.Native.LauncherBodyType.None);
                    }
                    else
                    {
                        HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(type, new Hsl.Dlg.LauncherNewDocument(HslApp.ControlEngine));

                    }
                    break;
                case Talretec.Controls.Native.LauncherBodyType.OnlineTemplate:
                    // OnlineTemplate and Font both need the web browser to be usable and return
                    // false otherwise, so no panel is set.
                    if (!Talretec.Util.TalretecWebBrowserUtil.IsUsable("IDS_DownloadOnlineTemplates"))
                    {
                        return false;
                    }
                    HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(type, new Hsl.Dlg.HshowContentsDownloadPanel(HslApp.ControlEngine));
                    
                    break;
                case Talretec.Controls.Native.LauncherBodyType.Font:
                    if (!Talretec.Util.TalretecWebBrowserUtil.IsUsable("IDS_NetfficeDlg"))
                    {
                        return false;
                    }
                    Hsl.Dlg.HshowContentsDownloadPanel hshowContentsPanel = new Hsl.Dlg.HshowContentsDownloadPanel(HslApp.ControlEngine);
                    // Font reuses the download panel but points it at the public font address.
                    hshowContentsPanel.SpecificUrl = Talretec.Office.Util.DramezaAssetWrapper.GetPublicFontUrl(HslApp.ControlEngine);
                    HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(type, hshowContentsPanel);
                    break;
                case Talretec.Controls.Native.LauncherBodyType.ViewAllApps:
                    HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(type, new Talretec.Office.Dlg.ViewAllAppsPanel(HslApp.ControlEngine));
                    break;
                // Other body types set nothing yet still return true.
                default:
                    break;
            }

            return true;
        }
    }

    /// <summary>
    /// Makes the workspace named by WorkspaceId visible and lets a subclass select a tab. It then
    /// queues workspace.Update(-1) at Background priority, so the refresh runs after the current
    /// dispatcher work.
    /// </summary>
    abstract class HslWorkspaceViewActor : HslFrameActor
    {
        /// <summary>
        /// Set by subclasses. Find is called with false for its second argument, and a miss fails
        /// the command.
        /// </summary>
        protected string WorkspaceId { get; set; }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            Talretec.Controls.Views.FrameWindow frameWindow = frame.FrameWindow;
            if (frameWindow == null || frameWindow.WorkspaceManager == null)
            {
                return false;
            }

            Talretec.Controls.Views.WorkspaceItem workspace = frameWindow.WorkspaceManager.Find(this.WorkspaceId, false) as Talretec.Controls.Views.WorkspaceItem;
            if (workspace == null)
            {
                return false;
            }

            this.OnVisibleWorkSpaceItem(workspace);

            this.OnSelectTab(workspace);
            
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                workspace.Update(-1);
            }), System.Windows.Threading.DispatcherPriority.Background);

            return true;
        }

        protected virtual void OnVisibleWorkSpaceItem(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
            {
                return;
            }
            workspaceitem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
        }

        protected virtual void OnSelectTab(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
        }
    }

    abstract class HslWorkspaceToggleActor : HslWorkspaceViewActor
    {
        /// <summary>
        /// Flips visibility: Hidden becomes Visible and any other state becomes Hidden, so a second
        /// run hides what the first showed.
        /// </summary>
        protected override void OnVisibleWorkSpaceItem(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
            if(workspaceitem == null)
            {
                return;
            }

            workspaceitem.VisibilityStatus = (workspaceitem.VisibilityStatus == Talretec.Foundation.Interface.AttrType.Visibility.Hidden) ?
                Talretec.Foundation.Interface.AttrType.Visibility.Visible : Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
        }
    }

}
