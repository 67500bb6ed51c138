/*
 * Keeps the FloatingPopup windows opened for an engine, one per id. ShowFloatingPopup either moves
 * and renames an existing popup or creates a new one through CreatePopup, which parents it to the
 * engine's current frame and hooks Focused and Closed. A popup that raises Closed is taken out of
 * the list and disposed. Activated and Deactivated show or hide every popup, and the remaining
 * methods broadcast updates, search by id, hit-test or close all popups.
 */
namespace Talretec.Controls.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Native;
    using Talretec.Controls.Views;
    using Talretec.Foundation.Interface;

    public sealed class FloatingPopupManager : IDisposable
    {
        #region Property
        /// <summary>
        /// Supplies the current frame that new popups are parented to. It is set to null on
        /// dispose.
        /// </summary>
        private Engine Engine { get; set; }
        #endregion

        #region Constructor & Destructor
        public FloatingPopupManager(Engine engine)
        {
            this.Engine = engine;
            floatingPopups = new List<FloatingPopup>();
        }
        #endregion

        #region IDisposable Implementation
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Handlers are detached before each popup is disposed. The list is set to null afterwards,
        /// so every method that iterates floatingPopups would throw if called after Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnregisterEvent();
                    if (floatingPopups != null)
                    {
                        foreach (FloatingPopup floatingPopup in floatingPopups)
                            floatingPopup.Dispose();
                        floatingPopups.Clear();
                        floatingPopups = null;
                    }
                    this.Engine = null;
                }
                disposed = true;
            }
        }

        private void UnregisterEvent()
        {
            if (floatingPopups != null)
            {
                foreach (FloatingPopup floatingPopup in floatingPopups)
                {
                    // Removing a freshly created delegate works because delegates compare equal by
                    // target and method.
                    floatingPopup.Focused -= new EventHandler(newPopup_Focused);
                    floatingPopup.Closed -= new EventHandler(newPopup_Closed);
                }
            }
        }
        #endregion

        #region Member Variables
        private List<FloatingPopup> floatingPopups;
        #endregion

        #region Internal Methods
        /// <summary>
        /// Each popup's own Id is checked before its contents. The first hit in list order wins.
        /// </summary>
        public ITalretecView Find(string id, bool descendant)
        {
            foreach (FloatingPopup floatingPopup in floatingPopups)
            {
                if (floatingPopup.Id == id)
                    return floatingPopup;
                if (descendant)
                {
                    ITalretecView ihv = floatingPopup.Find(id, descendant);
                    if (ihv != null)
                        return ihv;
                }
            }
            return null;
        }

        public void Update(int flag)
        {
            foreach (FloatingPopup floatingPopup in floatingPopups)
            {
                floatingPopup.Update(flag);
            }
        }

        /// <summary>
        /// Popups are dropped without being disposed or unhooked. If one later raises Closed,
        /// Remove finds nothing, but the handler still disposes it.
        /// </summary>
        public void Init()
        {
            floatingPopups.Clear();
        }

        public void Activated()
        {
            foreach (FloatingPopup floatingPopup in floatingPopups)
            {
                floatingPopup.Show();
            }
        }

        public void Deactivated()
        {
            foreach (FloatingPopup floatingPopup in floatingPopups)
            {
                floatingPopup.Hide();
            }
        }
        #endregion

        #region ContextMenu Methods
        public void ShowFloatingPopup(string id, 
            string caption,
            string xmlText = null,
            ILazyViewCreater lazyViewCreater = null,
            Rect controlRect = default(Rect))
        {
            foreach (FloatingPopup floatingPopup in floatingPopups)
            {
                // An existing popup only gets its caption and position updated. IsOpen is not set
                // again here.
                if (floatingPopup.Id.Equals(id))
                {
                    floatingPopup.Caption = caption;
                    floatingPopup.Move(controlRect.Left, controlRect.Top);
                    return;
                }
            }

            FloatingPopup popup = CreatePopup(id, caption, xmlText, lazyViewCreater);
            popup.IsOpen = true;
            // With the default Rect the popup is moved to 0,0.
            popup.Move(controlRect.Left, controlRect.Top); 
        }

        public FloatingPopup CreatePopup(string id,
            string caption,
            string xmlText,
            ILazyViewCreater lazyViewCreater)
        {
            FloatingPopup newPopup = new FloatingPopup(Engine);
            newPopup.Id = id;
            newPopup.Caption = caption;
            newPopup.XmlText = xmlText;
            newPopup.LazyViewCreater = lazyViewCreater;
            // The parent is fixed to whichever frame is current at creation time.
            newPopup.Parent = Engine.FrameSite.CurrentFrame;
            floatingPopups.Add(newPopup);
            newPopup.Focused += new EventHandler(newPopup_Focused);
            newPopup.Closed += new EventHandler(newPopup_Closed);
            return newPopup;
        }

        /// <summary>
        /// Removing before disposing keeps the list free of disposed popups.
        /// </summary>
        private void newPopup_Closed(object sender, EventArgs e)
        {
            FloatingPopup popup = (sender as FloatingPopup);
            floatingPopups.Remove(popup);
            popup.Dispose();
            popup = null;
        }

        void newPopup_Focused(object sender, EventArgs e)
        {
            (sender as FloatingPopup).SetTopMost();
        }

        /// <summary>
        /// Only open popups are tested, and the edges count as inside. A rect at 10,10 of size
        /// 100x50 contains the point 110,60 but not 111,60.
        /// </summary>
        public bool IsFloatingPopup(Point point)
        {
            foreach (FloatingPopup floatingPopup in floatingPopups)
            {
                if (floatingPopup.IsOpen)
                {
                    Rect rect = floatingPopup.GetRect();
                    if (rect.Left <= point.X && rect.Right >= point.X && rect.Top <= point.Y && point.Y <= rect.Bottom)
                        return true;
                }
            }
            return false;
        }
       
        #endregion

        public void SetFontFamily(FontFamily fontFamily)
        {
            foreach (FloatingPopup fPopup in floatingPopups)
            {
                if (fPopup != null)
                {
                    fPopup.FontFamily = fontFamily;
                }
            }
        }
        /// <summary>
        /// Acts only when the item's parent is a ContextMenu hosted directly in a FloatingPopup.
        /// </summary>
        public void MoveContextMenuItem(MenuItemBase menuItem)
        {
            ContextMenu contextMenu = menuItem.Parent as ContextMenu;
            if (contextMenu != null)
            {
                FloatingPopup parentPop = contextMenu.Parent as FloatingPopup;
                if (parentPop != null)
                {
                    parentPop.MoveCursorPos(true);
                }
            }
        }

		public void CloseContextMenuItem(MenuItemBase menuItem)
		{
			ContextMenu contextMenu = menuItem.Parent as ContextMenu;
			if (contextMenu != null)
			{
				FloatingPopup parentPop = contextMenu.Parent as FloatingPopup;
				if (parentPop != null)
				{
					parentPop.ClosePopup();
				}
			}
		}

        public void CloseAll()
        {
            // Runs from the end so that, if closing raises Closed and newPopup_Closed removes that
            // entry, the indexes still to be visited stay valid.
            for (int i = floatingPopups.Count-1; i >= 0; i--)
            {
                FloatingPopup floatingPopup = floatingPopups[i];
                if (floatingPopup != null)
                {
                    floatingPopup.ClosePopup();
                }
            }
        }
	}
}
