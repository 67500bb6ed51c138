/*
 * Keeps track of an Engine's dialogs in two collections: modeless dialogs in a list ordered from
 * least to most recently used, and cacheable dialogs in a dictionary keyed by GetDlgKeyName.
 * LoadDialog hands a dialog to Engine.FrameSite, then applies the frame site's font and flow
 * direction and caches the dialog if it is cacheable. RegisterModeless treats dialogs with the
 * same key name as one entry and subscribes to Closed, so a closing dialog comes back through
 * CloseModeless and leaves the list. A stack of flags supports nested sub-dialog monitoring, and
 * Dispose detaches handlers before disposing every tracked dialog.
 */
namespace Talretec.Controls.Manager
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using Talretec.Controls.Views;
    using Talretec.Controls.Native;
    using System.Windows.Controls;
    #endregion

    /// <summary>
    /// DlgManager
    /// </summary>
    public class DlgManager : IDisposable
    {
        #region const
        /// <summary>
        /// A class rather than a struct, so the IsUsedSubDlg setter can change the entry returned
        /// by Peek in place.
        /// </summary>
        private class UsedSubDlgData
        {
            public bool Value;

            public UsedSubDlgData(bool value)
            {
                this.Value = value;
            }
        }
        #endregion

        //Data Member
        #region Private Data Member
        private List<Dialog> modelessDlgs;
        /// <summary>
        /// Keys come from GetDlgKeyName, so two cacheable dialogs with the same key name cannot
        /// both be cached.
        /// </summary>
        private Dictionary<string, Dialog> cachedDlgs;
        private bool disposed = false;
        #endregion

        #region Public Data Member
        public Engine Engine { get; private set; }
        
        /// <summary>
        /// Each nested monitoring level owns one entry, and IsUsedSubDlg reads and writes only the
        /// innermost one.
        /// </summary>
        private Stack<UsedSubDlgData> isUsedSubDlgs = new Stack<UsedSubDlgData>();
        public bool IsSubDlgMonitoring
        {
            get
            {
                // True while at least one level opened by setting IsSubDlgMonitoring to true has
                // not yet been closed by setting it to false.
                if (this.isUsedSubDlgs.Count == 0)
                {
                    return false;
                }

                return true;
            }

            set
            {
                if (value == true)
                {
                    // A new level always starts with IsUsedSubDlg false, whatever the outer level
                    // holds.
                    this.isUsedSubDlgs.Push(new UsedSubDlgData(false));
                }
                else
                {
                    // Sets must be paired: setting false with no open level makes Stack.Pop throw
                    // InvalidOperationException.
                    this.isUsedSubDlgs.Pop();
                }
            }
        }

        public bool IsUsedSubDlg
        {
            get
            {
                // Valid only while monitoring is on; on an empty stack Peek throws. For example,
                // after true, true, IsUsedSubDlg = true and then false, this reads the outer
                // level's false.
                return this.isUsedSubDlgs.Peek().Value;
            }

            set
            {
                this.isUsedSubDlgs.Peek().Value = value;
            }
        }
        #endregion
        
        //constructors
        #region Constructors and Destructor

        public DlgManager(Engine engine)
        {
            this.Engine = engine;
            this.modelessDlgs = new List<Dialog>();
            this.cachedDlgs = new Dictionary<string, Dialog>();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here and does nothing.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are detached first because CloseModeless removes from modelessDlgs, and
                // changing that list during the foreach below would make its enumerator throw.
                this.UnregisterEvent();
                if (this.modelessDlgs != null)
                {
                    foreach (Dialog dlg in this.modelessDlgs)
                    {
                        dlg.IsCacheable = false;
                        dlg.Dispose();
                    }

                    this.modelessDlgs.Clear();
                    this.modelessDlgs = null;
                }

                if (this.cachedDlgs != null)
                {
                    foreach (KeyValuePair<string, Dialog> item in this.cachedDlgs)
                    {
                        item.Value.IsCacheable = false;
                        item.Value.Dispose();
                    }

                    this.cachedDlgs.Clear();
                    this.cachedDlgs = null;
                }

                // After this, Engine and both collections are null, so LoadDialog and the
                // list-based methods throw NullReferenceException.
                this.Engine = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.modelessDlgs != null)
            {
                foreach (Dialog runningDlg in this.modelessDlgs)
                {
                    runningDlg.Closed -= new Dialog.DialogEventHandler(this_ClosedEventHandler);
                }
            }
        }
        #endregion

        //Methods
        #region Private helper Functions
        #endregion

        #region Public methods
        /// <summary>
        /// Initialize function.
        /// </summary>
        public void Init()
        {
            modelessDlgs.Clear();
            cachedDlgs.Clear();
        }

        public void LoadDialog(Dialog dialog)
        {
            // The frame site loads the dialog first, so the font and flow direction set below
            // override whatever loading applied.
            this.Engine.FrameSite.LoadDialog(dialog);

            // Dialog 생성시 폰트 세팅
            if (this.Engine.FrameSite.CurrentFontFamily != null)
            {
                // If the frame site has no current font, the dialog keeps its own font.
                dialog.FontFamily = this.Engine.FrameSite.CurrentFontFamily;
            }

            // Dialog 생성시 RTL 레이아웃 변경
            dialog.FlowDirection = this.Engine.FrameSite.IsRtlLayout ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            // Only cacheable dialogs are cached; loading a second one with an existing key name
            // makes Dictionary.Add throw ArgumentException.
            if (dialog.IsCacheable)
            {
                this.AddCachedDlg(GetDlgKeyName(dialog), dialog);
            }
        }

        /// <summary>
        /// open dialog font change
        /// </summary>
        /// <param name="fontFamily"></param>
        public void SetFontFamily(System.Windows.Media.FontFamily fontFamily)
        {
            // Applies to every open window of the application, not only dialogs; with no WPF
            // Application it does nothing.
            if (System.Windows.Application.Current != null)
            {
                foreach (System.Windows.Window win in System.Windows.Application.Current.Windows)
                {
                    win.FontFamily = fontFamily;
                }
            }
        }

        public void UseRtlLayout(bool useRtl)
        {
            if (System.Windows.Application.Current != null)
            {
                foreach (System.Windows.Window win in System.Windows.Application.Current.Windows)
                {
                    win.FlowDirection = useRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                }
            }
        }

        public static string GetDlgKeyName(Dialog dlg)
        {
            string dlgname = dlg.ToString();
            // Keeps the text after the last '.' of ToString: "A.B.FindDialog" gives "FindDialog".
            // With no '.', LastIndexOf returns -1 and the whole string is kept.
            return dlgname.Substring(dlgname.LastIndexOf(".") + 1);
        }

        /// <summary>
        /// 이미 비모달 리스트에 있는지 확인.
        /// 같은 객체이면[dlg와 List 내 객체가 같은경우] 그대로 return
        /// 같은 이름이면[이찾생] 기존 객체를 return.(이때, 매개변수로 넘어온 객체는 Dispose됨)
        /// 리스트에 없는 객체이면 등록
        /// </summary>
        /// <param name="dlg"></param>
        /// <returns></returns>
        public Dialog RegisterModeless(Dialog dlg)
        {
            string dlgKeyName = GetDlgKeyName(dlg);
            // The lookup is by key name, so a different instance with the same name counts as
            // already registered.
            Dialog foundDlg = GetModeless(dlgKeyName);

            // 리스트에 같은 이름의 모달리스[이찾생]이 있으면,
            if (foundDlg != null)
            {
                // 인자로 넘어온 dlg 파라미터 & foundDlg가 다른 객체인지 비교
                if (foundDlg != dlg)
                {
                    // dlg -> 필요없는 객체이므로 Dispose.
                    dlg.Dispose();
                }

                // MRU를 위해 리스트 내에서 위치변경: [foundDlg를 리스트에서 찾아 뒤로 보내기]
                modelessDlgs.Remove(foundDlg);
                // Removing and re-adding moves the dialog to the end, so the list runs from least
                // to most recently used.
                modelessDlgs.Add(foundDlg);

                return foundDlg;
            }

            // 그저 새로운 다이얼로그라고 간주하고 추가.
            dlg.Closed += new Dialog.DialogEventHandler(this_ClosedEventHandler);
            // Only new entries subscribe, so each listed dialog has the Closed handler attached
            // once.
            modelessDlgs.Add(dlg);
            return dlg;
        }

        public Dialog GetModeless(string key)
        {
            // 인자로 넘어온 key와 이름이 같은 리스트 원소 객체를 찾기
            if (modelessDlgs != null && modelessDlgs.Count != 0)
            {
                foreach (Dialog runningDlg in modelessDlgs)
                {
                    // Linear scan in list order; the first dialog with a matching key name wins.
                    if (GetDlgKeyName(runningDlg) == key)
                    {
                        return runningDlg;
                    }
                }
            }

            return null;
        }

        public Dialog GetModelessFromHwnd(IntPtr hwnd)
        {
            // Hwnd와 같은 리스트원소 찾기
            if (modelessDlgs != null && modelessDlgs.Count != 0)
            {
                foreach (Dialog dlg in modelessDlgs)
                {
                    // Matches on the native window handle reported by the dialog.
                    if (dlg.GetHandle() == hwnd)
                    {
                        return dlg;
                    }
                }
            }

            return null;
        }

        public void CloseModeless(Dialog dlg)
        {
            if (dlg.IsShow)
            {
                dlg.Close();
            }

            // Also reached from the Closed handler; removing a dialog that is not in the list does
            // nothing.
            modelessDlgs.Remove(dlg);
        }

        public void ClearModeless()
        {
            // A copy is iterated because the Closed handler can remove dialogs from modelessDlgs
            // while they close.
            foreach (Dialog dlg in this.modelessDlgs.ToArray())
            {
                if (dlg.IsShow)
                {
                    dlg.Close();
                }
            }

            this.modelessDlgs.Clear();
        }

        public void ClearModal()
        {
            if (System.Windows.Application.Current != null)
            {
                int windowsCount = System.Windows.Application.Current.Windows.Count;
                System.Windows.Window win = null;
                // Iterates backwards by index because WPF removes closed windows from
                // Application.Windows, which shifts later indices. Modal DialogImpl windows and
                // every MessageBoxImpl are closed and disposed; modeless dialogs are left open.
                for (int i = windowsCount - 1; i >= 0; i--)
                {
                    win = System.Windows.Application.Current.Windows[i];

                    if (win is DialogImpl)
                    {
                        DialogImpl dlgWin = win as DialogImpl;
                        if (dlgWin != null && !dlgWin.IsModeless)
                        {
                            dlgWin.Close();
                            dlgWin.Dispose();
                        }
                    }
                    else if (win is MessageBoxImpl)
                    {
                        MessageBoxImpl msgWin = win as MessageBoxImpl;
                        if (msgWin != null)
                        {
                            msgWin.Close();
                            msgWin.Dispose();
                        }
                    }
                }
            }
        }

        public void SaveModaless()
        {
            foreach (Dialog dlg in modelessDlgs)
            {
                // Runs SaveDialog on every registered modeless dialog, in list order.
                dlg.SaveDialog();
            }
        }

        public void UpdateModelessOwner()
        {
            if (System.Windows.Application.Current != null)
            {
                // 모달 창이 활성화 중일 때는 모달 창에 소유권을 할당
                foreach (System.Windows.Window win in System.Windows.Application.Current.Windows)
                {
                    if (win is DialogImpl && !(win as DialogImpl).IsModeless)
                    {
                        // While any modal DialogImpl is open, owners and z-order of modeless
                        // dialogs are left unchanged.
                        return;
                    }
                }
            }

            foreach (Dialog dlg in modelessDlgs)
            {
                dlg.UpdateOwner();
                // Because the list is in MRU order, the most recently used dialog is brought to
                // top last and ends above the others.
                dlg.BringToTop();
            }
        }

        public void BringToTopModeless()
        {
            foreach (Dialog dlg in modelessDlgs)
            {
                dlg.BringToTop();
            }
        }
        #endregion

        //Event Handling
        #region Event Handling

        private void this_ClosedEventHandler(Dialog dlg)
        {
            // Closing a registered dialog removes it from the modeless list through CloseModeless.
            this.CloseModeless(dlg);
        }
        #endregion
        
        //Caching CF
        #region Caching

        public Dialog FindCachedDlg(string dlgName)
        {
            Dialog value;
            // The name must be in GetDlgKeyName form; an unknown name returns null instead of
            // throwing.
            if (this.cachedDlgs.TryGetValue(dlgName, out value))
            {
                return value;
            }

            return null;
        }

        private void AddCachedDlg(string dlgName, Dialog dlg)
        {
            this.cachedDlgs.Add(dlgName, dlg);
        }
        #endregion
    }
}
