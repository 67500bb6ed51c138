/*
 * Builds, tracks and opens application context menus from stored menu definitions and from native
 * Win32 menu handles. Definitions are fetched lazily from Engine.FrameSite.LoadContextMenus into a
 * dictionary keyed by string id. Each Load creates a new menu through the factory or constructor,
 * copies the definition's fields into it and records it in loadedContextMenus; managed menus also
 * get a Closed handler that untracks and disposes them. Integer ids are resolved to string ids
 * through menuMap, which only OnInit fills during Init. The static Append helpers read a native
 * HMENU one item at a time, turn &-mnemonics into Mnemonic values, recurse into submenus, and some
 * of them destroy the handle when done.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Manager
{
	/// <summary>
	/// The context menu manager class.
	/// </summary>
	///
	public class ContextMenuManager : IDisposable
	{
		/// <summary>
		/// Written to MENUITEMINFO.cch before each native item read, so it sets how much caption
		/// text GetMenuItemInfo is asked to return.
		/// </summary>
		private const uint MaxCaptionLength = 30;

		/// <summary>
		/// Definition templates keyed by string id. Load copies fields out of them and never opens
		/// them. Null until ContextMenus is first read, and set back to null by Init and Dispose so
		/// the next read reloads them.
		/// </summary>
		private IDictionary<string, ContextMenu> contextMenus;
		/// <summary>
		/// Menus that were created or filled by this manager and are still tracked. A managed menu
		/// leaves this list when it closes; an unmanaged one stays until Init or Dispose clears the
		/// list.
		/// </summary>
		private List<ContextMenu> loadedContextMenus;
		/// <summary>
		/// Maps integer menu ids to string definition ids. Only OnInit fills it, so the integer
		/// Load and Open overloads return null or false until a subclass adds entries.
		/// </summary>
		private IDictionary<int, string> menuMap;
		private bool disposed;


		/// <summary>
		/// Supplies FrameSite (definitions, commands, font, add-ins) and ImageManager to every load
		/// and native conversion; set to null on Dispose.
		/// </summary>
		private Engine Engine { get; set; }

		/// <summary>
		/// When set, Load and LazyLoad create menus through it instead of new ContextMenu(Engine).
		/// </summary>
		private IContextMenuFactory Factory { get; set; }

		/// <summary>
		/// Lazy accessor: the first read loads the definitions from FrameSite and caches them until
		/// Init or Dispose drops the cache.
		/// </summary>
		private IDictionary<string, ContextMenu> ContextMenus
		{
			get
			{
				if (contextMenus == null)
				{
					contextMenus = Engine.FrameSite.LoadContextMenus();
				}
				return contextMenus;
			}
		}

		/// <summary>
		/// Raised after a managed menu has been untracked, detached from its parent widget and
		/// disposed; the sender is the closed menu.
		/// </summary>
		public event RoutedEventHandler Closed;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContextMenuManager"/> class.
		/// </summary>
		public ContextMenuManager(Engine engine)
		{
			// contextMenus is left null here so the definitions are not loaded until one is first
			// needed.
			this.Engine = engine;
			loadedContextMenus = new List<ContextMenu>();
			menuMap = new Dictionary<int, string>();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Runs at most once because of the disposed flag. Closed is unhooked before the lists are
		/// nulled, so a menu that closes later does not call contextMenu_Closed, which would
		/// otherwise use the null list.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				UnregisterEvent();

				Engine = null;
				Factory = null;

				if (contextMenus != null)
				{
					contextMenus.Clear();
					contextMenus = null;
				}

				if (loadedContextMenus != null)
				{
					loadedContextMenus.Clear();
					loadedContextMenus = null;
				}

				if (menuMap != null)
				{
					menuMap.Clear();
					menuMap = null;
				}
			}

			disposed = true;
		}

		/// <summary>
		/// Removes the handler from every tracked menu. Removing it from an unmanaged menu that
		/// never subscribed has no effect in C#.
		/// </summary>
		private void UnregisterEvent()
		{
			if (loadedContextMenus != null)
			{
				foreach (ContextMenu contextMenu in loadedContextMenus)
				{
					contextMenu.Closed -= contextMenu_Closed;
				}
			}
		}

		/// <summary>
		/// Handles Closed for managed menus in this order: untrack, clear the parent widget's menu,
		/// dispose, then forward the original sender and args to this manager's Closed event.
		/// </summary>
		private void contextMenu_Closed(object sender, RoutedEventArgs e)
		{
			ContextMenu contextMenu = sender as ContextMenu;
			if (contextMenu != null)
			{
				RemoveLoadedContextMenus(contextMenu);
				// Undoes the parent.SetContextMenu call made by the Open overloads that take a
				// parent widget.
				if (contextMenu.Parent != null)
				{
					(contextMenu.Parent as Widget).SetContextMenu(null);
				}
				contextMenu.Dispose();
				contextMenu = null;
				if (Closed != null)
				{
					Closed(sender, e);
				}
			}
		}

		/// <summary>
		/// Resets the manager. Dropping the definition cache makes the next ContextMenus read
		/// reload from FrameSite, and menuMap is emptied before OnInit rebuilds it.
		/// </summary>
		public void Init()
		{
			if (contextMenus != null)
			{
				contextMenus.Clear();
				contextMenus = null;
			}
			loadedContextMenus.Clear();
			menuMap.Clear();
			OnInit(menuMap);
		}

		public void RemoveLoadedContextMenus(ContextMenu menu)
		{
			loadedContextMenus.Remove(menu);
		}

		public void RegisterFactory(IContextMenuFactory factory)
		{
			this.Factory = factory;
		}

		/// <summary>
		/// Subclass hook for adding integer-id to string-id pairs; the base adds nothing.
		/// </summary>
		protected virtual void OnInit(IDictionary<int, string> menuMap)
		{
		}

		/// <summary>
		/// Creates a shell menu that holds only Id and IsManaged and is not tracked yet. Its
		/// definition is copied and it is tracked when it raises Openning. Returns null only when
		/// the factory returns null.
		/// </summary>
		public ContextMenu LazyLoad(string id, bool isManaged = true)
		{
			ContextMenu menu = null;
			if (this.Factory != null)
			{
				menu = this.Factory.Create(id);
			}
			else
			{
				menu = new ContextMenu(Engine);
			}
			if (menu == null)
			{
				return null;
			}

			menu.Id = id;
			menu.IsManaged = isManaged;

			menu.Openning += new RoutedEventHandler(contextMenu_Openning);
			return menu;
		}

		/// <summary>
		/// Runs when a LazyLoad menu first opens and copies the definition with the same Id into
		/// it. IsManaged is replaced by the definition's value, so the flag given to LazyLoad only
		/// holds until this point.
		/// </summary>
		private void contextMenu_Openning(object sender, RoutedEventArgs e)
		{
			ContextMenu contextMenu = null;
			ContextMenu menu = sender as ContextMenu;
			if (menu == null)
			{
				return;
			}
			ContextMenus.TryGetValue(menu.Id, out contextMenu);
			menu.ContainerType = contextMenu.ContainerType;
			menu.LazyViewCreater = contextMenu.LazyViewCreater;
			menu.XmlText = contextMenu.XmlText;
			menu.IsManaged = contextMenu.IsManaged;
			// The font is set only when FrameSite has one, so a null current font keeps the menu's
			// own font.
			if (Engine.FrameSite.CurrentFontFamily != null)
			{
				menu.FontFamily = Engine.FrameSite.CurrentFontFamily;
			}
			if (menu.IsManaged)
			{
				menu.Closed += new RoutedEventHandler(contextMenu_Closed);
			}

			this.loadedContextMenus.Add(menu);

			// Unhooks itself so the copy runs once per menu. A new delegate instance still removes
			// the handler because delegates compare by target and method.
			menu.Openning -= new RoutedEventHandler(contextMenu_Openning);
		}

		/// <summary>
		/// Loads the specified id.
		/// </summary>
		public ContextMenu Load(string id, bool isManaged = true)
		{
			// Returns null when the id has no definition. Otherwise it creates a fresh instance
			// and copies the definition fields into it.
			ContextMenu contextMenu = null;
			ContextMenus.TryGetValue(id, out contextMenu);
			if (contextMenu == null)
			{
				return null;
			}

			ContextMenu menu;
			if (Factory != null)
			{
				menu = Factory.Create(id);
			}
			else
			{
				menu = new ContextMenu(Engine);
			}
			menu.Id = id;
			menu.ContainerType = contextMenu.ContainerType;
			menu.LazyViewCreater = contextMenu.LazyViewCreater;
			menu.XmlText = contextMenu.XmlText;
			menu.IsManaged = isManaged;
			if (Engine.FrameSite.CurrentFontFamily != null)
			{
				menu.FontFamily = Engine.FrameSite.CurrentFontFamily;
			}

			if (isManaged)
			{
				menu.Closed += new RoutedEventHandler(contextMenu_Closed);
			}

			// When add-ins contribute nodes to this menu id, the items are first built from
			// XmlText so they can be checked for add-in adapters.
			var menuNodes = Engine.FrameSite.AddinManager.GetContextMenuNodes(id);

			if (menuNodes != null)
			{
				if (!string.IsNullOrEmpty(menu.XmlText))
				{
					menu.CreateMenu();
				}
				int count = 0;
				// MoveIndexList is consumed in order, and count advances only on a match. For
				// example, with [2,5] and add-in items at 2, 3 and 5, items 2 and 5 get
				// MoveToBottom. Entries must therefore ascend and point at add-in items, or the
				// later entries are never reached.
				for (int i = 0; i < menu.Items.Count; i++)
				{
					// && binds tighter than ||, so this matches a WidgetMenuItem whose widget has
					// an adapter, or any item that has its own adapter.
					if (menu.Items[i] is WidgetMenuItem && ((WidgetMenuItem)menu.Items[i]).Widget.AddinAdapter != null
						|| menu.Items[i].AddinAdapter != null)
					{
						if (count < Engine.FrameSite.AddinManager.MoveIndexList.Count && i == Engine.FrameSite.AddinManager.MoveIndexList[count])
						{
							menu.Items[i].MoveToBottom = true;
							count++;
						}
					}
				}
			}

			// Unmanaged menus are tracked too, and no Closed handler removes them.
			this.loadedContextMenus.Add(menu);

			return menu;
		}

		/// <summary>
		/// Fills a menu the caller already owns from the definition for id, and does nothing when
		/// there is none. Id is not set here, and FontFamily is assigned even when the current font
		/// is null.
		/// </summary>
		public void Load(ContextMenu contextMenu, string id, bool isManaged = true)
		{
			ContextMenu context = null;
			ContextMenus.TryGetValue(id, out context);
			if (context == null)
			{
				return;
			}

			contextMenu.ContainerType = context.ContainerType;
			contextMenu.LazyViewCreater = context.LazyViewCreater;
			contextMenu.XmlText = context.XmlText;
			contextMenu.FontFamily = Engine.FrameSite.CurrentFontFamily;
			contextMenu.IsManaged = isManaged;
			if (isManaged)
			{
				contextMenu.Closed += new RoutedEventHandler(contextMenu_Closed);
			}
			this.loadedContextMenus.Add(contextMenu);
		}

		/// <summary>
		/// Loads the context menu for the corresponding menu id.
		/// </summary>
		public ContextMenu Load(int id, ulong style, IntPtr? hMenu)
		{
			// Resolves the integer id through menuMap and then loads a managed menu. When either
			// step fails, null is returned and hMenu is left as it is.
			string menuId;
			if (!menuMap.TryGetValue(id, out menuId))
			{
				return null;
			}

			ContextMenu menu = this.Load(menuId);
			if (menu == null)
			{
				return null;
			}

			if (hMenu.HasValue && hMenu.Value != IntPtr.Zero)
			{
				// Append destroys hMenu, so the caller must not use the handle once a menu is
				// returned.
				Append(Engine, menu, hMenu.Value);
			}

			// Subclasses see the merged menu together with the raw id and style before any Open
			// overload shows it.
			OnModify(menu, id, style);
			return menu;
		}

		/// <summary>
		/// 지정한 UI Views.ContextMenu를 Open 처리
		/// </summary>
		public bool Open(ContextMenu contextMenu)
		{
			if (contextMenu != null)
			{
				contextMenu.IsOpen = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 지정한 UI와 지정한 Widget에 소속된 UI Views.ContextMenu를 Open 처리
		/// </summary>
		public bool Open(ContextMenu contextMenu, Widget parent, Widget commandTarget)
		{
			// Only attaches the menu to the parent widget and the command target; IsOpen is not
			// set, so showing it is left to the widget.
			if (contextMenu != null)
			{
				if (parent != null)
				{
					contextMenu.Parent = parent;
					parent.SetContextMenu(contextMenu);
				}

				if (commandTarget != null)
				{
					contextMenu.CommandTarget = commandTarget;
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Opens the context menu for the corresponding identifier at the specified widget.
		/// </summary>
		public bool Open(string id, Widget parent, Widget commandTarget, bool isManaged = true)
		{
			// Loads a fresh menu, then attaches it the same way as the overload above.
			ContextMenu menu = this.Load(id, isManaged);
			if (menu != null)
			{
				if (parent != null)
				{
					menu.Parent = parent;
					parent.SetContextMenu(menu);
				}

				if (commandTarget != null)
				{
					menu.CommandTarget = commandTarget;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Loads a managed menu by string id and opens it at once.
		/// </summary>
		public bool Open(string id)
		{
			ContextMenu menu = this.Load(id);
			if (menu != null)
			{
				menu.IsOpen = true;
				return true;
			}
			return false;
		}

		public bool Open(int id, int x = 0, int y = 0, ulong style = 0, IntPtr? hMenu = null)
		{
			// Loads through menuMap, merges hMenu when given, and opens the menu. Returns false
			// when the id has no mapping or definition.
			ContextMenu menu = this.Load(id, style, hMenu);
			if (menu == null)
			{
				return false;
			}
			return this.Open(menu);
		}

		public bool Open(int id, PlacementMode placementMode, int x = 0, int y = 0, ulong style = 0, IntPtr? hMenu = null)
		{
			ContextMenu menu = this.Load(id, style, hMenu);
			if (menu == null)
			{
				return false;
			}
			// Offsets and placement are set before IsOpen, so the popup opens at the requested
			// spot.
			menu.VerticalOffset = y;
			menu.HorizontalOffset = x;
			menu.Placement = placementMode;
			return this.Open(menu);
		}

		public bool Open(int id, Rect rect, ulong style = 0, IntPtr? hMenu = null, IContextMenuData tag = null)
		{
			ContextMenu menu = this.Load(id, style, hMenu);
			if (menu == null)
			{
				return false;
			}
			// The tag travels with the menu, and the popup is placed directly below rect on the
			// underlying implementation.
			menu.Tag = tag;
			menu.GetImpl().Placement = PlacementMode.Bottom;
			menu.GetImpl().PlacementRectangle = rect;
			return this.Open(menu);
		}

		/// <summary>
		/// Subclass hook called by the integer Load after the native merge; the base does nothing.
		/// </summary>
		protected virtual void OnModify(ContextMenu menu, int id, ulong style)
		{
		}

		/// <summary>
		/// Appends the specified menu.
		/// 
		/// ALERT!!! : DestroyMenu will be executed in the process internally.
		/// </summary>
		public static void Append(Engine engine, ContextMenu menu, IntPtr hMenu)
		{
			if (engine == null || menu == null || hMenu == IntPtr.Zero)
			{
				return;
			}

			// Insertion point for command items. It stays -1 until the first command item matches
			// an existing item by command name, and from then on each command item goes right
			// after the previous one.
			int index = -1;
			for (int i = 0; i < NativeMethods.GetMenuItemCount(hMenu); i++)
			{
				// A 60-byte unmanaged buffer backs each item's MENUITEMINFO and is freed after a
				// successful read.
				IntPtr buffer = Marshal.AllocHGlobal(60);
				MENUITEMINFO info = new MENUITEMINFO(buffer);
				info.fMask = MenuItemInfoMask.TYPE;
				info.cch = MaxCaptionLength;
				if (NativeMethods.GetMenuItemInfo(hMenu, i, true, info))
				{
					switch ((MenuItemType)info.fType)
					{
						case MenuItemType.String:
							{
								string caption = info.GetCaption();
								string mnemonic = null;

								var commandId = (int)NativeMethods.GetMenuItemID(hMenu, i);
								var command = engine.FrameSite.GetCommand(commandId);

								// Captions of two characters or fewer keep their & markers.
								if (!string.IsNullOrEmpty(caption) && caption.Length > 2)
								{
									// A bracketed mnemonic is dropped from the caption entirely.
									// For example, "Open(&O)" becomes "Open" with mnemonic "O".
									var search = Regex.Match(caption, @"[(][&][a-zA-Z0-9][)]");
									if (search.Success)
									{
										if (mnemonic == null)
										{
											mnemonic = search.Value.Substring(2, 1);
										}
										caption = caption.Replace(search.Value, "");
									}
									else
									{
										// A bare & marker is removed but its letter is kept. For
										// example, "&Save" becomes "Save" with mnemonic "S".
										search = Regex.Match(caption, @"[&][a-zA-Z0-9]");
										if (search.Success)
										{
											if (mnemonic == null)
											{
												mnemonic = search.Value.Substring(1, 1);
											}
											caption = caption.Replace(search.Value, mnemonic);
										}
									}
								}

								// GetMenuItemID returns -1 for an item that opens a submenu, and
								// unknown ids have no command. Both cases become plain caption
								// items whose submenu, if any, is appended recursively.
								if (commandId < 0 || command == null)
								{
									MenuItemBase menuitem = menu.Add(caption, string.Empty, null);
									if (menuitem != null)
									{
										if (!string.IsNullOrEmpty(mnemonic))
										{
											menuitem.Mnemonic = mnemonic;
										}

										IntPtr submenu = NativeMethods.GetSubMenu(hMenu, i);
										if (submenu != IntPtr.Zero)
										{
											AppendSubMenu(engine, menuitem, submenu);
										}
									}
								}
								else
								{
									if (!string.IsNullOrEmpty(caption))
									{
										// A leading character 0x2A ('*') is stripped from command
										// captions.
										if (caption[0] == 0x2A)
										{
											caption = caption.Remove(0, 1);
										}
									}
									else
									{
										// An empty native caption falls back to the command's own
										// caption.
										caption = command.Caption;
									}

									Image smallImage = null;
									if (!string.IsNullOrEmpty(command.SmallImage))
									{
										smallImage = engine.ImageManager.GetImage(command.SmallImage);
									}

									MenuItemBase menuitem = null;
									// Example: existing items [Cut, Copy, Paste] and native items
									// [Copy, X]. Copy is found at index 1, removed and reinserted
									// there, and X is inserted at 2. Plain items and separators
									// are always appended at the end.
									if (index == -1)
									{
										index = menu.FindIndexByCommandName(command.Name);
										if (index != -1)
										{
											menu.RemoveAt(index);
											menuitem = menu.Insert(index, caption, command.Name, smallImage);
										}
										else
										{
											menuitem = menu.Add(caption, command.Name, smallImage);
										}
									}
									else
									{
										menuitem = menu.Insert(++index, caption, command.Name, smallImage);
									}

									if (menuitem != null && !string.IsNullOrEmpty(mnemonic))
									{
										menuitem.Mnemonic = mnemonic;
									}
								}
							}
							break;
						case MenuItemType.Separator:
							{
								// Separators are always appended, whatever the current insertion
								// index.
								Separator s = Separator.Create(engine, false);
								menu.Add(s);
							}
							break;
					}

					info.Dispose();
					Marshal.FreeHGlobal(buffer);
				}
			}
			// DestroyMenu also destroys the submenus, which is why AppendSubMenu leaves its
			// handles alone.
			NativeMethods.DestroyMenu(hMenu);
		}

		/// <summary>
		/// Appends the specified menu item.
		/// </summary>
		public static void AppendSubMenu(Engine engine, MenuItemBase menuitem, IntPtr hMenu)
		{
			// Same caption and mnemonic handling as Append, but every item is appended under
			// menuitem with no match by command name. The handle is not destroyed because the
			// caller's DestroyMenu on the parent covers it.
			if (engine == null || menuitem == null || hMenu == IntPtr.Zero)
			{
				return;
			}

			// One buffer and one MENUITEMINFO are reused for every item and released after the
			// loop.
			IntPtr buffer = Marshal.AllocHGlobal(60);
			MENUITEMINFO info = new MENUITEMINFO(buffer);
			for (int i = 0; i < NativeMethods.GetMenuItemCount(hMenu); i++)
			{
				info.fMask = MenuItemInfoMask.TYPE;
				info.cch = MaxCaptionLength;
				if (NativeMethods.GetMenuItemInfo(hMenu, i, true, info))
				{
					switch ((MenuItemType)info.fType)
					{
						case MenuItemType.String:
							{
								string caption = info.GetCaption();
								string mnemonic = null;

								if (!string.IsNullOrEmpty(caption) && caption.Length > 2)
								{
									var search = Regex.Match(caption, @"[(][&][a-zA-Z0-9][)]");
									if (search.Success)
									{
										if (mnemonic == null)
										{
											mnemonic = search.Value.Substring(2, 1);
										}
										caption = caption.Replace(search.Value, "");
									}
									else
									{
										search = Regex.Match(caption, @"[&][a-zA-Z0-9]");
										if (search.Success)
										{
											if (mnemonic == null)
											{
												mnemonic = search.Value.Substring(1, 1);
											}
											caption = caption.Replace(search.Value, mnemonic);
										}
									}
								}

								var commandId = (int)NativeMethods.GetMenuItemID(hMenu, i);
								var command = engine.FrameSite.GetCommand(commandId);

								if (commandId < 0 || command == null)
								{
									var subMenuItem = menuitem.Add(caption, string.Empty);
									if (subMenuItem != null)
									{
										if (!string.IsNullOrEmpty(mnemonic))
										{
											subMenuItem.Mnemonic = mnemonic;
										}

										IntPtr submenu = NativeMethods.GetSubMenu(hMenu, i);
										if (submenu != IntPtr.Zero)
										{
											AppendSubMenu(engine, subMenuItem, submenu);
										}
									}
								}
								else
								{
									if (!string.IsNullOrEmpty(caption))
									{
										if (caption[0] == 0x2A)
										{
											caption = caption.Remove(0, 1);
										}
									}
									else
									{
										caption = command.Caption;
									}

									Image smallImage = null;
									if (!string.IsNullOrEmpty(command.SmallImage))
									{
										smallImage = engine.ImageManager.GetImage(command.SmallImage);
									}

									var subMenuItem = menuitem.Add(caption, command.Name, smallImage);

									if (subMenuItem != null && !string.IsNullOrEmpty(mnemonic))
									{
										subMenuItem.Mnemonic = mnemonic;
									}
								}
							}
							break;
						case MenuItemType.Separator:
							{
								Separator s = Separator.Create(engine, false);
								menuitem.Add(s);
							}
							break;
					}
				}
			}
			info.Dispose();
			Marshal.FreeHGlobal(buffer);
		}

		/// <summary>
		/// Appends the specified menu.
		/// 
		/// ALERT!!! : DestroyMenu will be executed in the process internally.
		/// </summary>
		public static void AppendSystemHMENU(Engine engine, ContextMenu menu, IntPtr hMenu, EventHandler handler)
		{
			// Converts a system-style native menu into Button items that raise handler. It asks
			// for state, id, submenu, bitmap, string and type, so item bitmaps become images.
			if (engine == null || menu == null || hMenu == IntPtr.Zero || handler == null)
			{
				return;
			}

			IntPtr buffer = Marshal.AllocHGlobal(60);
			MENUITEMINFO info = new MENUITEMINFO(buffer);
			for (int i = 0; i < NativeMethods.GetMenuItemCount(hMenu); i++)
			{
				info.fMask = MenuItemInfoMask.STATE | MenuItemInfoMask.ID | MenuItemInfoMask.SUBMENU | MenuItemInfoMask.CHECKMARKS | MenuItemInfoMask.DATA | MenuItemInfoMask.STRING | MenuItemInfoMask.BITMAP | MenuItemInfoMask.FTYPE;
				info.cch = MaxCaptionLength;
				NativeMethods.GetMenuItemInfo(hMenu, i, true, info);
				switch ((MenuItemType)info.fType)
				{
					case MenuItemType.String:
						{
							string caption = info.GetCaption();
							int commandId = (int)NativeMethods.GetMenuItemID(hMenu, i);

							Image image = null;
							if (info.hbmpItem != IntPtr.Zero)
							{
								image = Image.CreateFromSystemHBitmap(engine, info.hbmpItem);
							}

							Button button = Button.Create(engine);

							// A "..." in the caption is removed and shown through IsElipsis
							// instead. For example, "Move..." becomes "Move". Ampersands are left
							// as they are.
							Match elipsis = Regex.Match(caption, @"[.][.][.]");
							if (elipsis.Success)
							{
								caption = caption.Replace(elipsis.Value, "");
								button.IsElipsis = true;
							}

							button.Caption = caption;
							button.Image = image;
							// Items that open a submenu report id -1 and do not raise handler.
							if (commandId != -1)
							{
								button.Commanding += handler;
							}

							MenuItemBase menuitem = menu.Add(button);
							if (menuitem != null)
							{
								// The native command id is stored in the item's Tag so handler can
								// tell which native command was chosen.
								menuitem.Tag = new ContextMenuSystemMenuItemInfo(commandId);
								IntPtr submenu = NativeMethods.GetSubMenu(hMenu, i);
								if (submenu != IntPtr.Zero)
								{
									AppendSubMenuSystemHMENU(engine, menuitem, submenu, handler);
								}
							}
						}
						break;
					case MenuItemType.Separator:
						{
							Separator s = Separator.Create(engine, false);
							menu.Add(s);
						}
						break;
				}
			}
			info.Dispose();
			Marshal.FreeHGlobal(buffer);

			// Destroys the top-level handle, which also destroys the submenus read below it.
			NativeMethods.DestroyMenu(hMenu);
		}

		/// <summary>
		/// Appends the specified menu item.
		/// </summary>
		public static void AppendSubMenuSystemHMENU(Engine engine, MenuItemBase menuitem, IntPtr hMenu, EventHandler handler)
		{
			// Unlike the top-level version, it reads only the type, so no images are made, and
			// every string item raises handler, including submenu headers.
			if (engine == null || menuitem == null || hMenu == IntPtr.Zero || handler == null)
			{
				return;
			}

			IntPtr buffer = Marshal.AllocHGlobal(60);
			for (int i = 0; i < NativeMethods.GetMenuItemCount(hMenu); i++)
			{
				// Each item gets a new MENUITEMINFO over the shared buffer, and that wrapper is
				// disposed at the end of the iteration.
				MENUITEMINFO info = new MENUITEMINFO(buffer);
				info.fMask = MenuItemInfoMask.TYPE;
				info.cch = MaxCaptionLength;
				NativeMethods.GetMenuItemInfo(hMenu, i, true, info);
				switch ((MenuItemType)info.fType)
				{
					case MenuItemType.String:
						{	
							string caption = info.GetCaption();
							int commandId = (int)NativeMethods.GetMenuItemID(hMenu, i);

							Button button = Button.Create(engine);
							button.Caption = caption;
							button.Commanding += handler;

							MenuItemBase subMenuItem = menuitem.Add(button);
							if (subMenuItem != null)
							{
								subMenuItem.Tag = new ContextMenuSystemMenuItemInfo(commandId);
								IntPtr submenu = NativeMethods.GetSubMenu(hMenu, i);
								if (submenu != IntPtr.Zero)
								{
									AppendSubMenuSystemHMENU(engine, subMenuItem, submenu, handler);
								}
							}
						}
						break;
					case MenuItemType.Separator:
						{
							Separator s = Separator.Create(engine, false);
							menuitem.Add(s);
						}
						break;
				}
				info.Dispose();
			}
			Marshal.FreeHGlobal(buffer);
		}

		/// <summary>
		/// Replaces the specified menu.
		/// 
		/// ALERT!!! : DestroyMenu will be executed in the process internally.
		/// </summary>
		public static bool ReplaceMenu(Engine engine, MenuItemBase menu, IntPtr hMenu)
		{
			// Rewrites the existing item in place from a native menu that holds exactly one item.
			// Returns false, without destroying hMenu, for a bad argument or any other count.
			if (engine == null || menu == null || hMenu == IntPtr.Zero)
			{
				return false;
			}

			if (NativeMethods.GetMenuItemCount(hMenu) != 1)
			{
				return false;
			}

			IntPtr buffer = Marshal.AllocHGlobal(60);
			MENUITEMINFO info = new MENUITEMINFO(buffer);
			info.fMask = MenuItemInfoMask.TYPE;
			info.cch = MaxCaptionLength;
			if (NativeMethods.GetMenuItemInfo(hMenu, 0, true, info))
			{
				switch ((MenuItemType)info.fType)
				{
					case MenuItemType.String:
						{
							string caption = info.GetCaption();
							string mnemonic = null;

							int commandId = (int)NativeMethods.GetMenuItemID(hMenu, 0);
							var command = engine.FrameSite.GetCommand(commandId);

							if (!string.IsNullOrEmpty(caption) && caption.Length > 2)
							{
								var search = Regex.Match(caption, @"[(][&][a-zA-Z0-9][)]");
								if (search.Success)
								{
									if (mnemonic == null)
									{
										mnemonic = search.Value.Substring(2, 1);
									}
									caption = caption.Replace(search.Value, "");
								}
								else
								{
									search = Regex.Match(caption, @"[&][a-zA-Z0-9]");
									if (search.Success)
									{
										if (mnemonic == null)
										{
											mnemonic = search.Value.Substring(1, 1);
										}
										caption = caption.Replace(search.Value, mnemonic);
									}
								}
							}

							// Without a command, the item keeps only its caption and mnemonic and
							// gets the native submenu's entries as children.
							if (commandId < 0 || command == null)
							{
								menu.Caption = caption;
								if (!string.IsNullOrEmpty(mnemonic))
								{
									menu.Mnemonic = mnemonic;
								}

								IntPtr submenu = NativeMethods.GetSubMenu(hMenu, 0);
								if (submenu != IntPtr.Zero)
								{
									AppendSubMenu(engine, menu, submenu);
								}
							}
							else
							{
								if (!string.IsNullOrEmpty(caption))
								{
									if (caption[0] == 0x2A)
									{
										caption = caption.Remove(0, 1);
									}
								}
								else
								{
									caption = command.Caption;
								}

								if (!string.IsNullOrEmpty(command.SmallImage))
								{
									engine.ImageManager.GetImage(command.SmallImage);
								}

								// With a command, the item takes the cleaned caption and a
								// reference to that command.
								menu.Caption = caption;
								menu.CommandRef = command;

								if (!string.IsNullOrEmpty(mnemonic))
								{
									menu.Mnemonic = mnemonic;
								}
							}
						}
						break;
					case MenuItemType.Separator:
						{
							// A lone separator cannot replace an item, so false is returned here
							// before the handle is destroyed.
							return false;
						}
				}

			}
			info.Dispose();
			Marshal.FreeHGlobal(buffer);

			// Reached whenever the single item was not a separator, including when GetMenuItemInfo
			// fails, so true means hMenu has been destroyed.
			NativeMethods.DestroyMenu(hMenu);

			return true;
		}

		/// <summary>
		/// 메뉴에 UI 방향성 설정을 적용한다.
		/// </summary>
		/// <param name="useRtl"></param>
		public void UseRtlLayout(bool useRtl)
		{
			// Sets the direction on the definition objects, loading them first if needed; menus
			// already created from them are not touched by this loop.
			foreach (ContextMenu menu in ContextMenus.Values)
			{
				menu.FlowDirection = (useRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight);
			}
		}

		/// <summary>
		/// 그럴 일은 없겠지만 컨텍스트 메뉴를 비 활성화 한다.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="isEnabled"></param>
		public void SetIsEnabled(Views.View view, bool isEnabled)
		{
			// Uses WPF ContextMenuService on the view's native element, which enables or disables
			// that element's context menu.
			System.Windows.Controls.ContextMenuService.SetIsEnabled(view.GetNativeImpl(), isEnabled);
		}

		/// <summary>
		/// 컨텍스트 메뉴가 동작중인지의 여부를 확인
		/// </summary>
		/// <param name="isCheckedClosedEvent"></param>
		public bool IsOpenedContextMenu(bool isCheckedClosedEvent = false)
		{
			// Only tracked menus are checked. With isCheckedClosedEvent, a menu whose IsOpen is
			// false but whose IsClosed is still false also counts as open.
			foreach (ContextMenu contextMenu in loadedContextMenus)
			{
				if (contextMenu != null)
				{
					if (contextMenu.IsOpen == true)
					{
						return true;
					}
					if (isCheckedClosedEvent && contextMenu.IsClosed == false)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 컨텍스트 메뉴에 대한 글꼴 정보 갱신
		/// </summary>
		/// <param name="fontFamily"></param>
		public void SetFontFamily(FontFamily fontFamily)
		{
			// Only tracked menus are changed. Menus loaded later take FrameSite.CurrentFontFamily
			// instead.
			foreach (ContextMenu contextMenu in loadedContextMenus)
			{
				if (contextMenu != null)
				{
					contextMenu.FontFamily = fontFamily;
				}
			}
		}

		/// <summary>
		/// Update문을 호출하여 활성화된 컨텍스트 메뉴의 갱신
		/// </summary>
		/// <param name="flag"></param>
		public void Update(int flag)
		{
			// The flag is passed only to tracked menus that are open at the moment.
			foreach (ContextMenu contextMenu in loadedContextMenus)
			{
				if (contextMenu != null)
				{
					if (contextMenu.IsOpen)
					{
						contextMenu.Update(flag);
					}
				}
			}
		}
	}
}
