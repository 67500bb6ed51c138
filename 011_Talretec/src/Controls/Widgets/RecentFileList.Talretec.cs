/*
 * Shows the recent-document list as a widget in a launcher or a menu, backed by a
 * RecentFileListImpl that GetImpl creates on first use. Load is the main path. It updates the
 * visibility of the list and of a preceding menu separator, clears the impl, and fetches entries
 * from the engine's RecentManager. It then trims them to a count limit, preferring to drop unfixed
 * entries, skips temp-folder files when configured, and adds the rest. Commands from the impl run
 * the engine's actor for this widget. Loads and pin changes flag an ancestor Button to re-measure.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Linq;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Widgets
{
	/// <summary>
	/// 최근 문서 목록 위젯
	/// </summary>
	public sealed class RecentFileList : Widget
	{
		#region Properties
		public ContainerType ContainerType
		{
			get { return GetImpl().ContainerType; }
			set { GetImpl().ContainerType = value; }
		}
		public string Caption
		{
			get { return GetImpl().Caption; }
			set { GetImpl().Caption = value; }
		}
		public System.IO.FileInfo CurrentFileInfo
		{
			get { return GetImpl().CurrentFileInfo; }
		}
		public string CurrentWebFilePath
		{
			get { return GetImpl().CurrentWebFilePath; }
		}
		public bool IsCurrentFileInWebServer
		{
			get { return GetImpl().IsCurrentFileInWebServer; }
		}
		public string NetfficeServerUrl
		{
			get { return GetImpl().NetfficeServerUrl; }
			set { GetImpl().NetfficeServerUrl = value; }
		}
        public RecentFileData SelectedData
        {
            get { return GetImpl().SelectedData; }
        }
        public bool IsEmpty
        {
            get { return GetImpl().IsEmpty; }
        }
        #endregion

        #region Members
        /// <summary>
        /// Created by the first GetImpl call and released in Dispose. Other members reach it only
        /// through GetImpl.
        /// </summary>
        private RecentFileListImpl impl;

        /// <summary>
        /// The separator widget found just before this list by SetSeparator. Its visibility follows
        /// the list's visibility in VisibleSeparator. It is null when none was found.
        /// </summary>
        private Widget separator
        {
            get;
            set;
        }
		#endregion

		#region Constructors

		/// <summary>
		/// constructor
		/// </summary>
		private RecentFileList(Engine engine, ContainerType type)
			: base(engine)
		{
            // This setter goes through GetImpl, so the impl and its event handlers already exist
            // before Init runs.
            ContainerType = type;			
		}

		/// <summary>
		/// 최근 문서 목록 위젯 생성.
		/// </summary>
		/// <returns>최근 문서목록 위젯</returns>
		public static RecentFileList Create(Engine engine, ContainerType type)
		{
			RecentFileList widget = new RecentFileList(engine, type);
			widget.Init();
			return widget;
		}

		/// <summary>
		/// Initializes the current instance
		/// </summary>
		protected override void Init()
		{
			base.Init();
			Width = -2;
            // Cleared so that the next submenu Load searches for the separator again.
            searchedForSeparator = false;
		}

		#endregion

		#region Dispose pattern
		private bool disposed = false;

		/// <summary>
		/// Only one call to base.Dispose(bool) at the end of each overiding.
		/// It means that you don't write like this: {{ base.Dispose(disposing); return;}}
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Repeated Dispose calls return here without touching impl again.
			if (disposed) return;

			if (disposing)
			{
				// Runs before impl is cleared, because UnregisterEvent reads impl to detach the
				// Commanding handler.
				UnregisterEvent();

                if (impl != null)
                {                    
                    impl.Dispose();
                    impl = null;
                }
                if (separator != null)
                {
                    // Only the reference is dropped. The separator came from a sibling menu item
                    // and is not disposed here.
                    separator = null;
                }
			}

			base.Dispose(disposing);
			disposed = true;
		}
		/// <summary>
		/// 등록했던 이벤트들의 등록을 해제한다.
		/// </summary>
		private void UnregisterEvent()
		{
			if (impl != null)
			{
				impl.Commanding -= new EventHandler(impl_Commanding);
			}
		}
		#endregion

		#region Public Implement - ITalretecView
		public override ITalretecView  Find(string id, bool descendant)
		{
			return null;
		}
		#endregion
		
		#region Main impl
		/// <summary>
		/// 실제 System.Window.xxx 위젯 얻기
		/// </summary>
		/// <returns></returns>
        public override System.Windows.FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}
		/// <summary>
		/// 위젯이 포커스를 가질 수 있는 상태로 만듦
		/// </summary>
		public override void Focus()
		{
			// Focus goes to the first list entry through the impl rather than to the widget
			// itself.
			GetImpl().FocusFirstItem();
		}

        /// <summary>
        /// MenuItem의 단축키 처리 여부
        /// </summary>
        public override bool IsSupportMnemonic
        {
            get
            {
                return false; // WidgetMenuItem에서 단축키 처리
            }
            set
            {
                base.IsSupportMnemonic = value;
            }
        }
        #endregion

        #region Implement
        /// <summary>
        /// Set after the first search so SetSeparator runs at most once between Init calls.
        /// </summary>
        bool searchedForSeparator;
        /// <summary>
        /// Walks up Parent to the nearest MainMenuItem, then scans that menu's items backwards from
        /// the one just before this widget. A WidgetMenuItem wrapping a Separator is stored and
        /// ends the scan. Other WidgetMenuItems are passed over. The first visible item of any
        /// other kind ends the scan with no separator. Example: [A, Sep, collapsed item, this]
        /// finds Sep, while [A, Sep, visible item, this] finds none.
        /// </summary>
        private void SetSeparator()
        {
            ITalretecView parent = Parent;
            MainMenuItem mainItem = null;
            MenuItemBase itemBase = null;
            while (parent != null)
            {
                mainItem = parent as MainMenuItem;
                if (mainItem != null)
                {
                    // If FindIndex returns 0 or -1, the start index is below zero and the loop
                    // body never runs.
                    for (int index = mainItem.FindIndex(this) - 1; 0 <= index; index--)
                    {
                        itemBase = mainItem.GetAt(index);
                        if (itemBase is WidgetMenuItem)
                        {
                            var widgetMenuItem = itemBase as WidgetMenuItem;
                            if (widgetMenuItem == null)
                                break;
                            if (widgetMenuItem.Widget != null)
                            {
                                if (widgetMenuItem.Widget is Separator)
                                {
                                    separator = widgetMenuItem.Widget;
                                    break;
                                }
                            }
                        }
                        else if (itemBase != null && itemBase.Visibility  == AttrType.Visibility.Visible)
                        {
                            break;
                        }
                    }

                    // Only the nearest MainMenuItem ancestor is searched, whether or not a
                    // separator was found.
                    break;
                }
                else
                {
                    parent = parent.Parent;
                }
            }
            parent = null;
            mainItem = null;
            itemBase = null;
        }

        public void Load()
        {
			// Only submenu containers update the separator and their own visibility before the
			// list is rebuilt.
			if (ContainerType == ContainerType.Submenu)
                VisibleSeparator();
            GetImpl().Clear();
			
			// When UseOtherAppRecentFileList is set, null is passed instead of this application's
			// AppName.
			string appName = Engine.FrameSite.UseOtherAppRecentFileList ? null :
            Engine.PathManager.AppName;
			var list = Engine.RecentManager.GetRecentFileListInfos(appName, null);

            // On a null or empty result the impl stays cleared and IsEmpty is true.
            if (list == null || list.Count <= 0)
            {
                GetImpl().IsEmpty = true;
                return;
            }

            GetImpl().IsEmpty = false;

            // Launchers hold up to 50 entries. Other containers use the frame site's
            // MaxRecentFileCount.
            int maxCount = ContainerType == ContainerType.Launcher ? /*설정*/50 : Engine.FrameSite.MaxRecentFileCount/*설정*/;
			// Removes unfixed entries from the end while the list is over the limit. Example:
			// maxCount 3 and [F, u1, u2, F, u3] drops u3, then u2, leaving [F, u1, F]. If fixed
			// entries alone exceed the limit, the RemoveRange below cuts the tail regardless of
			// IsFixed.
			for (int i = list.Count; i > 0 && list.Count > maxCount; i--)
			{
				if (list[i - 1].IsFixed == false)
                    list.RemoveAt(i - 1);
			}
			if (maxCount < list.Count)
                list.RemoveRange(maxCount, list.Count - maxCount);

			// The temp-path filter runs after trimming, so fewer than maxCount entries can end up
			// in the impl.
			bool isUseTempFileRecentFileList = Engine.FrameSite.UseTempFileRecentFileList;
			for (int i = 0; i < list.Count; i++)
			{
				if (isUseTempFileRecentFileList == true || list[i].PathName.Contains(System.IO.Path.GetTempPath().ToString()) == false)//설정
                    GetImpl().Add(list[i]);
			}

            // Runs after every entry is added, so mnemonics are assigned over the final list.
            GetImpl().ResetMnemonic();
        }

        /// <summary>
        /// Under a WidgetMenuItem directly inside a MainMenuItem, this finds the separator once. It
        /// then applies IsShowRecentFileList to the separator and to this widget. A collapsed
        /// result returns without resetting the parent measure. Every other case ends in
        /// ResetParentMeasure.
        /// </summary>
        private void VisibleSeparator()
        {
            if (Parent is WidgetMenuItem && ((WidgetMenuItem)Parent).Parent is MainMenuItem)
            {
                if (this.searchedForSeparator == false)
                {
                    SetSeparator();
                    this.searchedForSeparator = true;
                }

                AttrType.Visibility vState = Engine.FrameSite.IsShowRecentFileList ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
                if (separator != null)
                {
                    separator.Visibility = vState;
                }
                if (this.Visibility != vState)
                {
                    this.Visibility = vState;
                }
                if (vState == AttrType.Visibility.Collapsed)
                {
                    return;
                }
            }
            ResetParentMeasure();
        }
		/// <summary>
		/// Creates the impl on first access and attaches the Commanding, PinOnEvent and PinOffEvent
		/// handlers. Later calls return the same instance.
		/// </summary>
		public RecentFileListImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new RecentFileListImpl(Engine);

				impl.Commanding += new EventHandler(impl_Commanding);
                impl.PinOnEvent += new EventHandler(impl_PinOnEvent);
                impl.PinOffEvent += new EventHandler(impl_PinOffEvent);
			}

			return impl;
		}

		/// <summary>
		/// 고정API 추가
		/// </summary>
		void impl_PinOnEvent(object sender, System.EventArgs e)
		{
            ResetParentMeasure();
		}

        /// <summary>
        /// 고정API 삭제
        /// </summary>
        void impl_PinOffEvent(object sender, System.EventArgs e)
        {
            ResetParentMeasure();
        }
		/// <summary>
		/// 위젯에 핸들러(사용자가 등록한 핸들러)가 등록되어 있다면, 이벤트를 보낸다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void impl_Commanding(object sender, EventArgs e)
		{
			// The actor runs only when events are not locked and a command reference is set. The
			// source type is set first, so it is in place when Run executes.
			if (IsEventLock == false && CommandRef != null)
			{
				Engine.ActorManager.SetRunningSourceType(ContainerType);
                Engine.ActorManager.Run(this, null);
			}
		}

        /// <summary>
        /// 파일 리스트가 로드되면 부모(MenuItem)의 hide 처리되지 않은 MeasureArrange 된 width를 리셋한다. (파일 리스트 사이즈가 변하는 경우 적용)
        /// </summary>
        private void ResetParentMeasure()
        {
            // Only a Button that is the grandparent through a WidgetMenuItem is flagged. Any other
            // layout is left unchanged.
            if (this.Parent != null && this.Parent is WidgetMenuItem && this.Parent.Parent != null && this.Parent.Parent is Button)
            {
                ((Button)this.Parent.Parent).IsClearedForMeasure = true;
            }
        }
        #endregion

	}
}
