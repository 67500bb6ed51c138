/*
 * Turns a ShortcutMap XML element into a ShortCutMap. The map loader checks the element, reads the
 * caption and mode, and hands each child to ShortCutLoader, which builds a ShortCut from the
 * child's attributes using the map's mode.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
	internal sealed class ShortCutMapLoader : Loader
	{
		private ShortCutLoader shortCutLoader;
		public ShortCutMapLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
			this.shortCutLoader = new ShortCutLoader(this.FrameEngine);
		}

		public Talretec.Controls.ShortCutMap Load(System.Xml.XmlNode node)
		{
			if ((node == null) || (Talretec.Frame.UxXml.ElementName.ShortcutMap != node.Name))
			{
				return null;
			}

			String caption = null;
			// A failure while reading the caption is ignored. The caption stays null and the map
			// keeps its own caption.
			try
			{
				caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], ContainerType.None, null);
			}
			catch (Exception)
			{

			}

			Talretec.Controls.ShortCutMode shortcutMode =
			Loader.ConvertShortCutMode(node.Attributes[Talretec.Frame.UxXml.AttributeName.ShortcutMode]);
			// A map in Default mode yields no map at all, so callers get null just as for a wrong
			// element.
			if (Talretec.Controls.ShortCutMode.Default == shortcutMode)
			{
				return null;
			}

			Talretec.Controls.ShortCutMap ret = new ShortCutMap(shortcutMode);
			if (caption != null)
				ret.Caption = caption;

			if (node.HasChildNodes)
			{
				foreach (System.Xml.XmlNode child in node.ChildNodes)
				{
					// Children marked Remove or Modify are left out. The attribute value must
					// match the enum name exactly, because the comparison is ordinal.
					if (child.Attributes[Talretec.Frame.UxXml.AttributeName.ChangeType] != null)
					{
						if (child.Attributes[Talretec.Frame.UxXml.AttributeName.ChangeType].Value == Talretec.Controls.ShortCutChangeType.Remove.ToString())
						{
							continue;
						}
						if (child.Attributes[Talretec.Frame.UxXml.AttributeName.ChangeType].Value == Talretec.Controls.ShortCutChangeType.Modify.ToString())
						{
							continue;
						}
					}

					// Each shortcut takes the map's mode. A child that is not a Shortcut element
					// comes back as null and is still passed to Add.
					var shortCut = this.shortCutLoader.Load(shortcutMode, child);

					ret.Add(shortCut);
				}
			}
			return ret;
		}
	}

	internal sealed class ShortCutLoader : Loader
	{
		public ShortCutLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public Talretec.Controls.ShortCut Load(ShortCutMode mode, System.Xml.XmlNode node)
		{
			if ((node == null) || (Talretec.Frame.UxXml.ElementName.Shortcut != node.Name))
			{
				return null;
			}

			var command = Loader.ConvertString(node.Attributes[Talretec.Frame.UxXml.AttributeName.Command]);
			var modifiers = Loader.ConvertModifiers(node.Attributes[Talretec.Frame.UxXml.AttributeName.Modifiers]);
			// Key attributes are resolved through the frame engine's UxXmlLoader, while command
			// and modifiers are converted without it.
			var prevKey = Loader.ConvertKey(node.Attributes[Talretec.Frame.UxXml.AttributeName.PrevKey], this.FrameEngine.UxXmlLoader);
			var nextKey = Loader.ConvertKey(node.Attributes[Talretec.Frame.UxXml.AttributeName.NextKey], this.FrameEngine.UxXmlLoader);

			return new Talretec.Controls.ShortCut(mode, command, modifiers, prevKey, nextKey);
		}
	}
}
