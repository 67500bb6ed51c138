/*
 * Holds the state a ruler control binds to: page and object extents, zero positions, cursor,
 * indent and tab positions, the user tab list and the marker images. Most scalar properties raise
 * PropertyChanged on every assignment, but UserTabCount, PageSizeX, PageSizeY, RulerStyle and
 * IsVerticalTextBox only store their value. The constructor fixes the orientation, loads the
 * matching images through InitRulerImage and creates the tab list; ChangedSkin reloads the images
 * later. Each image setter calls Dispose on the image it replaces and raises RefCount on the new
 * one, and Dispose nulls them all.
 */
using Hsl.Controls.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Talretec.Controls;

namespace Lannelia.Controls.ViewModel {
	/// <summary>
	/// Pairs a user tab's type with its position on the ruler. Because it is a value type, items
	/// read from UserTabs are copies, and changing one leaves the list entry as it was.
	/// </summary>
	public struct LanneliaUserTab {
		public UserTabType Type;
		public double Position;
		public LanneliaUserTab(UserTabType type, double position) {
			Type = type;
			Position = position;
		}
	}
	public class LanneliaRulerViewModel : IDisposable, INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Set only by the constructor. It picks the vertical keys (with the _V suffix) or the
		/// horizontal keys in InitRulerImage, so ChangedSkin keeps the same orientation.
		/// </summary>
		private bool isVertical = false;
		private bool isRevertState = false;

		private Engine Engine { get; set; }

