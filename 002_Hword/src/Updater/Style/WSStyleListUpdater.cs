/*
 * Fills the style workspace list in one of two modes, chosen by engine property 114. Preview mode
 * shows owner-drawn images whose width follows the list's actual width. Plain mode builds items
 * directly from style names and type icons. The frame's ImageWidthStyleWS keeps the last width
 * used, so only a real width change triggers a preset refresh. ReOwnerDrawItem draws each preview
 * on the UI dispatcher, placing a style-type icon beside the engine's bitmap.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using HwordAppModule;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using Application = System.Windows.Application;
using DataSource = Talretec.Controls.DataSource;

namespace Hword.Updater.Style
{
    internal class WSStyleListUpdater : HwordListOwnerDrawUpdater
    {
        public WSStyleListUpdater()
        {
            // The width starts at 0 because OnUpdate derives it from the list's ActualWidth in
            // preview mode.
            ImageWidth = 0;
            ImageHeight = 38;
            ApplyDPI = true;
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            List list = widget as List;
            if (list == null)
            {
                return;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return;
            }

            bool isSetWandowWidth = true;
            int backupWidth = 0;
            HwordApp.Instance.EngineSiteProxy.GetProperty(114, ref isSetWandowWidth);
            // ImageWidthStyleWS lives on the frame, so the width from the last refresh carries
            // over between calls.
            backupWidth = frame.ImageWidthStyleWS;
            if (isSetWandowWidth)
            {
                int actualWidth = (int)list.ActualWidth;
                // An ActualWidth of 0 means the list has no layout yet, so the update returns
                // without drawing.
                if (actualWidth != 0)
                {
                    OnCheckItemCount(list);
                    // The image is kept 30 pixels narrower than the list. Example: a stored 300
                    // matches a list of 330, so nothing changes. After a resize to 400, ImageWidth
                    // becomes 370, is stored, and presets refresh once. An empty list forces the
                    // same refresh.
                    if (backupWidth + 30 != actualWidth || list.Count == 0)
                    {
                        //  窗口尺寸改变时，只刷新一次就可以了。list.Count<=0 ， 是业务切换之后,第一次打开时，刷新一下
                        ImageWidth = actualWidth - 30;
                        frame.ImageWidthStyleWS = ImageWidth;
                        frame.FrameProxy.GetUIHelper().SetUpdateStylePreset(true, true);
                    }
                }
                else
                {
                    return;
                }
                if (list.Style != ListItemStyle.IconText)
                {
                    list.Style = ListItemStyle.IconText;
                }
                // The base owner-draw update runs only in preview mode, after ImageWidth has been
                // settled.
                base.OnUpdate(widget, flag);
            }
            else
            {
                // Clearing the stored width means the next switch to preview mode misses the
                // 30-pixel match, unless the list is exactly 30 wide, and so refreshes.
                frame.ImageWidthStyleWS = 0;
                if (list.Style == ListItemStyle.IconText)
                {
                    frame.FrameProxy.GetUIHelper().SetUpdateStylePreset(true, true);
                }
                list.Style = ListItemStyle.BottomText;

                int actionId = OnGetActionId();
                int groupIdx = OnGetGroupIndex(widget.Id);
                // When the frame reports a reset for this action, group and ctrlID, the list is
                // rebuilt below, just as when it is empty.
                bool isReselected = frame.IsResetOwnerDraw(actionId, groupIdx, 0, ctrlID);
                OnInit(widget);
                widget.IsEnabled = OnIsEnable();
                if ((list.Count == 0) || isReselected)
                {
                    list.Clear();
                    OnInitList(list);

                    DataSource datasource = HwordApp.DataSourceManager.GetAt("IDD_HwordStyleType");
                    // Position i maps to GetLocalStyleIndex(i, true). The item shows that style's
                    // display name and its style-type icon, and carries the local index as its
                    // value.
                    for (int i = 0; i < OnGetItemCount(list.Id); i++)
                    {
                        int localIndex = frame.FrameProxy.GetUIHelper().GetLocalStyleIndex(i, true);
                        string sCaption = frame.FrameProxy.GetUIHelper().GetDisplayStyleName(localIndex, true);
                        int styleType = frame.Marker.GetStyleType(localIndex);
                        var item = new Talretec.Controls.Data(sCaption,
                                           datasource.GetImage(styleType),
                                           localIndex);

                        list.Add(item);
                    }
                }               

                int selectedIndex = OnGetSelectedIndex(widget.Id);
                if (list.SelectedIndex != selectedIndex)
                {
                    list.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as the plain-mode build (byWordStyle true), so the returned
        /// position matches the items added in OnUpdate. The result is -1 when there is no frame,
        /// no helper or no match.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return -1;
            }

            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            int selIdx = frame.Marker.GetCurrentStyleIndex();
            int iCount = OnGetItemCount(id);
            for (int i = 0; i < iCount; i++)
            {
                int styleIdx = uiHelper.GetLocalStyleIndex(i, true);
                if (selIdx == styleIdx)
                {
                    return i;
                }
            }

            return -1;
        }

        protected override void ReOwnerDrawItem(HwordOwnerDrawUpdater.HwordOwnerDrawingInfo info)
        {
            // A non-null DispatcherOperation means a redraw for this image is already queued, so
            // at most one is pending per image.
            if (info.Data.Image.DispatcherOperation != null)
                return;

            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if(info == null || info.Data == null)
					return;

                // Only an invalid image is redrawn; a null Image yields null rather than false and
                // skips drawing. The caption is refreshed in either case.
                if (info.Data.Image?.IsValid == false)
                {
                    IntPtr hBitmap = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex);
                    IntPtr icon_hbitmap = IntPtr.Zero;
                    if (hBitmap != IntPtr.Zero)
					{
						//style icon bitmap 
						DataSource datasource = HwordApp.DataSourceManager.GetAt("IDD_HwordStyleType");
                        int localIndex = HwordFrameManager.Instance.ActiveFrame.FrameProxy.GetUIHelper()
                                                .GetLocalStyleIndex(info.Data.DataSourceIndex, true);

                        // A local index of -1 ends the work before GetStyleType, leaving both the
                        // image and the caption as they were.
                        if (localIndex == -1)
                        {
                            // Fix Bug 556662  스타일창에서 스타일을 더블클릭할 때 간혈적으로 발생하는 타입캐스팅 버그
                            return;
                        }

                        int styleType = HwordFrameManager.Instance.ActiveFrame.Marker.GetStyleType(localIndex);
						BitmapSource bitmap_source = datasource.GetImage(styleType).Source as BitmapSource;

						// The WPF icon is copied into a 32bpp ARGB GDI+ bitmap through LockBits.
						// The buffer is Height times Stride bytes; for example, a 16x16 icon has a
						// stride of 64 and needs 1024 bytes.
						Bitmap icon_Bmp = new Bitmap(bitmap_source.PixelWidth, bitmap_source.PixelHeight,
														PixelFormat.Format32bppArgb);
						BitmapData data = icon_Bmp.LockBits(
							new Rectangle(System.Drawing.Point.Empty, icon_Bmp.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
						bitmap_source.CopyPixels(System.Windows.Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
						icon_Bmp.UnlockBits(data);

						// Transparent pixels are flattened onto white.
						icon_hbitmap = icon_Bmp.GetHbitmap(System.Drawing.Color.White);
						icon_Bmp.Dispose();

						System.Drawing.Image iconStyle = System.Drawing.Image.FromHbitmap(icon_hbitmap);

						//preview bitmap
						System.Drawing.Image cur = System.Drawing.Image.FromHbitmap(hBitmap);

						System.Drawing.Bitmap hBitmapforStyle = new System.Drawing.Bitmap(ImageWidth, ImageHeight);
						Graphics g = Graphics.FromImage(hBitmapforStyle);
						System.Drawing.SolidBrush whiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
						g.FillRectangle(whiteBrush, 0, 0, hBitmapforStyle.Width, hBitmapforStyle.Height);

						// The icon sits 10 pixels from the left and is centred vertically.
						// Example: with a height of 38 and a 16-pixel icon, y = 19 - 8 = 11.
						g.DrawImage(iconStyle, 10, ImageHeight / 2 - bitmap_source.PixelHeight / 2);
						// The preview begins where the icon ends (x = icon width + 10), and its
						// size is converted with CoordinateUtil.PixelToDip.
						Rectangle rectTarget = new System.Drawing.Rectangle(bitmap_source.PixelWidth + 10, 0, 
								(int)CoordinateUtil.PixelToDip(cur.Width), (int)CoordinateUtil.PixelToDip(cur.Height, isWidth: false));
						Rectangle rectSource = new System.Drawing.Rectangle(0, 0, cur.Width, cur.Height);
						g.DrawImage(cur, rectTarget, rectSource, GraphicsUnit.Pixel);

						// Both source handles are freed before hBitmap is reused for the
						// composite. That handle is in turn freed once the control image has been
						// created.
						NativeMethods.DeleteObject(icon_hbitmap);
						NativeMethods.DeleteObject(hBitmap);
						hBitmap = hBitmapforStyle.GetHbitmap();
						whiteBrush.Dispose();
						g.Dispose();
						iconStyle.Dispose();
						cur.Dispose();
						hBitmapforStyle.Dispose();
					}

					if (hBitmap != IntPtr.Zero)
					{
						if (ApplyDPI)
							info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(HwordApp.ControlEngine, hBitmap, ImageWidth, ImageHeight);
						else
							info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(HwordApp.ControlEngine, hBitmap);

						NativeMethods.DeleteObject(hBitmap);
					}
                }

                string caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
                if (caption != null)
                {
                    info.Data.Caption = caption;
                }
            }), GetDispatcherPriority());

            // Clearing the operation on abort or completion lets a later call queue a new redraw.
            info.Data.Image.DispatcherOperation.Aborted += (operation, args) => Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            info.Data.Image.DispatcherOperation.Completed += (operation, args) => Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
        }

        protected override bool IsOwnerDrawItemClear()
        {
            return false;
        }

        protected override void ForcedUpdate(Talretec.Controls.Widgets.Widget widget)
        {
            // Calls this class's OnUpdate rather than the base one, so the mode choice runs. It is
            // skipped when there is no active view.
            if (HwordFrameManager.Instance.ActiveFrame.ActiveView != null)
                OnUpdate(widget, -1);
        }

    }
}
