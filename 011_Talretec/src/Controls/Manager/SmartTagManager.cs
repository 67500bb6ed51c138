/*
 * Opens, hides, moves and tracks smart tags that each frame window keeps in its SmartTags
 * dictionary, keyed by string id. Every Open overload finds the tag through Load, sets any
 * placement values, and ends in SmartTagOpen. SmartTagOpen first closes any tag already tracked
 * under that id. Then, only while the smart-tag option is on, it opens the new tag and records it
 * in openSmartTags. Hide, the visibility methods and SmartTagAllHide work on that tracking
 * dictionary, while IsOpen, OpenSubMenu and IsSubmenuOpen read the frame's own tags.
 * IsSmartTagOpen and IsAccessKey are flags set by callers that gate submenu handling.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;

using Talretec.Controls.Views;
using static Talretec.Foundation.Interface.AttrType;

using SmartTag = Talretec.Controls.Views.SmartTag;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Talretec.Controls.Manager
{
    public class SmartTagManager : IDisposable
    {
        private bool disposed = false;

        /// <summary>
        /// Tags opened through this manager, keyed by id alone, so the same id from two frames
        /// shares one entry; Dispose empties it and sets it to null.
        /// </summary>
        private IDictionary<string, SmartTag> openSmartTags = new Dictionary<string, SmartTag>();

        private Engine Engine
        {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes the edit option on Engine.RecentManager; when it is false, SmartTagOpen
        /// still closes the previous tag under the id but opens nothing.
        /// </summary>
        public bool IsEnabledSmartTag
        {
            get
            {
                return Engine.RecentManager.OptionEditSmartTag;
            }
            set
            {
                Engine.RecentManager.OptionEditSmartTag = value;
            }
        }

        /// <summary>
        /// Set by callers; read only by OpenSubMenu and IsSubmenuOpen.
        /// </summary>
        public bool IsSmartTagOpen
        {
            get;
            set;
        }

        /// <summary>
        /// Set by callers and cleared by IsValidScroll; OpenSubMenu acts only when both this flag
        /// and IsSmartTagOpen are true.
        /// </summary>
        public bool IsAccessKey
        {
            get;
            set;
        }

        public SmartTagManager(Engine engine)
        {
            Engine = engine;
        }

        #region implements of IDisposable
        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns a second Dispose into a no-op.
            if (disposed) return;

            if (disposing)
            {
                // Drops the tracking dictionary and the engine reference, so no tag state or
                // engine remains for later calls.
                UnregisterEvent();

                Engine = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (openSmartTags != null)
            {
                openSmartTags.Clear();
                openSmartTags = null;
            }
        }
        #endregion

        public void Init(FrameWindow frame = default(FrameWindow))
        {
        }

        /// <summary>
        /// Uses the engine's current frame when no frame is passed; returns null when there is no
        /// frame or the frame has no tag with that id.
        /// </summary>
        public SmartTag Load(string id, FrameWindow frame = default(FrameWindow))
        {
            SmartTag smartTag = null;
            if (frame == null)
            {
                frame = this.Engine.FrameSite.CurrentFrame;
            }

            if (frame != null)
            {
                IDictionary<string, SmartTag> smartTags = frame.SmartTags;
                smartTags.TryGetValue(id, out smartTag);
            }

            return smartTag;
        }

        public bool Open(string id)
        {
            SmartTag smartTag = this.Load(id);
            if (smartTag != null)
            {
                this.SmartTagOpen(smartTag, id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Skips the lookup and keys the tag by its own Id, so the tag need not come from the
        /// current frame.
        /// </summary>
        public bool Open(SmartTag smartTag)
        {
            if (smartTag != null)
            {
                this.SmartTagOpen(smartTag, smartTag.Id);
                return true;
            }

            return false;
        }

        public bool Open(string id, UIElement placementTarget, FrameWindow frame = default(FrameWindow))
        {
            SmartTag smartTag = this.Load(id, frame);
            if (smartTag != null)
            {
                // Placement is set before SmartTagOpen so the tag opens against the new target.
                smartTag.PlacementTarget = placementTarget;
                this.SmartTagOpen(smartTag, id);
                return true;
            }

            return false;
        }

        public bool Open(string id, Rect placementRectangle, UIElement placementTarget, FrameWindow frame = default(FrameWindow))
        {
            SmartTag smartTag = this.Load(id, frame);
            if (smartTag != null)
            {
                smartTag.PlacementRectangle = placementRectangle;
                smartTag.PlacementTarget = placementTarget;
                this.SmartTagOpen(smartTag, id);
                return true;
            }

            return false;
        }

        public bool Open(string id, int x, int y, UIElement placementTarget, PlacementMode placement, FrameWindow frame = default(FrameWindow))
        {
            SmartTag smartTag = this.Load(id, frame);
            if (smartTag != null)
            {
                // Pixel coordinates become device-independent units; the boolean selects the
                // horizontal or vertical axis.
                smartTag.HorizontalOffset = CoordinateUtil.PixelToDip(x, true);
                smartTag.VerticalOffset = CoordinateUtil.PixelToDip(y, false);
                smartTag.PlacementTarget = placementTarget;
                smartTag.Placement = placement;
                this.SmartTagOpen(smartTag, id);
                // The tag's rendered height is read after SmartTagOpen, so the height of the
                // opened tag is used: if y converts to 20 and the tag is 30 high, VerticalOffset
                // ends at 50. Move applies the same sum.
                smartTag.VerticalOffset += smartTag.GetNativeImpl().ActualHeight;
                return true;
            }
            
            return false;
        }

        public bool Open(string id, int x = 0, int y = 0)
        {
            // Anchors at the current frame's native element with PlacementMode.Top; a call with
            // only an id binds to the one-argument Open instead of this overload.
            return this.Open(id, x, y, this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as UIElement, PlacementMode.Top);
        }

        /// <summary>
        /// Closes the frame's tag even when it is not tracked, then removes any tracked entry under
        /// id; returns false when the lookup finds no tag.
        /// </summary>
        public bool Hide(string id, FrameWindow frame = default(FrameWindow))
        {
            SmartTag smartTag = this.Load(id, frame);
            if (smartTag != null)
            {
                smartTag.IsOpen = false;
                return this.SmartTagHide(id);
            }

            return false;
        }

        public bool Hide(SmartTag smartTag)
        {
            if (smartTag != null)
            {
                smartTag.IsOpen = false;
                // Passes the tag itself, so SmartTagHide removes the tracked entry only when a
                // different instance sits under the same id.
                return this.SmartTagHide(smartTag.Id, smartTag);
            }

            return false;
        }


        /// <summary>
        /// Repositions a tag of the current frame only while it is open; missing or closed tags are
        /// left alone.
        /// </summary>
        public void Move(string id, int x = 0, int y = 0)
        {
            SmartTag smartTag = this.Load(id);
            if (smartTag != null)
            {
                if (!smartTag.IsOpen)
                {
                    return;
                }

                double horizontalOffset = CoordinateUtil.PixelToDip(x, true);
                double verticalOffset = CoordinateUtil.PixelToDip(y, false) + smartTag.GetNativeImpl().ActualHeight;
                // When the target equals the current offsets, HorizontalOffset is first nudged by
                // one so the following assignments are real changes and the popup recomputes its
                // position.
                if (smartTag.HorizontalOffset == horizontalOffset && smartTag.VerticalOffset == verticalOffset)
                {
                    smartTag.HorizontalOffset--;
                }

                smartTag.HorizontalOffset = horizontalOffset;
                smartTag.VerticalOffset = verticalOffset;
            }
        }

        public bool IsOpen(string id, FrameWindow frame = default(FrameWindow))
        {
            SmartTag smartTag = this.Load(id, frame);
            // A missing tag counts as closed.
            return smartTag != null && smartTag.IsOpen;
        }

        /// <summary>
        /// Opens the submenu of the first open tag found in the frame's dictionary and returns that
        /// result; returns false when the two flags are not both set or no tag is open.
        /// </summary>
        public bool OpenSubMenu(FrameWindow frame)
        {
            if (IsSmartTagOpen && IsAccessKey)
            {
                IDictionary<string, SmartTag> smartTags = frame.SmartTags;
                foreach (SmartTag smartTag in smartTags.Values)
                {
                    if (smartTag.IsOpen)
                    {
                        return smartTag.SubmenuOpen();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when any open tag in the frame shows its submenu; always false while IsSmartTagOpen
        /// is false.
        /// </summary>
        private bool IsSubmenuOpen(FrameWindow frame)
        {
            if (IsSmartTagOpen)
            {
                IDictionary<string, SmartTag> smartTags = frame.SmartTags;
                foreach (SmartTag smartTag in smartTags.Values)
                {
                    if (smartTag.IsOpen && smartTag.IsSubmenuOpen())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Closes every tracked tag, whatever frame it came from, and then forgets them all.
        /// </summary>
        public void SmartTagAllHide()
        {
            foreach (var item in openSmartTags.Values)
            {
                item.IsOpen = false;
            }

            openSmartTags.Clear();
        }

        private void SmartTagOpen(SmartTag smartTag, string id)
        {
            // Closing the tracked tag for this id first keeps at most one tracked tag per id;
            // passing no tag makes SmartTagHide remove whatever entry it finds.
            SmartTagHide(id);

            if (IsEnabledSmartTag)
            {
                smartTag.IsOpen = true;
                AddSmartTag(id, smartTag);
            }
        }

        /// <summary>
        /// Closes and collapses a tracked tag but keeps its entry, so GetVisibility then reports
        /// Collapsed; untracked ids are ignored.
        /// </summary>
        public void SmartTagCollapse(string id)
        {
            if (openSmartTags.ContainsKey(id))
            {
                SmartTag tag = null;
                openSmartTags.TryGetValue(id, out tag);
                tag.IsOpen = false;
                tag.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns true when id is untracked, or when a different instance is tracked, which is
        /// then closed and removed; returns false and leaves the entry when the tracked tag is
        /// smartTag itself.
        /// </summary>
        private bool SmartTagHide(string id, SmartTag smartTag = null)
        {
            if (openSmartTags.ContainsKey(id))
            {
                SmartTag tag = null;
                openSmartTags.TryGetValue(id, out tag);
                if (tag != smartTag)
                {
                    tag.IsOpen = false;
                    RemoveSmartTag(id);
                    return true;
                }
            }
            else
            {
                return true;
            }

            return false;
        }

        public void AddSmartTag(string id, SmartTag smartTag)
        {
            // Adding only after SmartTagHide returns true keeps Dictionary.Add from meeting a
            // duplicate key: a different tag under the id has just been removed, and the same
            // instance is left in place.
            if (SmartTagHide(id, smartTag))
            {
                openSmartTags.Add(id, smartTag);
            }
        }

        public void RemoveSmartTag(string id)
        {
            if (openSmartTags.ContainsKey(id))
            {
                openSmartTags.Remove(id);
            }
        }

        /// <summary>
        /// Untracked ids report Visible.
        /// </summary>
        public Visibility GetVisibility(string id)
        {
            if (openSmartTags.ContainsKey(id))
            {
                SmartTag tag = null;
                openSmartTags.TryGetValue(id, out tag);
                return tag.Visibility;
            }
            
            return Visibility.Visible;
        }

        /// <summary>
        /// Untracked ids are ignored.
        /// </summary>
        public void SetVisibility(string id, Visibility visibility)
        {
            if (openSmartTags.ContainsKey(id))
            {
                SmartTag tag = null;
                openSmartTags.TryGetValue(id, out tag);
                tag.Visibility = visibility;
            }
        }

        /// <summary>
        /// Clears IsAccessKey as a side effect, then allows scrolling only while no open tag in the
        /// current frame shows a submenu.
        /// </summary>
        public bool IsValidScroll()
        {
            IsAccessKey = false;
            return !IsSubmenuOpen(Engine.FrameSite.CurrentFrame);
        }
    }
}