		/// <summary>
		/// Notifies on every set, even when the value is unchanged; the same holds for every other
		/// notifying scalar property in this class.
		/// </summary>
		public bool IsRevertState {
			get { return isRevertState; }
			set {
				isRevertState = value;
				OnNotifyPropertyChanged("IsRevertState");
			}
		}
		/// <summary>
		/// Plain storage with no notification, so a bound view does not see changes. AddUserTab
		/// does not update it, so it only matches UserTabs.Count if callers keep it so.
		/// </summary>
		private int userTabCount = 0;
		public int UserTabCount {
			get { return userTabCount; }
			set {
				userTabCount = value;
			}
		}
		/// <summary>
		/// Page size is kept per axis here as well as in the notifying PageSize property. Setting
		/// one of these leaves the others unchanged.
		/// </summary>
		private double pageSizeX = 0;
		public double PageSizeX {
			get { return pageSizeX; }
			set {
				pageSizeX = value;
			}
		}
		private double pageSizeY = 0;
		public double PageSizeY {
			get { return pageSizeY; }
			set {
				pageSizeY = value;
			}
		} 
		private RulerStyle rulerStyle = RulerStyle.RulerStyleNone;
		public RulerStyle RulerStyle {
			get { return rulerStyle; }
			set {
				rulerStyle = value;
			}
		}
		private bool isVerticalTextBox = false;
		/// <summary>
		/// Independent of the orientation passed to the constructor; changing it does not switch
		/// the image set.
		/// </summary>
		public bool IsVerticalTextBox {
			get { return isVerticalTextBox; }
			set {
				isVerticalTextBox = value;
			}
		}
		private double pageStart = 0;
		public double PageStart {
			get { return pageStart; }
			set {
				pageStart = value;
				OnNotifyPropertyChanged("PageStart");
			}
		}
		private double pageEnd = 0;
		public double PageEnd {
			get { return pageEnd; }
			set {
				pageEnd = value;
				OnNotifyPropertyChanged("PageEnd");
			}
		}
		private double pageSize = 0;
		public double PageSize {
			get { return pageSize; }
			set {
				pageSize = value;
				OnNotifyPropertyChanged("PageSize");
			}
		}
		private double objectStart = 0;
		public double ObjectStart {
			get { return objectStart; }
			set {
				objectStart = value;
				OnNotifyPropertyChanged("ObjectStart");
			}
		}
		private double objectSize = 0;
		public double ObjectSize {
			get { return objectSize; }
			set {
				objectSize = value;
				OnNotifyPropertyChanged("ObjectSize");
			}
		}
		private double zeroPosition = 0;
		public double ZeroPosition {
			get { return zeroPosition; }
			set {
				zeroPosition = value;
				OnNotifyPropertyChanged("ZeroPosition");
			}
		}
		private double objectZeroPosition = 0;
		public double ObjectZeroPosition {
			get { return objectZeroPosition; }
			set {
				objectZeroPosition = value;
				OnNotifyPropertyChanged("ObjectZeroPosition");
			}
		}
		private double objectEnd = 0;
		public double ObjectEnd {
			get { return objectEnd; }
			set {
				objectEnd = value;
				OnNotifyPropertyChanged("ObjectEnd");
			}
		}
		private double viewOffset = 0;
		public double ViewOffset {
			get { return viewOffset; }
			set {
				viewOffset = value;
				OnNotifyPropertyChanged("ViewOffset");
			}
		}
		private bool editIndentSpace = false;
		public bool EditIndentSpace {
			get { return editIndentSpace; }
			set {
				editIndentSpace = value;
				OnNotifyPropertyChanged("EditIndentSpace");
			}
		}
		private double cursorPos = 0;
		public double CursorPos {
			get { return cursorPos; }
			set {
				cursorPos = value;
				OnNotifyPropertyChanged("CursorPos");
			}
		}
		private bool isShowCursor = false;
		public bool IsShowCursor {
			get { return isShowCursor; }
			set {
				isShowCursor = value;
				OnNotifyPropertyChanged("IsShowCursor");
			}
		}
		private bool isShowIndent = false;
		public bool IsShowIndent {
			get { return isShowIndent; }
			set {
				isShowIndent = value;
				OnNotifyPropertyChanged("IsShowIndent");
			}
		}
		private double spaceIndentPos = 0;
		public double SpaceIndentPos {
			get { return spaceIndentPos; }
			set {
				spaceIndentPos = value;
				OnNotifyPropertyChanged("SpaceIndentPos");
			}
		}
		private double tabIndentPos = 0;
		public double TabIndentPos {
			get { return tabIndentPos; }
			set {
				tabIndentPos = value;
				OnNotifyPropertyChanged("TabIndentPos");
			}
		}
		private double spaceIndentMovePos = 0;
		public double SpaceIndentMovePos {
			get { return spaceIndentMovePos; }
			set {
				spaceIndentMovePos = value;
				OnNotifyPropertyChanged("SpaceIndentMovePos");
			}
		}
		private double tabIndentMovePos = 0;
		public double TabIndentMovePos {
			get { return tabIndentMovePos; }
			set {
				tabIndentMovePos = value;
				OnNotifyPropertyChanged("TabIndentMovePos");
			}
		}
		private bool isShowUserTab = false;
		public bool IsShowUserTab {
			get { return isShowUserTab; }
			set {
				isShowUserTab = value;
				OnNotifyPropertyChanged("IsShowUserTab");
			}
		}
		private double userTabPos = 0;
		public double UserTabPos {
			get { return userTabPos; }
			set {
				userTabPos = value;
				OnNotifyPropertyChanged("UserTabPos");
			}
		}
		private double userTabMovePos = 0;
		public double UserTabMovePos {
			get { return userTabMovePos; }
			set {
				userTabMovePos = value;
				OnNotifyPropertyChanged("UserTabMovePos");
			}
		}
		private int normalTabSize = 0;
		public int NormalTabSize {
			get { return normalTabSize; }
			set {
				normalTabSize = value;
				OnNotifyPropertyChanged("NormalTabSize");
			}
		}
		private bool isAddUserTab = false;
		public bool IsAddUserTab {
			get { return isAddUserTab; }
			set {
				isAddUserTab = value;
				OnNotifyPropertyChanged("IsAddUserTab");
			}
		}
		/// <summary>
		/// The six indent images have public setters that notify only when the instance changes,
		/// after the old image is disposed and the new one's RefCount raised. Assigning the
		/// instance already held does nothing and raises nothing. Assigning null releases the
		/// current image, which is how Dispose clears it.
		/// </summary>
		private Image spaceIndentImage;
		public Image SpaceIndentImage {
			get { return spaceIndentImage; }
			set {
				if(spaceIndentImage != value) {
					if(null != spaceIndentImage) {
						spaceIndentImage.Dispose();
					}
					spaceIndentImage = value;
					if(null != spaceIndentImage) {
						spaceIndentImage.RefCount++;
					}
					OnNotifyPropertyChanged("SpaceIndentImage");
				}
			}
		}
		private Image spaceIndentInactiveImage;
		public Image SpaceIndentInactiveImage {
			get { return spaceIndentInactiveImage; }
			set {
				if(spaceIndentInactiveImage != value) {
					if(null != spaceIndentInactiveImage) {
						spaceIndentInactiveImage.Dispose();
					}
					spaceIndentInactiveImage = value;
					if(null != spaceIndentInactiveImage) {
						spaceIndentInactiveImage.RefCount++;
					}
					OnNotifyPropertyChanged("SpaceIndentInactiveImage");
				}
			}
		}
		/// <summary>
		/// Loaded from the RIGHT_INDENT resource keys, while AllIndentImage uses LEFT_INDENT and
		/// SpaceIndentImage uses FIRST_LINE_INDENT. The key, not the property name, decides which
		/// marker is shown.
		/// </summary>
		private Image tabIndentImage;
		public Image TabIndentImage {
			get { return tabIndentImage; }
			set {
				if(tabIndentImage != value) {
					if(null != tabIndentImage) {
						tabIndentImage.Dispose();
					}
					tabIndentImage = value;
					if(null != tabIndentImage) {
						tabIndentImage.RefCount++;
					}
					OnNotifyPropertyChanged("TabIndentImage");
				}
			}
		}
		private Image tabIndentInactiveImage;
		public Image TabIndentInactiveImage {
			get { return tabIndentInactiveImage; }
			set {
				if(tabIndentInactiveImage != value) {
					if(null != tabIndentInactiveImage) {
						tabIndentInactiveImage.Dispose();
					}
					tabIndentInactiveImage = value;
					if(null != tabIndentInactiveImage) {
						tabIndentInactiveImage.RefCount++;
					}
					OnNotifyPropertyChanged("TabIndentInactiveImage");
				}
			}
		}
		private Image allIndentImage;
		public Image AllIndentImage {
			get { return allIndentImage; }
			set {
				if(allIndentImage != value) {
					if(null != allIndentImage) {
						allIndentImage.Dispose();
					}
					allIndentImage = value;
					if(null != allIndentImage) {
						allIndentImage.RefCount++;
					}
					OnNotifyPropertyChanged("AllIndentImage");
				}
			}
		}
		private Image allIndentInactiveImage;
		public Image AllIndentInactiveImage {
			get { return allIndentInactiveImage; }
			set {
				if(allIndentInactiveImage != value) {
					if(null != allIndentInactiveImage) {
						allIndentInactiveImage.Dispose();
					}
					allIndentInactiveImage = value;
					if(null != allIndentInactiveImage) {
						allIndentInactiveImage.RefCount++;
					}
					OnNotifyPropertyChanged("AllIndentInactiveImage");
				}
			}
		}
		
