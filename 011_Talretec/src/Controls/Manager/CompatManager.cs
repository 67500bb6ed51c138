/*
 * Keeps a list of frame windows that take part in compatibility checking, each with its current
 * option name, and shows or hides CompatErrors adorners, tooltips and dimming on widgets whose
 * CompatItem rules fail for that option. AddFrame registers frames, and AddCompatWidget registers
 * widgets under them. OptionChanged queues work on the UI dispatcher that runs SetCompatibility
 * for adorners and SetDataCompatibility for per-entry flags on item lists. Every widget-level pass
 * keeps only items whose Option equals the result of CurrentOptionName, lets an enclosing Dialog
 * veto through IsProcessCompatChecking, and decides with IsCompatibility. Option changes on any
 * CompatWindow are re-raised through this manager's PropertyChanged.
 */
namespace Talretec.Controls.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.ComponentModel;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Native;
    using Talretec.Foundation.Interface;
    using Button = Talretec.Controls.Widgets.Button;
    using ListView = Talretec.Controls.Widgets.ListView;

    public delegate void OpenToolTipDelegate(Widget widget, CompatItem item);
    public delegate void CloseToolTipDelegate();
    public class CompatManager : ICompatListener, IDisposable, INotifyPropertyChanged
    {
        #region Constructor & Destructor
        public CompatManager()
        {
        }

        /// <summary>
        /// Set once the first Dispose pass finishes, so later calls return at once.
        /// </summary>
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// After disposal compatFrameList is null. AddFrame, GetCompatWindow, IsCompatWindow and
        /// CurrentOptionName iterate it without a null check and would throw, so they must not be
        /// called on a disposed manager. Only RemoveFrame tolerates the null list.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                if (compatFrameList != null)
                {
                    foreach (CompatWindow enumerator in compatFrameList)
                        enumerator.Dispose();
                    compatFrameList.Clear();
                    compatFrameList = null;
                }
            }
            // Set even when disposing is false, so a later Dispose() does no cleanup.
            disposed = true;
        }

        private void UnregisterEvent()
        {
            ExtensionMethods.Dispose(PropertyChanged);
        }
        #endregion

        #region Member Variable
        /// <summary>
        /// Holds one CompatWindow per FrameWindow: AddFrame updates a matching entry instead of
        /// adding a second one.
        /// </summary>
        private List<CompatWindow> compatFrameList = new List<CompatWindow>();
        /// <summary>
        /// Raises PropertyChanged with the given object as sender and the property name fixed to
        /// "OptionName". window_PropertyChanged passes the CompatWindow that changed, so listeners
        /// tell windows apart by sender.
        /// </summary>
        protected void OnNotifyPropertyChanged(object propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(propertyName, new PropertyChangedEventArgs("OptionName"));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        /// <summary>
        /// The default treats every option as compatible. For the MessageResult style,
        /// IsCompatibility calls this on the engine's CompatManager when the widget has no Dialog
        /// ancestor.
        /// </summary>
        public virtual bool IsCompat(string compatOption, Widget widget)
        {
            return true;
        }

        /// <summary>
        /// The default lets every check proceed.
        /// </summary>
        public virtual bool IsProcessCompatChecking(string dlgId, Widget widget)
        {
            return true;
        }

        //다이얼로그 컴패치 큐에 윈도우 추가
        public void AddFrame(FrameWindow frameWindow, string optionName)
        {
            // The loop does not break, so every entry whose Frame equals frameWindow gets the new
            // option name. find only records that at least one matched.
            bool find = false;
            if (frameWindow == null)
                return;
            foreach (var compat in compatFrameList)
            {
                if (compat.Frame.Equals(frameWindow))
                {
                    compat.CurrentOptionName = optionName;
                    find = true;
                }
            }
            if (!find)
            {
                CompatWindow compatWindow = new CompatWindow(frameWindow, optionName);
                // Hooking the window here is what lets its option changes reach listeners of this
                // manager.
                compatWindow.PropertyChanged += new PropertyChangedEventHandler(window_PropertyChanged);
                compatFrameList.Add(compatWindow);
            }
        }

        //다이얼로그 컴패치 큐에 윈도우 삭제
        public void RemoveFrame(FrameWindow frameWindow)
        {
            if (frameWindow == null)
                return;
            // GetCompatWindow returns null for an unregistered frame, and List.Remove(null) then
            // finds nothing and leaves the list unchanged.
            if(compatFrameList != null)
                compatFrameList.Remove(GetCompatWindow(frameWindow));
        }

        //컴패치 윈도우 반환
        public CompatWindow GetCompatWindow(FrameWindow frameWindow)
        {
            // Linear search by Equals. It returns the first match, or null when the frame was
            // never added.
            foreach (var compart in this.compatFrameList)
            {
                if (compart.Frame.Equals(frameWindow))
                {
                    return compart;
                }
            }
            return null;
        }

        //해당 윈도우의 컴패치 위젯 큐에 추가 
        public void AddCompatWidget(FrameWindow frameWindow, Widget widget)
        {
            // Widgets for a frame that was never passed to AddFrame are silently ignored.
            CompatWindow CompationWindow = GetCompatWindow(frameWindow);
            if (CompationWindow != null)
            {
                CompationWindow.AddCompat(widget);
            }
        }

        //해당 윈도우의 컴패치 위젯 큐에서 삭제 
        public void RemoveCompatWidget(FrameWindow frameWindow, Widget widget)
        {            
            CompatWindow CompationWindow = GetCompatWindow(frameWindow);
            if (CompationWindow != null)
            {
                CompationWindow.RemoveCompat(widget);
            }
        }

        public bool IsCompatWindow(FrameWindow frameWindow)
        {
            foreach (var compat in compatFrameList)
            {
                if (compat.Frame.Equals(frameWindow))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passes hideAdorner as false, so only ForceUnvisible and UnsupportedCheck adorners
        /// collapse while tooltips close. CloseToolTip also recomputes each widget's IsCompat and
        /// removes the adorner when no item matches the current option.
        /// </summary>
        public void CloseAllToolTip(FrameWindow frameWindow)
        {
            CompatWindow compatWindow = GetCompatWindow(frameWindow);
            if (compatWindow != null)
            {
                List<Widget> lst = compatWindow.CompatList;
                foreach (Widget w in lst)
                {
                    if (w.CompatItems != null)
                    {
                        CloseToolTip(w, w.CompatItems, false);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the CompatWindow as sender, so the event property name is always "OptionName".
        /// </summary>
        private void window_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnNotifyPropertyChanged(sender);
        }

        public void OptionChanged(Widget widget, List<CompatItem> items)
        {
            // Queued on the application dispatcher at Send priority and returns at once. The work
            // runs on the UI thread, and widgets that are not loaded by then are skipped.
            Application.Current.Dispatcher.BeginInvoke((Action)delegate()
            {
                if (items != null)
                {
                    if (widget.GetNativeImpl().IsLoaded)
                    {
                        // IsCompat is forced true first because AddAdordner returns immediately
                        // when it is false. AddAdordner then recomputes it from the items.
                        widget.IsCompat = true;
                        SetCompatibility(widget, items);
                        // The isInit pass marks every entry compatible before the real pass runs.
                        // Styles that set only some entries, or none, then start from a clean
                        // state instead of flags left by an earlier option.
                        SetDataCompatibility(widget, items, true);
                        SetDataCompatibility(widget, items, false);
                    }
                }
            }, System.Windows.Threading.DispatcherPriority.Send, null);
        }

        /// <summary>
        /// Restores the widget's look and removes its first CompatErrors adorner. A dimmed, enabled
        /// element gets opacity 1 at once. A dimmed, disabled one is restored later by
        /// AdornedElement_IsEnabledChanged when it becomes enabled.
        /// </summary>
        public void RemoveAdorner(Widget widget)
        {
            UIElement uie = widget.GetNativeImpl();
            if (uie.Opacity < 1.0f && uie.IsEnabled == true)
            {
                uie.Opacity = 1.0f;
            }
            else if(uie.Opacity < 1.0f && uie.IsEnabled == false)
            {
                // A handler is attached on each call that finds the element dimmed and disabled.
                // The handler detaches itself once it has restored opacity.
                uie.IsEnabledChanged += new DependencyPropertyChangedEventHandler(AdornedElement_IsEnabledChanged);                
            }
            if (AdornerLayer.GetAdornerLayer(uie) != null)
            {
                Adorner[] adorners = AdornerLayer.GetAdornerLayer(uie).GetAdorners(uie);
                // GetAdorners returns null when the element has no adorners, so both conditions
                // guard the search.
                if (adorners != null && adorners[0] != null)
                {
                    int index = -1;
                    for (int i = 0; i < adorners.Length; i++)
                    {
                        if (adorners[i] is CompatErrors)
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index >= 0)
                    {
                        // The adorner is taken out of the layer before its tooltip is cleared and
                        // it is disposed.
                        AdornerLayer.GetAdornerLayer(uie).Remove(adorners[index]);
                        (adorners[index] as CompatErrors).ToolTip = null;
                        (adorners[index] as CompatErrors).Dispose();
                    }
                }
            }
        }

        private void AdornedElement_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UIElement uie = sender as UIElement;
            if (uie != null)
            {
                // Restores only when the opacity is exactly 0.3, the value set by IsCompatibility
                // and CloseToolTip. Any other dimmed value is left as is, and the handler stays
                // attached.
                if ((bool)e.NewValue == true && uie.Opacity == 0.3)
                {
                    uie.Opacity = 1.0f;
                    uie.IsEnabledChanged -= AdornedElement_IsEnabledChanged;
                }
            }
        }

        /// <summary>
        /// Does nothing for null items or an element that is not yet loaded. This keeps adorner
        /// work away from elements with no visual tree.
        /// </summary>
        public void SetCompatibility(Widget widget, List<CompatItem> items)
        {
            if (items == null)
            {
                return;
            }
            FrameworkElement alementView = widget.GetNativeImpl();
            if (!alementView.IsLoaded)
            {
                return;
            }
            AddAdordner(widget, items, alementView);
        }

        /// <summary>
        /// Finds the option name of the frame that hosts the widget. If the widget has no Window,
        /// or sits in a DialogImpl, the engine's CurrentFrame is matched. Otherwise the frame whose
        /// native impl is that Window is matched. It returns null when no registered frame matches,
        /// so no item's Option equals it and every caller treats the widget as having no matching
        /// item.
        /// </summary>
        private string CurrentOptionName(Widget widget)
        {
            Window window = Window.GetWindow(widget.GetNativeImpl());

            if (window == null || window is DialogImpl)
            {
                foreach (var compat in compatFrameList)
                {
                    if (compat.Frame.Equals(widget.Engine.FrameSite.CurrentFrame))
                    {
                        return compat.CurrentOptionName;
                    }
                }
            }
            else
            {
                foreach (var compat in compatFrameList)
                {
                    if (compat.Frame.GetNativeImpl().Equals(window))
                    {
                        return compat.CurrentOptionName;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// First sets IsCompat to false, then back to true for each item whose Option matches the
        /// current option. With items for options A and B and current option B, only the B item is
        /// processed. With current option C or null, none match and RemoveAdorner clears the
        /// widget. Each processed item hides its adorner and tooltip first. A failing rule makes
        /// the adorner visible again unless the style is ForceUnvisible.
        /// </summary>
        private void AddAdordner(Widget widget, List<CompatItem> items, FrameworkElement adornedElement)
        {
            Dialog dialog = Util.FindAncestor<Dialog>(widget);
            bool isCheckProcess = true;
            if (!widget.IsCompat)
            {
                return;
            }
            widget.IsCompat = false;
            foreach (var item in items)
            {
                if (item.Option.Equals(CurrentOptionName(widget)))
                {
                    isCheckProcess = true;
                    widget.IsCompat = true;
                    if (dialog != null)
                    {
                        // A Dialog ancestor can veto the check per dialog id. Without one, every
                        // matching item is processed.
                        isCheckProcess = dialog.IsProcessCompatChecking(item.DlgId, widget);
                    }
                    if (isCheckProcess)
                    {
                        Adorner adorner = GetCompatAdorner(widget, item, adornedElement);
                        if (adorner != null)
                        {
                            adorner.Visibility = Visibility.Collapsed;
                            if (adorner.ToolTip != null)
                            {
                                (adorner.ToolTip as ToolTip).IsOpen = false;
                            }
                            if (IsCompatibility(dialog, widget, item))
                            {
                                // For a List, the visible state belongs to the enclosing Button.
                                // The button is updated first, and its VisibleCompatToolTip is
                                // copied onto the List.
                                if (widget is Talretec.Controls.Widgets.List)
                                {
                                    Button button = Util.FindAncestor<Button>(widget);
                                    if (button != null)
                                    {
                                        SetCompatibility(button, item, true);
                                        widget.VisibleCompatToolTip = button.VisibleCompatToolTip;
                                    }
                                }
                                else
                                {
                                    // A compatible widget that is not a List just turns its
                                    // tooltip flag off. The adorner stays collapsed from the step
                                    // above.
                                    widget.VisibleCompatToolTip = false;
                                }
                            }
                            else
                            {
                                // The tooltip flag is set before the List branch, which may
                                // replace it with the button's value.
                                widget.VisibleCompatToolTip = true;
                                if (widget is Talretec.Controls.Widgets.List)
                                {
                                    Button button = Util.FindAncestor<Button>(widget);
                                    if (button != null)
                                    {
                                        SetCompatibility(button, item, false);
                                        widget.VisibleCompatToolTip = button.VisibleCompatToolTip;
                                    }
                                }
                                // ForceUnvisible keeps the adorner hidden even when the rule
                                // fails. For enabled widgets, IsCompatibility has already dimmed
                                // the element to opacity 0.3.
                                if (item.Style == CompatStyle.ForceUnvisible)
                                {
                                    adorner.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    adorner.Visibility = Visibility.Visible;
                                }
                            }
                        }
                    }
                }
            }
            if (!widget.IsCompat)
            {
                RemoveAdorner(widget);
            }
        }

        /// <summary>
        /// Applies a known result to one item, and is used for the Button around a List. The
        /// adorner and tooltip are always hidden first. When not compatible, VisibleCompatToolTip
        /// becomes true, and the adorner is shown unless the style is ForceUnvisible or
        /// UnsupportedCheck.
        /// </summary>
        public void SetCompatibility(Widget widget, CompatItem item, bool isCompat)
        {
            if (item == null)
            {
                return;
            }
            FrameworkElement adornedElement = widget.GetNativeImpl();
            if (!adornedElement.IsLoaded)
            {
                return;
            }
            Adorner adorner = GetCompatAdorner(widget, item, adornedElement);
            if (adorner == null)
            {
                return;
            }
            adorner.Visibility = Visibility.Collapsed;
            if (adorner.ToolTip != null)
            {
                (adorner.ToolTip as ToolTip).IsOpen = false;
            }
            if (isCompat)
            {
                widget.VisibleCompatToolTip = false;
            }
            else
            {
                if (item.Style == CompatStyle.ForceUnvisible || item.Style == CompatStyle.UnsupportedCheck)
                {
                    adorner.Visibility = Visibility.Collapsed;
                    widget.VisibleCompatToolTip = true;
                }
                else
                {
                    adorner.Visibility = Visibility.Visible;
                    widget.VisibleCompatToolTip = true;
                }
            }
        }

        /// <summary>
        /// Acts only on ITalretecSelectEditable widgets with an items source, and flags each Data
        /// entry. isInit marks every entry compatible and stops.
        /// </summary>
        public void SetDataCompatibility(Widget widget, List<CompatItem> items, bool isInit)
        {
            if (items == null)
            {
                return;
            }
            if (widget is Talretec.Foundation.Interface.ITalretecSelectEditable)
            {
                if (((ITalretecSelectEditable)widget).GetItemsSource() == null)
                {
                    return;
                }
                if (isInit)
                {
                    // The isInit pass returns before the loaded check and before looking at any
                    // item's option, so it resets flags even on unloaded widgets.
                    foreach(Data data in ((ITalretecSelectEditable)widget).GetItemsSource())
                        data.IsCompatibility = true;
                    return;
                }
                FrameworkElement adornedElement = widget.GetNativeImpl();
                Dialog dialog = Util.FindAncestor<Dialog>(widget);
                if (!adornedElement.IsLoaded)
                {
                    return;
                }
                foreach (var item in items)
                {
                    // Only items for the current option are applied. A later matching item
                    // overwrites the flags set by an earlier one.
                    if (item.Option.Equals(CurrentOptionName(widget)))
                    {
                        if (item == null)
                        {
                            return;
                        }
                        bool isCheckProcess = true;
                        if (dialog != null)
                        {
                            isCheckProcess = dialog.IsProcessCompatChecking(item.DlgId, widget);
                        }
                        if (isCheckProcess)
                        {
                            // UnsupportedChild marks every entry compatible, then marks the listed
                            // indexes incompatible. With 4 entries and Args {1, 3}, entries 0 and
                            // 2 stay true and entries 1 and 3 become false. An index at or beyond
                            // Count ends the whole method, so later indexes and items are not
                            // applied.
                            if(item.Style == CompatStyle.UnsupportedChild)
                            {                                
                                foreach (Data data in ((ITalretecSelectEditable)widget).GetItemsSource())
                                    data.IsCompatibility = true;
                                foreach (int index in item.Args as Int32Collection)
                                {
                                    if (((ITalretecItems)((ITalretecSelectEditable)widget).GetItemsSource()).Count <= index)
                                        return;
                                    (((ITalretecSelectEditable)widget).GetItemAt(index) as Data).IsCompatibility = false;
                                }
                            }
                            else if (item.Style == CompatStyle.SupportedChild)
                            {
                                // SupportedChild is the inverse: every entry is cleared, then only
                                // the listed indexes become compatible. The same out-of-range
                                // index stops the method.
                                foreach (Data data in ((ITalretecSelectEditable)widget).GetItemsSource())
                                    data.IsCompatibility = false;
                                foreach (int index in item.Args as Int32Collection)
                                {
                                    if (((ITalretecItems)((ITalretecSelectEditable)widget).GetItemsSource()).Count <= index)
                                        return;
                                    (((ITalretecSelectEditable)widget).GetItemAt(index) as Data).IsCompatibility = true;
                                }
                            }
                            else if (item.Style == CompatStyle.ForceUnvisible)
                            {            
                                // ForceUnvisible changes data only for a ComboImpl element, where
                                // every entry is made incompatible and tagged CompatStyle.Disable.
                                if (adornedElement is ComboImpl)
                                {
                                    foreach (Data data in ((ITalretecSelectEditable)widget).GetItemsSource())
                                    {
                                        data.IsCompatibility = false;
                                        data.Tag = CompatStyle.Disable;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the widget meets the item's rule, so no marker is needed. Some styles
        /// also set opacity as a side effect, and styles with no branch here fall through to true.
        /// </summary>
        public bool IsCompatibility(Dialog dlg, Widget widget, CompatItem item)
        {
            //처음 불렸을때 전체 컨트롤 enable = true 이나 폼에서는 visible = false이고 폼의 AutoClose Attribute가 false인 경우가 있다.
            //조건 비교가 되고 있기 때문에 Adorner 처리가 계속 되어 성능저하가 발생함으로 이 조건을 걸어 줌
            if (widget.IsEnabled==false)
            {
                return true;
            }

            // Dims the enabled widget to 0.3 even when the result is true. For a Check, unchecked
            // counts as compatible. Everything else under ForceUnvisible fails.
            if (item.Style == CompatStyle.ForceUnvisible && widget.IsEnabled)
            {
                widget.GetNativeImpl().Opacity = 0.3;
                if (widget is Check)
                {
                    Nullable<bool> checkValue = ((ITalretecCheckable)widget).IsChecked;
                    if (checkValue == false)
                    {
                        return true;
                    }
                }
                return false;
            }
            else if (item.Style == CompatStyle.Unsupported )
            {
                return false;
            }
            else if (item.Style == CompatStyle.UnsupportedCheck)
            {
                // The widget must implement ITalretecCheckable, or the cast throws. Only an
                // unchecked state passes: Nullable comparison with false is false for null, so
                // checked and indeterminate both fail.
                widget.GetNativeImpl().Opacity = 0.3;
                Nullable<bool> checkValue = ((ITalretecCheckable)widget).IsChecked;
                if (checkValue == false)
                {
                    return true;
                }
                return false;
            }
            else if (item.Style == CompatStyle.SupportedCheck)
            {
                // Only an explicit unchecked state fails. Checked and indeterminate continue to
                // the final return true.
                Nullable<bool> checkValue = ((ITalretecCheckable)widget).IsChecked;
                if (checkValue == false)
                {
                    return false;
                }
            }
            else if (item.Style == CompatStyle.UnsupportedChild)
            {
                // Fails when the selected index is one of the listed indexes. Any other selection,
                // including -1, passes.
                foreach (int index in item.Args as Int32Collection)
                {
                    if (((ITalretecSelectable)widget).SelectedIndex == index)
                    {
                        return false;
                    }
                }
            }
            else if (item.Style == CompatStyle.SupportedChild)
            {
                // Passes when the selection is listed, or when nothing is selected (-1). With an
                // empty Args list the loop never runs, so even -1 fails.
                foreach (int index in item.Args as Int32Collection)
                {
                    if (((ITalretecSelectable)widget).SelectedIndex == index || ((ITalretecSelectable)widget).SelectedIndex == -1)
                    {
                        return true;
                    }
                }
                return false;
            }
            else if (item.Style == CompatStyle.SupportedRange)
            {
                // Args holds ranges as flat min,max pairs. With Args {0, 10, 20, 30}, a value of
                // 25 matches the second pair and passes, while 15 matches none and fails. A value
                // of NaN or -1 passes without a range check.
                DoubleCollection doubleCollection = item.Args as DoubleCollection;
                double compareValue = 0;
                if (widget is Spin)
                {
                    string strValue = string.Empty;
                    // For a Spin the displayed text is used. Text containing "-" fails at once.
                    // Empty text leaves compareValue at 0. double.Parse uses the current culture
                    // and throws FormatException for text that is not a number.
                    strValue = (widget as Spin).CurText;
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        if (strValue.Contains("-"))
                        {
                            return false;
                        }
                        compareValue = double.Parse(strValue);
                    }
                }
                else
                {
                    // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5
                    // becomes 4 before the range test.
                    compareValue = Math.Round(((ITalretecRangeable)widget).CurValue);
                }
                if (Double.IsNaN(compareValue) || compareValue == -1)
                {
                    return true;
                }
                for (int i = 0; i < doubleCollection.Count; i = i + 2)
                {
                    if (doubleCollection[i] <= compareValue && compareValue <= doubleCollection[i + 1])
                    {
                        return true;
                    }
                }
                return false;
            }
            else if (item.Style == CompatStyle.SupportedColor)
            {
                ColorButton colorButton = widget as ColorButton;
                // Args must be a Color, or the unboxing throws. When the expected color is opaque
                // white, a button with no ColorInfo passes and one with any ColorInfo fails. For
                // other colors, the ARGB value must equal Args exactly. Widgets that are not
                // ColorButtons always fail.
                if (colorButton != null && colorButton.ColorInfo == null && (Color)item.Args == Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF))
                {
                    return true;
                }
                if (colorButton != null && colorButton.ColorInfo != null && (Color)item.Args == Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF))
                {
                    return false;
                }
                if (colorButton != null && colorButton.ColorInfo != null && colorButton.ColorInfo.ArgbValue == (Color)item.Args)
                {
                    return true;
                }
                return false;

            }
            else if (item.Style == CompatStyle.SupportedCharCount)
            {
                // Args is the maximum length. With Args 10, a 10-character text passes and an
                // 11-character text fails.
                if (((ITalretecTextable)((ITalretecTextEditable)widget)).Text.Length > (int)item.Args)
                {
                    return false;
                }
            }
            else if (item.Style == CompatStyle.MessageResult)
            {
                // The decision is delegated, together with the current option name, to the
                // enclosing Dialog, or otherwise to the engine's CompatManager.
                if (dlg != null)
                {
                    return dlg.IsCompat(CurrentOptionName(widget), widget);
                    
                }
                else
                {
                    return widget.Engine.CompatManager.IsCompat(CurrentOptionName(widget), widget);                    
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same item matching and IsCompat recomputation as AddAdordner. It returns
        /// without the final RemoveAdorner check when no adorner can be obtained. For a List, the
        /// enclosing Button's adorner and tooltip are shown instead, and the List's own adorner is
        /// skipped with continue. With isHilight, a dimmed enabled widget is shown at full opacity
        /// while its tooltip is open.
        /// </summary>
        public void OpenToolTip(Widget widget, List<CompatItem> items, bool isHilight = true)
        {
            FrameworkElement adornedElement = widget.GetNativeImpl();
            Dialog dialog = Util.FindAncestor<Dialog>(widget);
            if (!widget.IsCompat)
            {
                return;
            }
            widget.IsCompat = false;
            foreach (var item in items)
            {
                if (item.Option.Equals(CurrentOptionName(widget)))
                {
                    bool isCheckProcess = true;
                    widget.IsCompat = true;
                    if (dialog != null)
                    {
                        isCheckProcess = dialog.IsProcessCompatChecking(item.DlgId, widget);
                    }
                    if (isCheckProcess)
                    {
                        Adorner adorner = GetCompatAdorner(widget, item, adornedElement);
                        if (adorner == null)
                        {
                            return;
                        }
                        if (widget is Talretec.Controls.Widgets.List)
                        {
                            Button button = Util.FindAncestor<Button>(widget);
                            if (button != null)
                            {
                                // Calling SetCompatibility with false sets the button's
                                // VisibleCompatToolTip to true whenever it gets past its early
                                // returns, which the check below relies on.
                                SetCompatibility(button, item, false);
                                FrameworkElement uie = button.GetNativeImpl();
                                Adorner parentAdorner = GetCompatAdorner(button, item, uie);
                                if (parentAdorner == null)
                                {
                                    return;
                                }
                                if (button.VisibleCompatToolTip == true)
                                {
                                    if (item.Style == CompatStyle.ForceUnvisible || item.Style == CompatStyle.UnsupportedCheck)
                                    {
                                        parentAdorner.Visibility = Visibility.Collapsed;
                                        widget.VisibleCompatToolTip = true;
                                    }
                                    else
                                    {
                                        parentAdorner.Visibility = Visibility.Visible;
                                        widget.VisibleCompatToolTip = true;
                                    }
                                    if (parentAdorner.ToolTip != null)
                                    {
                                        // Every tooltip in the current frame is closed first, so
                                        // only this one stays open.
                                        CloseAllToolTip(widget.Engine.FrameSite.CurrentFrame);
                                        (parentAdorner.ToolTip as ToolTip).IsOpen = true;
                                    }
                                }
                            }
                            continue;
                        }
                        // These two styles keep the adorner collapsed and rely on opacity instead.
                        if (item.Style == CompatStyle.ForceUnvisible || item.Style == CompatStyle.UnsupportedCheck)
                        {
                            adorner.Visibility = Visibility.Collapsed;
                            if (isHilight)
                            {
                                if (widget.GetNativeImpl().Opacity < 1.0f && widget.IsEnabled)
                                {
                                    widget.GetNativeImpl().Opacity = 1.0f;
                                }
                            }
                        }
                        if (adorner.ToolTip != null)
                        {
                            CloseAllToolTip(widget.Engine.FrameSite.CurrentFrame);
                            (adorner.ToolTip as ToolTip).IsOpen = true;
                        }
                    }
                }
            }
            if (!widget.IsCompat)
            {
                RemoveAdorner(widget);
            }
        }

        /// <summary>
        /// Mirrors OpenToolTip. Unless isHilight is set, ForceUnvisible and UnsupportedCheck
        /// widgets, or the Button around a List, are dimmed back to 0.3. Adorners collapse when
        /// hideAdorner is true or for those two styles, and tooltips are closed in every case.
        /// </summary>
        public void CloseToolTip(Widget widget, List<CompatItem> items, bool hideAdorner = true, bool isHilight = false)
        {
            FrameworkElement adornedElement = widget.GetNativeImpl();
            Dialog dialog = Util.FindAncestor<Dialog>(widget);
            if (!widget.IsCompat)
            {
                return;
            }
            widget.IsCompat = false;
            foreach (var item in items)
            {
                if (item.Option.Equals(CurrentOptionName(widget)))
                {
                    bool isCheckProcess = true;
                    widget.IsCompat = true;
                    if (dialog != null)
                    {
                        isCheckProcess = dialog.IsProcessCompatChecking(item.DlgId, widget);
                    }
                    if (isCheckProcess)
                    {
                        Adorner adorner = GetCompatAdorner(widget, item, adornedElement);
                        if (adorner == null)
                        {
                            return;
                        }
                        if (widget is Talretec.Controls.Widgets.List)
                        {
                            Button button = Util.FindAncestor<Button>(widget);
                            if (button != null)
                            {
                                FrameworkElement element = button.GetNativeImpl();
                                Adorner parentAdorner = GetCompatAdorner(button, item, element);
                                if (!isHilight)
                                {
                                    if (item.Style == CompatStyle.ForceUnvisible || item.Style == CompatStyle.UnsupportedCheck)        
                                    {
                                        button.GetNativeImpl().Opacity = 0.3;
                                    }
                                }
                                if (hideAdorner || item.Style == CompatStyle.ForceUnvisible || (item.Style == CompatStyle.UnsupportedCheck))
                                {
                                    parentAdorner.Visibility = Visibility.Collapsed;

                                }
                                if (parentAdorner != null && parentAdorner.ToolTip != null)
                                {
                                    (parentAdorner.ToolTip as ToolTip).IsOpen = false;
                                }
                            }
                            continue;
                        }
                        if (!isHilight)
                        {
                            if (item.Style == CompatStyle.ForceUnvisible || item.Style == CompatStyle.UnsupportedCheck)
                            {
                                widget.GetNativeImpl().Opacity = 0.3;
                            }
                        }
                        if (hideAdorner || item.Style == CompatStyle.ForceUnvisible || item.Style == CompatStyle.UnsupportedCheck)
                        {
                            adorner.Visibility = Visibility.Collapsed;

                        }
                        if (adorner.ToolTip != null)
                        {
                            (adorner.ToolTip as ToolTip).IsOpen = false;
                        }
                    }
                }
            }
            if (!widget.IsCompat)
            {
                RemoveAdorner(widget);
            }
        }

        /// <summary>
        /// Returns the element's CompatErrors adorner, creating one from this item's Msg and Style
        /// when needed. Once created, the same adorner is returned for later items, whatever their
        /// message. A new one is added only when the element has no adorners, or exactly one
        /// adorner that is not a CompatErrors. With two or more adorners and no CompatErrors among
        /// them, nothing is added and null is returned. null is also returned when there is no
        /// adorner layer.
        /// </summary>
        public Adorner GetCompatAdorner(Widget widget, CompatItem item, FrameworkElement adornedElement)
        {
            Adorner[] adorners = null;
            if (AdornerLayer.GetAdornerLayer(adornedElement)== null)
            {
                return null;
            }
            adorners = AdornerLayer.GetAdornerLayer(adornedElement).GetAdorners(adornedElement);
            if (adorners != null)
            {
                // An existing CompatErrors in the first slot is reused by the loop below.
                if (!(adorners[0] is CompatErrors))
                {
                    if (adorners.Length < 2)
                    {
                        adorners = null;
                    }
                }
            }
            if (adorners == null)
            {
                Adorner adorner = null;
                adorner = new CompatErrors(widget, item.Msg, item.Style);
                AdornerLayer.GetAdornerLayer(adornedElement).Add(adorner);
                adorners = AdornerLayer.GetAdornerLayer(adornedElement).GetAdorners(adornedElement);
            }
            for (int i = 0; i < adorners.Length; i++)
            {
                if (adorners[i] is CompatErrors)
                {
                    return adorners[i];
                }
            }

            return null;
        }

        /// <summary>
        /// A null widget is treated as not focused. A ListView also counts as focused when the item
        /// at its SelectedIndex exists and is selected, even if keyboard focus is elsewhere.
        /// </summary>
        public bool IsFocused(Widget widget)
        {
            if (widget != null)
            {
                if (widget.GetNativeImpl().IsFocused || widget.GetNativeImpl().IsKeyboardFocusWithin)
                {
                    return true;
                }
                else if (widget is ListView)
                {
                    ListViewItem selItem = (widget as ListView).GetListViewItem((widget as ListView).SelectedIndex);
                    if (selItem != null)
                    {
                        if (selItem.IsSelected == true)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }     

        /// <summary>
        /// Always returns false, whatever the widget or item.
        /// </summary>
        public bool resultMessage(Widget widget, CompatItem item)
        {
            return false;
        }
    }
}
