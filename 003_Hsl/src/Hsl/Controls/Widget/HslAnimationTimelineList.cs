/*
 * Hosts a lazily created HslAnimationTimelineListImpl list box inside a Talretec widget and
 * manages its LanneliaAnimationTimelineListItem rows. Adding rows, removing rows and setting the
 * selection all set the impl's IsEventLock around the change, and the selection setters report
 * through the impl's ITimeLineNotify. During an animation preview, OnStartAnimationProgress,
 * OnAnimationProgress and OnEndAnimationProgress are called in that order. They draw a vertical
 * progress line on a "myCanvas" canvas in the parent View's grid, move it in step with the ruler,
 * highlight the row being played, and then reset all of it. Scroll and scale calls go out to every
 * row's HslTimeLineControl.
 */
using Lannelia.Controls.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Widget wrapper around a lazily created HslAnimationTimelineListImpl. Each row is an
    /// LanneliaAnimationTimelineListItem, and its data is always read from TimeLineBarDatas[0].
    /// </summary>
    public class HslAnimationTimelineList : Talretec.Controls.Widgets.Widget
    {
        /// <summary>
        /// The row index that means "no row", as GetLastSelectedIndex returns it.
        /// </summary>
        public const int NONE = -1;
        /// <summary>
        /// Created on first use by GetImpl and released in Dispose. Every member reaches the list
        /// box through GetImpl, so callers never see it as null.
        /// </summary>
        private HslAnimationTimelineListImpl m_Impl = null;
        /// <summary>
        /// ProgressIndex of the preview step being played. OnStartAnimationProgress sets it,
        /// OnAnimationProgress compares it with GetLastProgressIndex, and OnEndAnimationProgress
        /// resets it to -1.
        /// </summary>
        public int CurrentProcessIndex { get; set; }
        /// <summary>
        /// ProgressIndex that ReDrawChildrensBackground last highlighted, kept so that repeated
        /// calls for the same step do not redraw every row again. It is reset to -1 when the
        /// preview ends.
        /// </summary>
        private int LastProcessIndex = -1;
        public bool IsPlayButtonPressed = false;
        public bool IsItemSelected = false;
        public bool IsChagedTime = false;
        /// <summary>
        /// Played milliseconds at the last progress redraw. OnAnimationProgress compares against it
        /// to throttle redraws, and CreateProgressLine resets it to 0 for each new line.
        /// </summary>
        public int PreviewStartTime = 0;

        private bool _IsShowTimelinebar = true;
        /// <summary>
        /// Read-only from outside; only ToggleTimelineVisible changes the backing field.
        /// </summary>
        public bool IsShowTimelinebar
        {
            get { return _IsShowTimelinebar; }
        }

        /// <summary>
        /// Stored on the impl, so reading or writing it creates the list box if it does not exist
        /// yet.
        /// </summary>
        public bool IsAnimationPreviewRun
        {
            get
            {
                return this.GetImpl().IsAnimationPreviewRun;
            }
            set
            {
                this.GetImpl().IsAnimationPreviewRun = value;
            }
        }
        public List<int> AfterDragIndexs
        {
            get { return afterDragIndexs; }
            set { afterDragIndexs = value; }
        }

        public HslAnimationTimelineList(Talretec.Controls.Engine engine) : base(engine)
        {
            // Field initializers run before the constructor body, so afterDragIndexs already holds
            // an empty list at this point.
            this.AfterDragIndexs.Clear();
        }

        bool disposed = false;
        /// <summary>
        /// The disposed flag turns later calls into no-ops. The impl is disposed and dropped only
        /// when disposing is true, while base.Dispose runs in both cases, before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.m_Impl != null)
                {
                    this.m_Impl.Dispose();
                    this.m_Impl = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private HslAnimationTimelineListImpl GetImpl()
        {
            if (this.m_Impl == null)
            {
                this.m_Impl = new HslAnimationTimelineListImpl();
            }

            return this.m_Impl;
        }

        /// <summary>
        /// Always returns null whatever id is given, so no child view can be found through this
        /// widget.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// Does nothing while the widget is not Visible or has no Updater. Otherwise the flag is
        /// passed to the Updater together with this widget.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
            {
                return;
            }

            if(this.Updater == null)
            {
                return;
            }

            this.Updater.Update(this, flag);
        }

        /// <summary>
        /// Returns the same lazily created list box on every call; this element is the one placed
        /// in the visual tree.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        /// <summary>
        /// Focuses the list and selects every row, then continues with the base mnemonic handling.
        /// </summary>
        public override Talretec.Controls.Manager.IMnemonicContainer DoMnemonic()
        {
            this.GetImpl().Focus();
            this.GetImpl().SelectAll();

            return base.DoMnemonic();
        }

        /// <summary>
        /// The lock is held only around the collection change, and afterwards it is set to false
        /// rather than restored to its earlier value. InsertItem, RemoveAt and Clear follow the
        /// same pattern.
        /// </summary>
        public void AddItem(LanneliaAnimationTimelineListItem item)
        {
            this.GetImpl().IsEventLock = true;
            this.GetImpl().Items.Add(item);
            this.GetImpl().IsEventLock = false;
        }
        public void InsertItem(int index, LanneliaAnimationTimelineListItem item)
        {
            this.GetImpl().IsEventLock = true;
            this.GetImpl().Items.Insert(index, item);
            this.GetImpl().IsEventLock = false;
        }

        /// <summary>
        /// An index outside 0..count-1 leaves the list unchanged and returns false. Otherwise the
        /// row is disposed before it is removed, so the caller must not reuse that row object.
        /// </summary>
        public bool RemoveAt(int index)
        {
            bool bRet = false;
            this.GetImpl().IsEventLock = true;

            int nItemCount = this.GetCount();
            if (index >= 0 && index < nItemCount)
            {
                LanneliaAnimationTimelineListItem item = this.GetImpl().Items[index] as LanneliaAnimationTimelineListItem;
                if (item != null)
                {
                    item.Dispose();
                    item = null;
                }

                this.GetImpl().Items.RemoveAt(index);
                bRet = true;
            }

            this.GetImpl().IsEventLock = false;

            return bRet;
        }

        /// <summary>
        /// Returns null for an out-of-range index and for a row that is not a
        /// LanneliaAnimationTimelineListItem.
        /// </summary>
        public LanneliaAnimationTimelineListItem GetItem(int index)
        {
            if(index < 0 || index >= this.GetImpl().Items.Count)
            {
                return null;
            }

            return this.GetImpl().Items[index] as LanneliaAnimationTimelineListItem;
        }

        /// <summary>
        /// Every row is disposed before the collection is emptied, so cleared rows cannot be added
        /// back.
        /// </summary>
        public void Clear()
        {
            this.GetImpl().IsEventLock = true;

            foreach(LanneliaAnimationTimelineListItem item in this.GetImpl().Items)
            {
                if(item != null)
                {
                    item.Dispose();
                }
            }

            this.GetImpl().Items.Clear();
            this.GetImpl().IsEventLock = false;
        }

        public int GetCount()
        {
            return this.GetImpl().Items.Count;
        }

        public int GetSelectedItemsCount()
        {
            return this.GetImpl().SelectedItems.Count;
        }

        /// <summary>
        /// A row can hold several bar data entries, but only the first one is returned. The result
        /// is null when the index is out of range or the row has the wrong type.
        /// </summary>
        public TimeLineData GetItemData(int index)
        {
            int nItemCount = this.GetCount();
            if (index >= 0 && index < nItemCount)
            {
                object rowItem = this.GetImpl().Items[index];
                if (rowItem is LanneliaAnimationTimelineListItem)
                {
                    return (rowItem as LanneliaAnimationTimelineListItem).TimeLineBarDatas[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the smallest Items index among the selected rows, or -1 when nothing is
        /// selected. The search starts from the last row index. Example: with 6 rows and rows 4 and
        /// 2 selected, the value goes 5 → 4 → 2.
        /// </summary>
        public int GetTopSelectIndex()
        {
            if (GetSelectedItemsCount() == 0)
            {
                return -1;
            }

            int top_index = GetCount() - 1;
            foreach (LanneliaAnimationTimelineListItem item in this.GetImpl().SelectedItems)
            {
                int item_index = this.GetImpl().Items.IndexOf(item);
                if (top_index > item_index) top_index = item_index;
            }

            return top_index;
        }

        /// <summary>
        /// Returns the largest Items index among the selected rows, starting from 0, or -1 when
        /// nothing is selected. Example: with rows 1 and 3 selected, the value goes 0 → 1 → 3.
        /// </summary>
        public int GetBottomSelectIndex()
        {
            if (GetSelectedItemsCount() == 0)
            {
                return -1;
            }

            int bottom_index = 0;                       
            foreach (LanneliaAnimationTimelineListItem item in this.GetImpl().SelectedItems)
            {
                int item_index = this.GetImpl().Items.IndexOf(item);
                if (bottom_index < item_index) bottom_index = item_index;
            }

            return bottom_index;
        }

        /// <summary>
        /// Scans the rows from the top and returns the index of the first row whose timeline
        /// context button exists and is Visible, or -1 if there is none. Each row is cast directly,
        /// so every item must be a LanneliaAnimationTimelineListItem.
        /// </summary>
        public int GetLastSelectedIndex()
        {
            int nIndex = 0;
            foreach (object li in this.GetImpl().Items)
            {               
                HslTimeLineContextButtonImpl button = ((LanneliaAnimationTimelineListItem)li).GetTimelineContextButton();
                if ((button != null) && (button.Visibility == System.Windows.Visibility.Visible))
                {
                    return nIndex;
                }
                nIndex++;
            }

            return -1;
        }

        /// <summary>
        /// SelectedIndex is assigned even when the index is out of range. The row is focused only
        /// when the index is in range and the row is not already focused. No event lock is taken
        /// here, unlike in SetSelectedIndexByEventLock.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            this.GetImpl().SelectedIndex = index;

            int nCount = GetCount();
            if (index >= 0 && index < nCount)
            {
                LanneliaAnimationTimelineListItem item = this.GetImpl().Items[index] as LanneliaAnimationTimelineListItem;
                if (item != null)
                {
                    if(item.IsFocused == false)
                    {
                        item.Focus();
                    }
                }
            }
        }
        public void SetSelectedIndexByEventLock(int index)
        {
            this.GetImpl().IsEventLock = true;
            this.GetImpl().SelectedIndex = index;
            this.GetImpl().IsEventLock = false;
        }
        /// <summary>
        /// Switches the list to Extended selection so that several rows can stay selected. Any
        /// existing selection is cleared and LastSelectedItemIndex is reset to -1 before the new
        /// rows are added.
        /// </summary>
        public void SetSelectedIndex(List<int> curSelects)
        {
            HslAnimationTimelineListImpl timeline_impl = this.GetImpl();
            if (timeline_impl != null)
            {
                timeline_impl.IsEventLock = true;
                timeline_impl.SelectionMode = System.Windows.Controls.SelectionMode.Extended;

                if (timeline_impl.SelectedItems.Count > 0)
                {
                    timeline_impl.SelectedItems.Clear();
                    timeline_impl.LastSelectedItemIndex = -1;
                }

                foreach (int nIndex in curSelects)
                {
                    // Indexes at or past the row count are skipped without error.
                    if (nIndex < timeline_impl.Items.Count)
                    {
                        timeline_impl.SelectedItems.Add(timeline_impl.Items[nIndex]);
                    }
                }

                // The notifier receives the list exactly as it was passed, including any indexes
                // skipped above.
                ITimeLineNotify notify = this.GetImpl().GetNotifier();
                if (notify != null)
                {
                    notify.Notify_SelectItems(curSelects);
                }

                timeline_impl.IsEventLock = false;

            }
        }
        /// <summary>
        /// Selects every row whose first bar's TimenodeID, cast to int, equals the Value of any
        /// pair; the Key is not read. Matched row indexes are collected in Items order for the
        /// notifier. Returns true only when a notifier is set, whether or not any row matched.
        /// </summary>
        public bool SetSelectedIndex(List<KeyValuePair<int, int>> selectItems)
        {
            bool bRet = false;
            HslAnimationTimelineListImpl timelineImpl = this.GetImpl();
            timelineImpl.IsEventLock = true;

            if (timelineImpl.SelectedItems.Count > 0)
            {
                timelineImpl.SelectedItems.Clear();
                timelineImpl.LastSelectedItemIndex = -1;
            }

            List<int> selectInts = new List<int>();
            int nIndex = 0;
            foreach (LanneliaAnimationTimelineListItem listItem in timelineImpl.Items)
            {
                foreach (KeyValuePair<int, int> pair in selectItems)
                {
                    if((int)listItem.TimeLineBarDatas[0].TimenodeID.Value == pair.Value)
                    {
                        this.GetImpl().SelectedItems.Add(listItem);
                        selectInts.Add(nIndex);
                    }
                }
                nIndex++;
            }

            ITimeLineNotify notify = this.GetImpl().GetNotifier();
            if (notify != null)
            {
                notify.Notify_SelectItems(selectInts);
                bRet = true;
            }
            timelineImpl.IsEventLock = false;

            return bRet;
        }

        /// <summary>
        /// This is the width of the whole widget, not the width of any single row.
        /// </summary>
        public double GetItemWidth()
        {
            return this.ActualWidth;
        }

        public void SetRuler(HslAnimationTimelineRuler ruler)
        {
            this.GetImpl().SetRuler(ruler);
        }

        public HslAnimationTimelineRuler GetRuler()
        {
            return this.GetImpl().GetRuler();
        }

        /// <summary>
        /// Uses the first row's timeline control as the scroll offset for the whole list, and
        /// returns 0.0 when there are no rows.
        /// </summary>
        public double GetMyScrollPos()
        {
            if (this.GetCount() > 0)
            {
                LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)this.GetImpl().Items.GetItemAt(0);
                return item.GetTimelineControl().GetMyScrollOffset();
            }

            return 0.0;
        }

        /// <summary>
        /// Passes the scroll position to the timeline control of each row.
        /// </summary>
        public void SetScrollPosition(double maxWidth, double pos)
        {
            if (this.GetCount() > 0)
            {
                for (int i = 0; i < this.GetCount(); i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)this.GetImpl().Items.GetItemAt(i);
                    if (item != null)
                    {
                        HslTimeLineControl timeline = item.GetTimelineControl();
                        if (timeline != null)
                        {
                            timeline.UpdateScrollPos(maxWidth, pos);

                            HslTimeLineBarControl bar = timeline.GetFirstTimeLineBar();
                            if (bar != null)
                            {
                                // When the first bar has an indefinite duration or repeat count,
                                // its background is redrawn up to the visible right edge: viewport
                                // width plus pos, for example 400 + 120 = 520. The length stays
                                // 0.0 when there is no parent scroll viewer.
                                if (bar.IsIndefiniteTime || bar.IsIndefiniteRepeatCount)
                                {
                                    double visiableLength = 0.0;
                                    if(timeline.GetParentScrollViewer() != null)
                                    {
                                        visiableLength = timeline.GetParentScrollViewer().ViewportWidth + pos;
                                    }
                                    bar.DrawBackground(true, false, visiableLength);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetNotifier(ITimeLineNotify notify)
        {
            this.GetImpl().SetNotifier(notify);
        }

        public ITimeLineNotify GetNotifier()
        {
            return this.GetImpl().GetNotifier();
        }

        public void SetPlayButton(Talretec.Controls.Widgets.Button PlayButton)
        {
            this.GetImpl().SetPlayButton(PlayButton);
        }

        public Talretec.Controls.Widgets.Button GetPlayButton()
        {
            return this.GetImpl().GetPlayButton();
        }

        public void SetUpdateSite(ITimeLineCtrlSite site)
        {
            this.GetImpl().updateSite = site;
        }

        public ITimeLineCtrlSite GetUpdateSite()
        {
            return this.GetImpl().updateSite;
        }

        /// <summary>
        /// Returns the ProgressIndex of the last row's first bar, or -1 when there are no rows or
        /// the last row has another type. The preview methods use it as the upper bound for
        /// progress steps.
        /// </summary>
        public int GetLastProgressIndex()
        {
            int nCount = this.GetImpl().Items.Count;
            if (nCount > 0)
            {
                object rowItem = this.GetImpl().Items.GetItemAt(nCount - 1);
                if (rowItem is LanneliaAnimationTimelineListItem)
                {
                    return (rowItem as LanneliaAnimationTimelineListItem).TimeLineBarDatas[0].ProgressIndex;
                }
            }

            return -1;
        }

        public uint GetCurrentContextMenuItemNodeType()
        {
            return this.GetImpl().GetCurrentContextMenuItemNodeType();
        }

        /// <summary>
        /// Set by a field initializer, so the constructor can call Clear on it safely.
        /// </summary>
        private List<int> afterDragIndexs = new List<int>();      

        /// <summary>
        /// Rows that have no timeline control yet keep their old scale.
        /// </summary>
        public void SetSecondsScale(double size)
        {
            if (this.GetCount() > 0)
            {
                for (int i = 0; i < this.GetCount(); i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)this.GetImpl().Items.GetItemAt(i);
                    if (item != null)
                    {
                        if (item.GetTimelineControl() != null)
                        {
                            item.SetSecondsScale(size);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each row's stored seconds scale into its timeline control's UnitSize and redraws
        /// the backgrounds. Guidelines are drawn only while at least one row is selected.
        /// </summary>
        public void UpdateSecondsScale()
        {
            if (this.GetCount() > 0)
            {
                for (int i = 0; i < this.GetCount(); i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)this.GetImpl().Items.GetItemAt(i);
                    if (item != null)
                    {
                        if (item.GetTimelineControl() != null)
                        {
                            item.GetTimelineControl().UnitSize = item.GetSecondsScale();
                            item.GetTimelineControl().ReDrawChildrensBackground(true, false);

                            if (GetSelectedItemsCount() > 0)
                            {
                                item.GetTimelineControl().drawGuideline(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first row's scale as the value for the whole list, or 0.0 when there are no
        /// rows.
        /// </summary>
        public double GetSecondsScale()
        {
            if (this.GetCount() > 0)
            {
                LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)this.GetImpl().Items.GetItemAt(0);
                if (item != null)
                {
                    return item.GetSecondsScale();
                }
            }

            return 0.0;
        }

        /// <summary>
        /// Searches the direct visual children of the parent View's Grid for an element named
        /// "myCanvas". If none is found and isCreate is true, a new canvas is created, named and
        /// appended to the grid; otherwise null is returned. Parent must be a View whose native
        /// element is a Grid.
        /// </summary>
        private System.Windows.Controls.Canvas GetCanvas(bool isCreate = false)
        {
            // View Class
            Grid baseGrid = (this.Parent as Talretec.Controls.Views.View).GetNativeImpl() as Grid;

            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(baseGrid);
            for (int i = 0; i < count; ++i)
            {
                System.Windows.DependencyObject dp = System.Windows.Media.VisualTreeHelper.GetChild(baseGrid, i);

                if (dp is FrameworkElement && (dp as FrameworkElement).Name == "myCanvas")
                {
                    return dp as System.Windows.Controls.Canvas;

                }
            }

            if (isCreate == true)
            {

                System.Windows.Controls.Canvas newCanvas = new System.Windows.Controls.Canvas();
                newCanvas.Name = "myCanvas";
                baseGrid.Children.Add(newCanvas);

                return newCanvas;

            }

            return null;
        }

        /// <summary>
        /// Clears the progress line first, then removes the first "myCanvas" child from the grid.
        /// Does nothing if there is no such child.
        /// </summary>
        private void RemoveCanvas()
        {
            RemoveProgressLIne();

            Grid baseGrid = (this.Parent as Talretec.Controls.Views.View).GetNativeImpl() as Grid;

            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(baseGrid);
            for (int i = 0; i < count; ++i)
            {
                System.Windows.DependencyObject dp = System.Windows.Media.VisualTreeHelper.GetChild(baseGrid, i);

                if (dp is FrameworkElement && (dp as FrameworkElement).Name == "myCanvas")
                {
                    baseGrid.Children.RemoveAt(i);
                    return;

                }
            }
        }

        /// <summary>
        /// Creates the canvas if needed and removes any old line. It then draws one grey, 1-pixel,
        /// aliased vertical line at the ruler's left edge in View coordinates, as tall as the
        /// list's ActualHeight. Resetting PreviewStartTime to 0 means the line first moves on a
        /// tick played more than 200 ms in.
        /// </summary>
        private void CreateProgressLine()
        {
            System.Windows.Controls.Canvas canvas = GetCanvas(true);
            if (canvas != null)
            {
                // ProgressLin Clear
                canvas.Children.Clear();

                System.Windows.Point pt = new System.Windows.Point();
                pt.X = 0;
                pt.Y = 0;
                System.Windows.Point result = this.GetRuler().GetNativeImpl().TranslatePoint(pt, (this.Parent as Talretec.Controls.Views.View).GetNativeImpl());
                double pos = result.X;

                System.Windows.Shapes.Line aLine = new System.Windows.Shapes.Line();
                System.Windows.Media.Brush aBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 127, 127));
                aLine.Stroke = aBrush;
                aLine.X1 = pos;
                aLine.Y1 = 0;
                aLine.X2 = pos;
                aLine.Y2 = this.ActualHeight;
                aLine.HorizontalAlignment = HorizontalAlignment.Left;
                aLine.VerticalAlignment = VerticalAlignment.Center;
                aLine.StrokeThickness = 1;
                System.Windows.Media.RenderOptions.SetEdgeMode(aLine, System.Windows.Media.EdgeMode.Aliased);

                canvas.Children.Add(aLine);

                PreviewStartTime = 0;
            }
        }

        /// <summary>
        /// Moves only the first child of the canvas, and only when that child is a Line. Does
        /// nothing when there is no canvas or it is empty.
        /// </summary>
        private void MoveProgressLine()
        {
            System.Windows.Controls.Canvas canvas = GetCanvas();

            if (canvas != null && canvas.Children.Count > 0)
            {
                if (canvas.Children[0] is System.Windows.Shapes.Line)
                {
                    System.Windows.Shapes.Line aLine = canvas.Children[0] as System.Windows.Shapes.Line;

                    System.Windows.Point pt = new System.Windows.Point();
                    pt.X = 0;
                    pt.Y = 0;
                    System.Windows.Point result = this.GetRuler().GetNativeImpl().TranslatePoint(pt, (this.Parent as Talretec.Controls.Views.View).GetNativeImpl());
                    double offset = this.GetRuler().GetAnimScrollPosition();
                    // The new X is the ruler's left edge in View coordinates plus the ruler's
                    // thumb centre, truncated to int. Example: 40.0 + 75.6 gives 115.
                    int pos = (int)(result.X + offset);
                    aLine.X1 = pos;
                    aLine.X2 = pos;
                }

                canvas.UpdateLayout();
            }
        }

        private void RemoveProgressLIne()
        {
            System.Windows.Controls.Canvas canvas = GetCanvas(false);
            if (canvas != null)
            {
                // ProgressLin Clear
                canvas.Children.Clear();
            }
        }

        /// <summary>
        /// Ignored once CurrentProcessIndex is greater than the last row's ProgressIndex.
        /// </summary>
        public void OnAnimationProgress(int nPlayedMsec)
        {
            // ProgressLine 그리기
            if (CurrentProcessIndex <= GetLastProgressIndex())
            {
                bool bMove = true;
                // Throttle: redraws happen only when more than 200 ms of played time have passed
                // since PreviewStartTime. Example starting from 0: a tick at 150 is skipped, 250
                // redraws and stores 250, 400 is skipped, and 451 redraws.
                if(nPlayedMsec - PreviewStartTime > 200)
                {
                    bMove = true;
                    this.PreviewStartTime = nPlayedMsec;
                }
                else
                {
                    bMove = false;
                }

                // The ruler is moved before the line because MoveProgressLine reads the ruler's
                // new thumb position through GetAnimScrollPosition.
                if(bMove == true)
                {
                    // Ruler 이동
                    this.GetRuler().UpdateAnimScrollPos(nPlayedMsec);

                    // 3. Border 바탕 그리기
                    ReDrawChildrensBackground(CurrentProcessIndex);
                    // 2. Line 그리기
                    MoveProgressLine();
                }

            }
        }

        /// <summary>
        /// Records the step index and shows the progress line for indexes from 0 to the last
        /// progress index; any other index removes the line. Index 0 marks the start of a preview,
        /// so the run flag is set and the play button caption is refreshed.
        /// </summary>
        public void OnStartAnimationProgress(int index)
        {
            CurrentProcessIndex = index;

            if (index >= 0 && index <= GetLastProgressIndex())
            {
                CreateProgressLine();
            }
            else
            {
                RemoveProgressLIne();
            }

            if (index == 0)
            {
                if (!IsAnimationPreviewRun)
                {
                    IsAnimationPreviewRun = true;
                }
                GetImpl().ChangePlayButtonCaption();

            }
        }

        public bool OnEndAnimationProgress()
        {
            // -2 turns off the early stop inside ReDrawChildrensBackground, so every row is
            // redrawn, and a row is highlighted only if its ProgressIndex equals -2.
            ReDrawChildrensBackground(-2);

            if (GetRuler() != null && GetRuler().GetRulerScroll() != null)
            {
                GetRuler().GetRulerScroll().ScrollToHorizontalOffset(0);
                GetRuler().GetRulerScroll().UpdateLayout();
                GetRuler().UpdateAnimScrollPos(0);
            }

            // Removing the canvas also clears the progress line drawn on it.
            RemoveCanvas();

            // The notifier hears about the end of the preview only if a preview was running, so
            // repeated calls notify at most once.
            if (IsAnimationPreviewRun)
            {
                IsAnimationPreviewRun = false;

                ITimeLineNotify notify = GetImpl().GetNotifier();
                if (notify != null)
                {
                    notify.Notify_EndPreview();
                }
            }
            CurrentProcessIndex = -1;
            // Resetting LastProcessIndex here lets the next preview's first step pass the repeat
            // check in ReDrawChildrensBackground.
            LastProcessIndex = -1;
            GetImpl().ChangePlayButtonCaption();


            return true;
        }

        /// <summary>
        /// Flips the flag and applies the new state to every row.
        /// </summary>
        public void ToggleTimelineVisible()
        {
            _IsShowTimelinebar = !_IsShowTimelinebar;
            this.ChangeTimelineVisible(_IsShowTimelinebar);
        }

        /// <summary>
        /// Rows without a scroll viewer are skipped. Showing gives column 3 of the row grid a fixed
        /// 105 px and column 4 the remaining space. Hiding collapses the scroll viewer, gives
        /// column 3 the remaining space and sets column 4 to zero. Each row grid needs at least
        /// five columns.
        /// </summary>
        public void ChangeTimelineVisible(bool bShow)
        {
            foreach (LanneliaAnimationTimelineListItem item in this.GetImpl().Items)
            {
                if (item.GetScroll() != null)
                {
                    System.Windows.Controls.ScrollViewer scroll = item.GetScroll();
                    System.Windows.Controls.Grid Outlinergrid = item.GetListItemGrid();

                    if (scroll != null)
                    {
                        if (bShow)
                        {
                            scroll.Visibility = System.Windows.Visibility.Visible;

                            Outlinergrid.ColumnDefinitions[3].Width = new GridLength(105);
                            Outlinergrid.ColumnDefinitions[4].Width = new GridLength(1, GridUnitType.Star);
                        }
                        else
                        {
                            scroll.Visibility = System.Windows.Visibility.Collapsed;

                            Outlinergrid.ColumnDefinitions[3].Width = new GridLength(1, GridUnitType.Star);
                            Outlinergrid.ColumnDefinitions[4].Width = new GridLength(0);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The parameter shadows the property of the same name. Rows are visited from top to
        /// bottom: the row whose ProgressIndex matches is highlighted, gets a guideline and is
        /// recorded in LastProcessIndex, and the other rows are redrawn plain. If no row matches,
        /// LastProcessIndex stays as it was, so the next call with the same index redraws again.
        /// </summary>
        public void ReDrawChildrensBackground(int CurrentProcessIndex)
        {
            if (CurrentProcessIndex == -1) // PreviewRun을 실행시키지 않았으면 return
            {
                return;
            }
            
            // Skips the call when this step's row was already highlighted by the previous call.
            if (LastProcessIndex == CurrentProcessIndex)
                return;

            int nCount = GetCount();
            if (nCount > 0)
            {
                for (int i = 0; i < nCount; i++)
                {                    
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)this.GetImpl().Items.GetItemAt(i);
                    if (item != null)
                    {
                        if(item.GetTimelineControl()!=null)
                        {
                            HslTimeLineControl timelinecontrol = item.GetTimelineControl();
                            bool bDrawGuideLine = false;

                            // Animation Preview가 실행되는 Event의 Control에만 background를 그려준다.
                            if (item.TimeLineBarDatas[0].ProgressIndex == CurrentProcessIndex)
                            {                                
                                item.GetTimelineControl().ReDrawChildrensBackground(false, true);
                                bDrawGuideLine = true;
                                LastProcessIndex = CurrentProcessIndex;
                            }
                            else
                            {
                                item.GetTimelineControl().ReDrawChildrensBackground(false, false);
                            }
                            timelinecontrol.DrawBackGround(false);
                            timelinecontrol.drawGuideline(bDrawGuideLine);


                            // prepare데이터 영역에 표시
                            if (CurrentProcessIndex != -2)
                            {
                                // Stops after the first row whose ProgressIndex is above the
                                // current one, so rows below it keep their old backgrounds.
                                // Example: with ProgressIndex values 0, 1, 2, 3 and current index
                                // 1, rows 0 to 2 are redrawn and row 1 is highlighted.
                                if (item.TimeLineBarDatas[0].ProgressIndex > CurrentProcessIndex)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the position and direction to the timeline control of each row that has one.
        /// </summary>
        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            if (this.GetCount() > 0)
            {
                for (int i = 0; i < this.GetCount(); i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)this.GetImpl().Items.GetItemAt(i);
                    if (item != null)
                    {
                        if (item.GetTimelineControl() != null)
                        {
                            item.GetTimelineControl().UpdateAbstractScrollPos(pos, positive);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each row's own scroll offset directly. Rows whose first bar has an indefinite
        /// duration or repeat count are left as they are. UpdateLayout runs before the background
        /// is drawn, so the drawing uses the new offset.
        /// </summary>
        public void UpdateScrollPosByOffset(double offset)
        {
            for (int i = 0; i < this.GetCount(); i++)
            {
                HslTimeLineControl item = this.GetItem(i).GetTimelineControl();
                HslTimeLineBarControl bar = item.GetFirstTimeLineBar();
                if (bar.IsIndefiniteTime || bar.IsIndefiniteRepeatCount)
                {
                    continue;
                }
                item.SetMyScrollOffset(offset);
                item.UpdateLayout();
                item.DrawBackGround(true);
            }
        }
    }
}