		/// <summary>
		/// The eight user tab images (left, right, center and decimal, each active and inactive)
		/// have private setters, so only InitRulerImage and Dispose change them. Unlike the indent
		/// images, they raise no notification, so views bound to them are not told when ChangedSkin
		/// replaces them.
		/// </summary>
		private Image leftUserTabInactiveImage;
		public Image LeftUserTabInactiveImage {
			get { return leftUserTabInactiveImage; }
			private set {
				if(leftUserTabInactiveImage != value) {
					if(null != leftUserTabInactiveImage) {
						leftUserTabInactiveImage.Dispose();
					}
					leftUserTabInactiveImage = value;
					if(null != leftUserTabInactiveImage) {
						leftUserTabInactiveImage.RefCount++;
					}
				}
			}
		}
		private Image leftUserTabImage;
		public Image LeftUserTabImage {
			get { return leftUserTabImage; }
			private set {
				if(leftUserTabImage != value) {
					if(null != leftUserTabImage) {
						leftUserTabImage.Dispose();
					}
					leftUserTabImage = value;
					if(null != leftUserTabImage) {
						leftUserTabImage.RefCount++;
					}
				}
			}
		}
		private Image rightUserTabInactiveImage;
		public Image RightUserTabInactiveImage {
			get { return rightUserTabInactiveImage; }
			private set {
				if(rightUserTabInactiveImage != value) {
					if(null != rightUserTabInactiveImage) {
						rightUserTabInactiveImage.Dispose();
					}
					rightUserTabInactiveImage = value;
					if(null != rightUserTabInactiveImage) {
						rightUserTabInactiveImage.RefCount++;
					}
				}
			}
		}
		private Image rightUserTabImage;
		public Image RightUserTabImage {
			get { return rightUserTabImage; }
			private set {
				if(rightUserTabImage != value) {
					if(null != rightUserTabImage) {
						rightUserTabImage.Dispose();
					}
					rightUserTabImage = value;
					if(null != rightUserTabImage) {
						rightUserTabImage.RefCount++;
					}
				}
			}
		}
		private Image centerUserTabInactiveImage;
		public Image CenterUserTabInactiveImage {
			get { return centerUserTabInactiveImage; }
			private set {
				if(centerUserTabInactiveImage != value) {
					if(null != centerUserTabInactiveImage) {
						centerUserTabInactiveImage.Dispose();
					}
					centerUserTabInactiveImage = value;
					if(null != centerUserTabInactiveImage) {
						centerUserTabInactiveImage.RefCount++;
					}
				}
			}
		}
		private Image centerUserTabImage;
		public Image CenterUserTabImage {
			get { return centerUserTabImage; }
			private set {
				if(centerUserTabImage != value) {
					if(null != centerUserTabImage) {
						centerUserTabImage.Dispose();
					}
					centerUserTabImage = value;
					if(null != centerUserTabImage) {
						centerUserTabImage.RefCount++;
					}
				}
			}
		}
		private Image decimalUserTabInactiveImage;
		public Image DecimalUserTabInactiveImage {
			get { return decimalUserTabInactiveImage; }
			private set {
				if(decimalUserTabInactiveImage != value) {
					if(null != decimalUserTabInactiveImage) {
						decimalUserTabInactiveImage.Dispose();
					}
					decimalUserTabInactiveImage = value;
					if(null != decimalUserTabInactiveImage) {
						decimalUserTabInactiveImage.RefCount++;
					}
				}
			}
		}
		private Image decimalUserTabImage;
		public Image DecimalUserTabImage {
			get { return decimalUserTabImage; }
			private set {
				if(decimalUserTabImage != value) {
					if(null != decimalUserTabImage) {
						decimalUserTabImage.Dispose();
					}
					decimalUserTabImage = value;
					if(null != decimalUserTabImage) {
						decimalUserTabImage.RefCount++;
					}
				}
			}
		}
		/// <summary>
		/// Not loaded by InitRulerImage, so only callers set it. The notification sits outside the
		/// change check, so it fires on every assignment, including one of the image already held.
		/// Disposal and RefCount change only when the instance differs.
		/// </summary>
		private Image userTabInactiveImage;
		public Image UserTabInactiveImage {
			get { return userTabInactiveImage; }
			set {
				if(userTabInactiveImage != value) {
					if(null != userTabInactiveImage) {
						userTabInactiveImage.Dispose();
					}
					userTabInactiveImage = value;
					if(null != userTabInactiveImage) {
						userTabInactiveImage.RefCount++;
					}
				}
				OnNotifyPropertyChanged("UserTabInactiveImage");
			}
		}
		/// <summary>
		/// ModifyIndentType, ModifyUserTabType and ModifyStandardTabType are only stored and
		/// announced; this class does not act on them.
		/// </summary>
		private IndentType modifyIndentType;
		public IndentType ModifyIndentType {
			get { return modifyIndentType; }
			set {
				modifyIndentType = value;
				OnNotifyPropertyChanged("ModifyIndentType");
			}
		}
		private UserTabType modifyUserTabType;
		public UserTabType ModifyUserTabType {
			get { return modifyUserTabType; }
			set {
				modifyUserTabType = value;
				OnNotifyPropertyChanged("ModifyUserTabType");
			}
		}
		private StandardTabType modifyStandardTabType;
		public StandardTabType ModifyStandardTabType {
			get { return modifyStandardTabType; }
			set {
				modifyStandardTabType = value;
				OnNotifyPropertyChanged("ModifyStandardTabType");
			}
		}
		/// <summary>
		/// Created once in the constructor and handed out by reference through UserTabs, so callers
		/// may change it directly. Dispose clears it and sets it to null; after that, UserTabs
		/// returns null and AddUserTab throws NullReferenceException.
		/// </summary>
		private List<LanneliaUserTab> userTabs;
		public List<LanneliaUserTab> UserTabs { get { return userTabs; } }
		private double tabStandardMovePos = 0;
		public double TabStandardMovePos {
			get { return tabStandardMovePos; }
			set {
				tabStandardMovePos = value;
				OnNotifyPropertyChanged("TabStandardMovePos");
			}
		}
		/// <summary>
		/// Engine must be set before InitRulerImage reads it, and isVertical before it chooses
		/// keys. UserTabInactiveImage is assigned null while its field is still null, so nothing is
		/// disposed. No handler can be attached yet, so no event is raised either.
		/// </summary>
		public LanneliaRulerViewModel(Engine engine, bool isVert) {
			this.Engine = engine;
			this.isVertical = isVert;

			InitRulerImage();

			UserTabInactiveImage = null;

			userTabs = new List<LanneliaUserTab>();
		}

		#region IDisposable 멤버

		private bool disposed = false;
		public void Dispose() {
			Dispose(true);
		}
		/// <summary>
		/// Only the first call does work, and with disposing false only the flag is set. Each image
		/// property is nulled through its setter, which disposes the held image. While this
		/// happens, the public indent setters that held an image notify any attached listeners, and
		/// UserTabInactiveImage always does. The tab list is emptied and dropped, then Engine,
		/// after which InitRulerImage, ChangedSkin and AddUserTab would fail.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if(this.disposed)
				return;

			if(disposing) {
				this.SpaceIndentImage = null;
				this.SpaceIndentInactiveImage = null;
				this.TabIndentImage = null;
				this.TabIndentInactiveImage = null;
				this.AllIndentImage = null;
				this.AllIndentInactiveImage = null;
				this.LeftUserTabInactiveImage = null;
				this.LeftUserTabImage = null;
				this.RightUserTabInactiveImage = null;
				this.RightUserTabImage = null;
				this.CenterUserTabInactiveImage = null;
				this.CenterUserTabImage = null;
				this.DecimalUserTabInactiveImage = null;
				this.DecimalUserTabImage = null;
				this.UserTabInactiveImage = null;

				if(null != this.userTabs) {
					this.userTabs.Clear();
					this.userTabs = null;
				}

				this.Engine = null;
			}
			this.disposed = true;
		}

		#endregion

		/// <summary>
		/// Appends without sorting, without checking for a tab at the same position and without
		/// raising a notification. For example, adding the same type at 10.0 twice leaves two equal
		/// entries. UserTabCount is left unchanged.
		/// </summary>
		public void AddUserTab(UserTabType type, double position) {
			this.userTabs.Add(new LanneliaUserTab(type, position));
		}

		/// <summary>
		/// Reloads the fourteen images InitRulerImage covers, for the current orientation.
		/// UserTabInactiveImage, the tab list and all positions are kept.
		/// </summary>
		public void ChangedSkin() {
			InitRulerImage();
		}

		/// <summary>
		/// Raises nothing when no handler is attached.
		/// </summary>
		private void OnNotifyPropertyChanged(string propertyName) {
			if(PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Each key is resolved to a path by the framework, lowercased, and loaded by the image
		/// manager; the vertical branches use the same keys with a _V suffix. Because assignment
		/// goes through the setters, an image that differs from the one held releases the old one.
		/// The six indent images also notify, but the eight user tab images do not.
		/// </summary>
		private void InitRulerImage() {
			if(isVertical) {
				SpaceIndentImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_FIRST_LINE_INDENT_V").ToLower());
				SpaceIndentInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_FIRST_LINE_INDENT_V").ToLower());
				TabIndentImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_RIGHT_INDENT_V").ToLower());
				TabIndentInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_RIGHT_INDENT_V").ToLower());
				AllIndentImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_LEFT_INDENT_V").ToLower());
				AllIndentInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_LEFT_INDENT_V").ToLower());
			}
			else {
				SpaceIndentImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_FIRST_LINE_INDENT").ToLower());
				SpaceIndentInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_FIRST_LINE_INDENT").ToLower());
				TabIndentImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_RIGHT_INDENT").ToLower());
				TabIndentInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_RIGHT_INDENT").ToLower());
				AllIndentImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_LEFT_INDENT").ToLower());
				AllIndentInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_LEFT_INDENT").ToLower());
			}

			if(isVertical) {
				LeftUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_LEFT_TAB_V").ToLower());
				LeftUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_LEFT_TAB_V").ToLower());
				RightUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_RIGHT_TAB_V").ToLower());
				RightUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_RIGHT_TAB_V").ToLower());
				CenterUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_CENTER_TAB_V").ToLower());
				CenterUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_CENTER_TAB_V").ToLower());
				DecimalUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_DECIMAL_TAB_V").ToLower());
				DecimalUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_DECIMAL_TAB_V").ToLower());
			}
			else {
				LeftUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_LEFT_TAB").ToLower());
				LeftUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_LEFT_TAB").ToLower());
				RightUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_RIGHT_TAB").ToLower());
				RightUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_RIGHT_TAB").ToLower());
				CenterUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_CENTER_TAB").ToLower());
				CenterUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_CENTER_TAB").ToLower());
				DecimalUserTabInactiveImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_INACTIVE_DECIMAL_TAB").ToLower());
				DecimalUserTabImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_DECIMAL_TAB").ToLower());
			}
		}
	}
}
