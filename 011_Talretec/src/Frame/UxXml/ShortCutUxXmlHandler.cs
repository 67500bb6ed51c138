/*
 * Edits an in-memory XML document of keyboard shortcut maps. Each shortcutmap element is keyed by
 * a lowercase mode name and holds shortcut elements with a command and optional modifier,
 * first-key and second-key attributes. A custom-mode map holds change records marked Add, Remove
 * or Modify, with the original mode and, for Modify, the original keys. Add, Remove and Modify
 * rewrite a mode map and the custom map together and set IsModified. Save writes a copy with the
 * non-custom maps stripped, and ApplyCustomShortCut replays another handler's records through the
 * same operations. Most XPath strings are built in the shared xPathBuilder, which each method
 * clears before formatting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Frame.Loader;

namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// All edits change the inherited Doc in place; only Save writes anything out.
    /// </summary>
    internal sealed class ShortCutUxXmlHandler : UxXmlHandler
    {
        #region Constructors

        public ShortCutUxXmlHandler(FrameEngine engine)
            : base(engine)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Scans every shortcut element in the document, including custom-map records, and loads
        /// each one with shortCut's mode rather than its own map's mode. A binding is a clash when
        /// Matches accepts shortCut itself, or shortCut's modifiers and first key with Key.None as
        /// the second key.
        /// </summary>
        public List<ShortCut> GetConflictedShortCuts(ShortCut shortCut)
        {
            List<ShortCut> result = new List<ShortCut>();
            XmlNodeList list = Doc.SelectNodes(UxXmlDef.RootPrefix + ElementName.Shortcut, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (list != null && list.Count > 0)
            {
                foreach (XmlNode node in list)
                {
                    if (node.Attributes[AttributeName.ChangeType] != null)
                    {
                        // Records of removed bindings are skipped, so a deleted shortcut no longer
                        // reports a clash.
                        if (node.Attributes[AttributeName.ChangeType].Value == ShortCutChangeType.Remove.ToString())
                        {
                            continue;
                        }
                    }
                    ShortCut boundShortCut = engine.FrameSite.LoadShortCut(shortCut.Mode, node);
                    if (shortCut != null)
                    {
                        if (boundShortCut.Matches(shortCut.Modifiers, shortCut.PrevKey, Key.None) || boundShortCut.Matches(shortCut))
                        {
                            result.Add(boundShortCut);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns (caption, shortcut) pairs for every live binding of commandName, taken from maps
        /// that have a mode and either a caption attribute or the AttributeValue.Custom mode.
        /// Returns null when the document has no maps at all, but an empty list when maps exist and
        /// none bind the command.
        /// </summary>
        public List<KeyValuePair<string, ShortCut>> GetMappingShortCuts(string commandName)
        {
            XmlNodeList list = Doc.SelectNodes(UxXmlDef.RootPrefix + ElementName.ShortcutMap, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (list == null || list.Count <= 0)
            {
                return null;
            }
            List<KeyValuePair<string, ShortCut>> result = new List<KeyValuePair<string, ShortCut>>();

            string mode = null;
            foreach (XmlNode mapNode in list)
            {
                xPathBuilder.Clear();
                xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']",
                    UxXmlDef.Prefix, ElementName.Shortcut, AttributeName.Command, commandName);
                XmlNodeList nodes = mapNode.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
                // A map with a missing or empty mode attribute is skipped entirely.
                mode = mapNode.Attributes[AttributeName.ShortcutMode] != null ? mapNode.Attributes[AttributeName.ShortcutMode].Value : null;

                if (!string.IsNullOrEmpty(mode))
                {
                    if (mapNode.Attributes[AttributeName.Caption] != null || mode == AttributeValue.Custom)
                    {
                        ShortCutMode curShortCutMode = Talretec.Frame.Loader.Loader.ConvertShortCutMode(mapNode.Attributes[AttributeName.ShortcutMode]);
                        string caption = GetCaption(mapNode, mapNode.Attributes[AttributeName.Caption], ContainerType.None, null);
                        // A map without a usable caption falls back to its mode's enum name,
                        // except in custom mode, where the caption may stay empty.
                        if (string.IsNullOrEmpty(caption) && curShortCutMode != ShortCutMode.Custom)
                        {
                            caption = curShortCutMode.ToString();
                        }


                        if (nodes != null && nodes.Count > 0)
                        {
                            foreach (XmlNode node in nodes)
                            {
                                if (node.Attributes[AttributeName.ChangeType] != null)
                                {
                                    string changeType = node.Attributes[AttributeName.ChangeType].Value;
                                    // Remove records describe deleted bindings, so they are not
                                    // returned as mappings.
                                    if (changeType == ShortCutChangeType.Remove.ToString())
                                    {
                                        continue;
                                    }
                                }

                                ShortCut boundShortCut = engine.FrameSite.LoadShortCut(curShortCutMode, node);
                                if (boundShortCut != null)
                                {
                                    result.Add(new KeyValuePair<string, ShortCut>(caption, boundShortCut));
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Binds newShortCut and records the change. It returns false when the exact binding
        /// already exists and no pending Remove record covers it. Otherwise it first tries to fill
        /// an empty placeholder entry for the command, then makes sure the mode map exists and
        /// writes a record: ModifyCustomShortCut undoes an earlier removal, and AddCustomShortCut
        /// is used in any other case. SelectShortCut and FindCustomShortCut use newShortCut.Mode,
        /// while the map lookup uses the mode argument.
        /// </summary>
        public bool Add(ShortCutMode mode, ShortCut newShortCut)
        {
            // SelectShortCut returns null on zero or several matches, so only a single exact
            // existing element blocks the add.
            if (SelectShortCut(newShortCut) != null && FindCustomShortCut(newShortCut, ShortCutChangeType.Remove) == null)
            {
                return false;
            }

            //remove, add same shortcut
            XmlNodeList list = SelectShortCuts(mode, newShortCut.CommandName);
            if (list.Count > 0)
            {
                foreach (XmlNode node in list)
                {
                    ShortCut boundShortCut = engine.FrameSite.LoadShortCut(mode, node);
                    // A placeholder has all three key attributes present but loads with no keys.
                    // It is filled in place, and no record goes to the custom map.
                    if (boundShortCut.Modifiers == ModifierKeys.None && boundShortCut.PrevKey == Key.None &&
                        boundShortCut.NextKey == Key.None &&
                        node.Attributes[AttributeName.Modifiers] != null &&
                        node.Attributes[AttributeName.PrevKey] != null && node.Attributes[AttributeName.NextKey] != null)
                    {
                        node.Attributes[AttributeName.Modifiers].Value = newShortCut.Modifiers.ToShortCutUxXmlValue();
                        node.Attributes[AttributeName.PrevKey].Value = newShortCut.PrevKey.ToShortCutUxXmlValue();
                        node.Attributes[AttributeName.NextKey].Value = newShortCut.NextKey.ToShortCutUxXmlValue();

                        IsModified = true;
                        return true;
                    }
                }
            }

            // default shortcutmap node
            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']",
                UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, mode.ToString().ToLower());
            XmlNode shortCutMapNode = Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
            // A missing mode map is created under the root. With no root element nothing is
            // created and Add returns false.
            if (shortCutMapNode == null)
            {
                if (Doc.DocumentElement != null)
                {
                    shortCutMapNode = Doc.DocumentElement.AppendChild(
                        CreateNode(ElementName.ShortcutMap, new[] { AttributeName.ShortcutMode }, new[] { mode.ToString().ToLower() }));
                }
            }
            if (shortCutMapNode != null)
            {
                // A matching Remove record means this binding was deleted earlier, so that removal
                // is undone instead of an Add record being appended.
                if (FindCustomShortCut(newShortCut, ShortCutChangeType.Remove) != null)
                {
                    return ModifyCustomShortCut(newShortCut);
                }
                // This only appends a record to the custom map; no shortcut element is placed in
                // the mode map here.
                return AddCustomShortCut(newShortCut);
            }
            return false;
        }

        /// <summary>
        /// Unbinds targetShortCut, which must match exactly one element in its mode map. An element
        /// marked Add is deleted outright. An element marked Modify is replaced by a Remove record
        /// for the original binding. An element without changeType is deleted after a Remove record
        /// is written. Any other changeType, and plain elements in custom mode, return false and
        /// leave the document unchanged.
        /// </summary>
        public bool Remove(ShortCut targetShortCut)
        {
            XmlNode node = SelectShortCut(targetShortCut);
            //default shortcutmap node
            if (node == null)
            {
                return false;
            }

            // This is the map for the same mode that SelectShortCut searched; node is removed from
            // it below.
            XmlNode parentNode = SelectShortCutMap(targetShortCut.Mode);
            if (parentNode == null)
            {
                return false;
            }

            if (node.Attributes[AttributeName.ChangeType] != null)
            {
                if (node.Attributes[AttributeName.ChangeType].Value == ShortCutChangeType.Add.ToString())
                {
                    parentNode.RemoveChild(node);
                    IsModified = true;
                    return true;
                }
                if (node.Attributes[AttributeName.ChangeType].Value == ShortCutChangeType.Modify.ToString())
                {
                    // These original attributes were written by CreateCustomShortCutNode for the
                    // Modify record and rebuild the binding it replaced.
                    ShortCutMode originalMode = Talretec.Frame.Loader.Loader.ConvertShortCutMode(node.Attributes[AttributeName.OriginalMode]);
                    string commandName = Talretec.Frame.Loader.Loader.ConvertString(node.Attributes[AttributeName.Command]);
                    ModifierKeys originalModifiers =
                        Talretec.Frame.Loader.Loader.ConvertModifiers(node.Attributes[AttributeName.OriginalModifiers]);
                    Key originalPrevKey = Talretec.Frame.Loader.Loader.ConvertKey(node.Attributes[AttributeName.OriginalPrevKey], FrameEngine.UxXmlLoader);
                    Key originalNextKey = Talretec.Frame.Loader.Loader.ConvertKey(node.Attributes[AttributeName.OriginalNextKey], FrameEngine.UxXmlLoader);

                    ShortCut originalShortCut = new ShortCut(originalMode, commandName, originalModifiers, originalPrevKey, originalNextKey);

                    XmlNode orginalShortCutMapNode = SelectShortCutMap(originalMode);
                    if (orginalShortCutMapNode != null)
                    {
                        // This changes the caller's object before the checks below, so
                        // targetShortCut keeps the original mode even when false is returned.
                        // SelectShortCut then searches the original map using targetShortCut's own
                        // command and keys.
                        targetShortCut.Mode = originalShortCut.Mode;

                        XmlNode originalShortCutNode = SelectShortCut(targetShortCut);
                        // defaultShortCut is null, so the Remove record gets the original mode as
                        // its originalMode and carries the original keys.
                        XmlNode newCustomNode = CreateCustomShortCutNode(null, originalShortCut, ShortCutChangeType.Remove);

                        // All three edits happen only after both nodes exist, so a failed lookup
                        // leaves the document untouched.
                        if (originalShortCutNode != null && newCustomNode != null)
                        {
                            orginalShortCutMapNode.RemoveChild(originalShortCutNode);
                            parentNode.RemoveChild(node);
                            parentNode.AppendChild(newCustomNode);

                            IsModified = true;
                            return true;
                        }
                    }
                }
                return false;
            }

            //default shortcut
            if (targetShortCut.Mode != ShortCutMode.Custom)
            {
                // A default element is deleted only after its removal is recorded, so
                // ApplyCustomShortCut can replay the removal from the custom map.
                if (RemoveCustomShortCut(targetShortCut))
                {
                    parentNode.RemoveChild(node);
                    IsModified = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces targetShortCut's element with a plain element for newShortCut and appends a
        /// Modify record with targetShortCut as the original side. Unlike Add, this never creates
        /// the custom map, so without one it returns false. The original must match exactly one
        /// element.
        /// </summary>
        public bool Modify(ShortCut targetShortCut, ShortCut newShortCut)
        {
            if (targetShortCut == null || newShortCut == null)
            {
                return false;
            }

            //default shortcutmap, custom shortcutmap node
            XmlNode originalNode = SelectShortCut(targetShortCut);
            XmlNode targetShortCutMapNode = SelectShortCutMap(targetShortCut.Mode);
            XmlNode newShortCutNode = CreateShortCutNode(newShortCut);
            XmlNode customShortCutMapNode = SelectShortCutMap(ShortCutMode.Custom);

            if (originalNode != null && targetShortCutMapNode != null && newShortCutNode != null && customShortCutMapNode != null)
            {
                XmlNode newCustomNode = CreateCustomShortCutNode(targetShortCut, newShortCut, ShortCutChangeType.Modify);
                if (newCustomNode != null)
                {
                    customShortCutMapNode.AppendChild(newCustomNode);
                    // The replacement is appended at the end of the map, not at the old element's
                    // position.
                    targetShortCutMapNode.RemoveChild(originalNode);
                    targetShortCutMapNode.AppendChild(newShortCutNode);

                    IsModified = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records a newly bound shortcut in the custom map and creates that map if needed. A
        /// Remove record with the same command and keys is swapped for a Modify record, with
        /// newShortCut as the original side and the loaded record as the current side. Otherwise an
        /// Add record is appended.
        /// </summary>
        private bool AddCustomShortCut(ShortCut newShortCut)
        {
            XmlNode customMapNode = GetCustomMapNode();
            if (customMapNode != null)
            {
                XmlNode existingNode = FindCustomShortCut(newShortCut, ShortCutChangeType.Remove);
                if (existingNode != null)
                {
                    ShortCut orgShortCut = engine.FrameSite.LoadShortCut(Talretec.Frame.Loader.Loader.ConvertShortCutMode(existingNode.Attributes[AttributeName.OriginalMode]), existingNode);
                    XmlNode changeNode = CreateCustomShortCutNode(newShortCut, orgShortCut, ShortCutChangeType.Modify);
                    if (changeNode != null)
                    {
                        customMapNode.RemoveChild(existingNode);
                        customMapNode.AppendChild(changeNode);

                        IsModified = true;
                        return true;
                    }
                    return false;
                }
                XmlNode newNode = CreateCustomShortCutNode(null, newShortCut, ShortCutChangeType.Add);
                if (newNode != null)
                {
                    customMapNode.AppendChild(newNode);
                    IsModified = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records a removal. An Add record with the same command and keys is swapped for a Modify
        /// record built from it. Otherwise a Remove record is appended, with the shortcut's own
        /// mode as originalMode.
        /// </summary>
        private bool RemoveCustomShortCut(ShortCut newShortCut)
        {
            XmlNode customMapNode = GetCustomMapNode();
            if (customMapNode != null)
            {
                XmlNode existingNode = FindCustomShortCut(newShortCut, ShortCutChangeType.Add);
                if (existingNode != null)
                {
                    ShortCut orgShortCut = engine.FrameSite.LoadShortCut(Talretec.Frame.Loader.Loader.ConvertShortCutMode(existingNode.Attributes[AttributeName.OriginalMode]), existingNode);
                    XmlNode changeNode = CreateCustomShortCutNode(newShortCut, orgShortCut, ShortCutChangeType.Modify);
                    if (changeNode != null)
                    {
                        customMapNode.RemoveChild(existingNode);
                        customMapNode.AppendChild(changeNode);

                        IsModified = true;
                        return true;
                    }
                    return false;
                }
                XmlNode newNode = CreateCustomShortCutNode(null, newShortCut, ShortCutChangeType.Remove);
                if (newNode != null)
                {
                    customMapNode.AppendChild(newNode);
                    IsModified = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Undoes an earlier removal when newShortCut is bound again. It finds the Remove record
        /// with newShortCut's command and keys and puts a plain element back into the record's
        /// original mode map. It then drops the record, or replaces it with a Modify record when
        /// the keys differ. Returns false when the record or the original map is missing.
        /// </summary>
        private bool ModifyCustomShortCut(ShortCut newShortCut)
        {
            XmlNode customMapNode = GetCustomMapNode();
            if (customMapNode != null)
            {
                XmlNode existingNode = FindCustomShortCut(newShortCut, ShortCutChangeType.Remove);
                if (existingNode != null)
                {
                    ShortCut orgShortCut = engine.FrameSite.LoadShortCut(Talretec.Frame.Loader.Loader.ConvertShortCutMode(existingNode.Attributes[AttributeName.OriginalMode]), existingNode);
                    XmlNode changeNode = CreateCustomShortCutNode(orgShortCut, newShortCut, ShortCutChangeType.Modify);
                    if (changeNode != null)
                    {
                        // Example: Ctrl+S for a command was removed, which left a Remove record.
                        // Binding Ctrl+S again appends a plain element to the original map and
                        // deletes the record, so the custom map no longer mentions that binding.
                        if (orgShortCut.Modifiers == newShortCut.Modifiers && orgShortCut.PrevKey == newShortCut.PrevKey && orgShortCut.NextKey == newShortCut.NextKey)
                        {
                            // The restored element takes the record's originalMode, not
                            // newShortCut.Mode.
                            ShortCut shortcut = new ShortCut(Talretec.Frame.Loader.Loader.ConvertShortCutMode(existingNode.Attributes[AttributeName.OriginalMode]), newShortCut.CommandName, newShortCut.Modifiers, newShortCut.PrevKey, newShortCut.NextKey);
                            XmlNode targetShortCutMapNode = SelectShortCutMap(Talretec.Frame.Loader.Loader.ConvertShortCutMode(existingNode.Attributes[AttributeName.OriginalMode]));
                            if (targetShortCutMapNode != null)
                            {
                                XmlNode newShortCutNode = CreateShortCutNode(shortcut);
                                if (newShortCutNode != null)
                                {
                                    targetShortCutMapNode.AppendChild(newShortCutNode);
                                    customMapNode.RemoveChild(existingNode);

                                    IsModified = true;
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            // The keys differ, so the element is restored with newShortCut's keys
                            // and the Remove record is swapped for the Modify record built above.
                            XmlNode targetShortCutMapNode = SelectShortCutMap(Talretec.Frame.Loader.Loader.ConvertShortCutMode(existingNode.Attributes[AttributeName.OriginalMode]));
                            if (targetShortCutMapNode != null)
                            {
                                ShortCut originalShortCut = new ShortCut(Talretec.Frame.Loader.Loader.ConvertShortCutMode(existingNode.Attributes[AttributeName.OriginalMode]), newShortCut.CommandName, newShortCut.Modifiers, newShortCut.PrevKey, newShortCut.NextKey);
                                XmlNode originalShortCutNode = CreateShortCutNode(originalShortCut);
                                if (originalShortCutNode == null)
                                {
                                    return false;
                                }
                                else
                                {
                                    targetShortCutMapNode.AppendChild(originalShortCutNode);
                                    customMapNode.RemoveChild(existingNode);
                                    customMapNode.AppendChild(changeNode);

                                    IsModified = true;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the custom map, and appends an empty one with a lowercase mode attribute when
        /// none exists. Returns null only when the document has no root element.
        /// </summary>
        private XmlNode GetCustomMapNode()
        {
            XmlNode customMapNode = SelectShortCutMap(ShortCutMode.Custom);
            if (customMapNode == null)
            {
                if (Doc.DocumentElement != null)
                {
                    customMapNode = Doc.DocumentElement.AppendChild(
                        CreateNode(ElementName.ShortcutMap, new[] { AttributeName.ShortcutMode }, new[] { ShortCutMode.Custom.ToString().ToLower() }));
                }
            }
            return customMapNode;
        }

        /// <summary>
        /// Returns the first custom-map record whose command, changeType name, modifiers, first key
        /// and second key all equal the given ones. The original attributes are not compared.
        /// Returns null when nothing matches or there is no custom map, and never creates one.
        /// </summary>
        public XmlNode FindCustomShortCut(ShortCut shortcut, ShortCutChangeType chageType)
        {
            XmlNode customMapNode = SelectShortCutMap(ShortCutMode.Custom);
            if (customMapNode != null)
            {
                xPathBuilder.Clear();
                xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']",
                                          UxXmlDef.Prefix, ElementName.Shortcut, AttributeName.Command, shortcut.CommandName);
                XmlNodeList existNodes = customMapNode.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
                if (existNodes != null)
                {
                    foreach (XmlNode existingNode in existNodes)
                    {
                        if (existingNode.Attributes[AttributeName.ChangeType] != null && existingNode.Attributes[AttributeName.ChangeType].Value == chageType.ToString() && Talretec.Frame.Loader.Loader.ConvertModifiers(existingNode.Attributes[AttributeName.Modifiers]) == shortcut.Modifiers && Talretec.Frame.Loader.Loader.ConvertKey(existingNode.Attributes[AttributeName.PrevKey], FrameEngine.UxXmlLoader) == shortcut.PrevKey && Talretec.Frame.Loader.Loader.ConvertKey(existingNode.Attributes[AttributeName.NextKey], FrameEngine.UxXmlLoader) == shortcut.NextKey)
                        {
                            return existingNode;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Passes each mapped shortcut to Remove and ignores individual failures. Does nothing when
        /// GetMappingShortCuts returns null or an empty list.
        /// </summary>
        public void RemoveAll(string commandName)
        {
            List<KeyValuePair<string, ShortCut>> mappingShortCuts = GetMappingShortCuts(commandName);
            if (mappingShortCuts == null || mappingShortCuts.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, ShortCut> pair in mappingShortCuts)
            {
                Remove(pair.Value);
            }
        }

        /// <summary>
        /// Doc is cloned, and every map whose mode attribute is not the lowercase custom name is
        /// removed from the clone before it is saved, so Doc keeps all its maps. Maps without a
        /// mode attribute stay, since an XPath != test is false for a missing attribute. When Doc
        /// has no custom map, nothing is saved and IsModified is unchanged.
        /// </summary>
        public void Save(string targetFilePath)
        {
            if (SelectShortCutMap(ShortCutMode.Custom) != null)
            {
                XmlDocument doc = Doc.Clone() as XmlDocument;
                if (doc.DocumentElement != null)
                {
                    xPathBuilder.Clear();
                    xPathBuilder.AppendFormat("{0}{1}[@{2}!='{3}']",
                        UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, ShortCutMode.Custom.ToString().ToLower());
                    XmlNodeList nodes = doc.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(doc.NameTable));
                    if (nodes == null)
                    {
                        return;
                    }
                    foreach (XmlNode node in nodes)
                    {
                        // RemoveChild requires each matched map to be a direct child of the root
                        // element.
                        doc.DocumentElement.RemoveChild(node);
                    }
                    doc.Save(targetFilePath);
                    // Reached only after the save call returns.
                    IsModified = false;
                }
            }
        }

        /// <summary>
        /// Builds a detached element in the root's namespace, with a command attribute and only the
        /// key attributes that are not None. The mode is not stored; it comes from the parent map.
        /// Callers append the element, and Doc must have a root element.
        /// </summary>
        private XmlNode CreateShortCutNode(ShortCut shortCut)
        {
            if (shortCut == null)
            {
                return null;
            }

            XmlNode shortCutNode = Doc.CreateNode(XmlNodeType.Element, ElementName.Shortcut, Doc.DocumentElement.NamespaceURI);

            XmlAttribute commandAttr = Doc.CreateAttribute("command");
            commandAttr.Value = shortCut.CommandName;
            shortCutNode.Attributes.Append(commandAttr);

            if (shortCut.Modifiers != ModifierKeys.None)
            {
                XmlAttribute modifiersAttr = Doc.CreateAttribute("modifiers");
                modifiersAttr.Value = shortCut.Modifiers.ToShortCutUxXmlValue();
                shortCutNode.Attributes.Append(modifiersAttr);
            }

            if (shortCut.PrevKey != Key.None)
            {
                XmlAttribute prevKeyAttr = Doc.CreateAttribute("prevKey");
                prevKeyAttr.Value = shortCut.PrevKey.ToShortCutUxXmlValue();
                shortCutNode.Attributes.Append(prevKeyAttr);
            }

            if (shortCut.NextKey != Key.None)
            {
                XmlAttribute nextKeyAttr = Doc.CreateAttribute("nextKey");
                nextKeyAttr.Value = shortCut.NextKey.ToShortCutUxXmlValue();
                shortCutNode.Attributes.Append(nextKeyAttr);
            }

            return shortCutNode;
        }

        /// <summary>
        /// Builds a detached change record with command, changeType, originalMode and shortCut's
        /// current keys. For Modify with a defaultShortCut, originalMode and the original key
        /// attributes come from defaultShortCut. Otherwise originalMode is shortCut's mode and no
        /// original key attributes are written. Keys equal to None are omitted on both sides.
        /// </summary>
        private XmlNode CreateCustomShortCutNode(ShortCut defaultShortCut, ShortCut shortCut, ShortCutChangeType changeType)
        {
            if (shortCut == null)
            {
                return null;
            }

            XmlNode shortCutNode = Doc.CreateNode(XmlNodeType.Element, ElementName.Shortcut, Doc.DocumentElement.NamespaceURI);

            XmlAttribute commandAttr = Doc.CreateAttribute(AttributeName.Command);
            commandAttr.Value = shortCut.CommandName;
            shortCutNode.Attributes.Append(commandAttr);

            XmlAttribute changeTypeAttr = Doc.CreateAttribute(AttributeName.ChangeType);
            // The enum member name is stored, which is the string FindCustomShortCut and
            // ApplyCustomShortCut compare against.
            changeTypeAttr.Value = changeType.ToString();
            shortCutNode.Attributes.Append(changeTypeAttr);

            XmlAttribute modfierModeAttr = Doc.CreateAttribute(AttributeName.OriginalMode);
            if (defaultShortCut != null && changeType == ShortCutChangeType.Modify)
            {
                modfierModeAttr.Value = defaultShortCut.Mode.ToString().ToLower();
            }
            else
            {
                modfierModeAttr.Value = shortCut.Mode.ToString().ToLower();
            }
            shortCutNode.Attributes.Append(modfierModeAttr);

            if (defaultShortCut != null && changeType == ShortCutChangeType.Modify)
            {
                if (defaultShortCut.Modifiers != ModifierKeys.None)
                {
                    XmlAttribute modfierAttr = Doc.CreateAttribute(AttributeName.OriginalModifiers);
                    modfierAttr.Value = defaultShortCut.Modifiers.ToShortCutUxXmlValue();
                    shortCutNode.Attributes.Append(modfierAttr);
                }

                if (defaultShortCut.PrevKey != Key.None)
                {
                    XmlAttribute originalPrevKeyAttr = Doc.CreateAttribute(AttributeName.OriginalPrevKey);
                    originalPrevKeyAttr.Value = defaultShortCut.PrevKey.ToShortCutUxXmlValue();
                    shortCutNode.Attributes.Append(originalPrevKeyAttr);
                }

                if (defaultShortCut.NextKey != Key.None)
                {
                    XmlAttribute originalNextKeyAttr = Doc.CreateAttribute(AttributeName.OriginalNextKey);
                    originalNextKeyAttr.Value = defaultShortCut.NextKey.ToShortCutUxXmlValue();
                    shortCutNode.Attributes.Append(originalNextKeyAttr);
                }
            }

            if (shortCut.Modifiers != ModifierKeys.None)
            {
                XmlAttribute modfierAttr = Doc.CreateAttribute(AttributeName.Modifiers);
                modfierAttr.Value = shortCut.Modifiers.ToShortCutUxXmlValue();
                shortCutNode.Attributes.Append(modfierAttr);
            }

            if (shortCut.PrevKey != Key.None)
            {
                XmlAttribute prevKeyAttr = Doc.CreateAttribute(AttributeName.PrevKey);
                prevKeyAttr.Value = shortCut.PrevKey.ToShortCutUxXmlValue();
                shortCutNode.Attributes.Append(prevKeyAttr);
            }

            if (shortCut.NextKey != Key.None)
            {
                XmlAttribute nextKeyAttr = Doc.CreateAttribute(AttributeName.NextKey);
                nextKeyAttr.Value = shortCut.NextKey.ToShortCutUxXmlValue();
                shortCutNode.Attributes.Append(nextKeyAttr);
            }

            return shortCutNode;
        }

        /// <summary>
        /// Returns the first map whose mode attribute equals the lowercase mode name, with ASCII
        /// case ignored through translate. The other mode queries here compare exactly.
        /// </summary>
        public XmlNode SelectShortCutMap(ShortCutMode mode)
        {
            xPathBuilder.Clear();
            xPathBuilder.AppendFormat(
                "{0}{1}[translate(@{2}, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='{3}']",
                UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, mode.ToString().ToLower());
            return Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// Returns the single element in the mode's map with this command and every non-None key
        /// part, or null on no match or several. Parts that are None add no condition, so a query
        /// for Ctrl+K alone also matches a stored Ctrl+K, C element.
        /// </summary>
        private XmlNode SelectShortCut(ShortCut shortCut)
        {
            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}{1}[@{2}='{3}']/{4}:{5}[@{6}='{7}']",
                UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, shortCut.Mode.ToString().ToLower(),
                UxXmlDef.Namespace, ElementName.Shortcut, AttributeName.Command, shortCut.CommandName);
            string xpath = xPathBuilder.ToString();

            // Number keys may be stored either in the serialised form or in the Key enum name.
            // enumNameXpath is kept as a fallback query that uses the enum names.
            bool isExistNumberKey = false;
            if (shortCut.PrevKey.IsNumberKey() || shortCut.NextKey.IsNumberKey())
            {
                isExistNumberKey = true;
            }

            string enumNameXpath = null;
            if (isExistNumberKey)
            {
                enumNameXpath = xpath;
            }

            if (shortCut.Modifiers != ModifierKeys.None)
            {
                // Each condition goes just before the final ']', which extends the shortcut step's
                // predicate. For example, Control with K yields command, modifiers and prevKey
                // tests joined by and.
                xpath = xpath.Insert(xpath.Length - 1, string.Format(" and @" + AttributeName.Modifiers + "='{0}'", shortCut.Modifiers.ToShortCutUxXmlValue()));
                if (isExistNumberKey)
                {
                    // The fallback keeps the serialised modifiers; only key values are written as
                    // enum names.
                    enumNameXpath = xpath;
                }
            }
            if (shortCut.PrevKey != Key.None)
            {
                xpath = xpath.Insert(xpath.Length - 1, string.Format(" and @" + AttributeName.PrevKey + "='{0}'", shortCut.PrevKey.ToShortCutUxXmlValue()));
                if (isExistNumberKey)
                {
                    enumNameXpath = enumNameXpath.Insert(enumNameXpath.Length - 1, string.Format(" and @" + AttributeName.PrevKey + "='{0}'", shortCut.PrevKey.ToString()));
                }
            }
            if (shortCut.NextKey != Key.None)
            {
                xpath = xpath.Insert(xpath.Length - 1, string.Format(" and @" + AttributeName.NextKey + "='{0}'", shortCut.NextKey.ToShortCutUxXmlValue()));
                if (isExistNumberKey)
                {
                    enumNameXpath = enumNameXpath.Insert(enumNameXpath.Length - 1, string.Format(" and @" + AttributeName.NextKey + "='{0}'", shortCut.NextKey.ToString()));
                }
            }
            XmlNodeList nodes = Doc.SelectNodes(xpath, UxXmlDef.GetNsMgr(Doc.NameTable));
            // The enum-name query runs only when the serialised query finds nothing and a number
            // key is involved.
            if ((nodes == null || nodes.Count == 0) && isExistNumberKey)
            {
                nodes = Doc.SelectNodes(enumNameXpath, UxXmlDef.GetNsMgr(Doc.NameTable));
            }

            if (nodes == null || nodes.Count == 0)
            {
                return null;
            }
            // An ambiguous result is treated as no match.
            if (nodes.Count > 1)
            {
                return null;
            }
            if (nodes.Count == 1)
            {
                return nodes[0];
            }
            return null;
        }

        /// <summary>
        /// Returns every element of the command in the mode's map, whatever its keys; Add scans
        /// these for placeholders.
        /// </summary>
        private XmlNodeList SelectShortCuts(ShortCutMode mode, string commandName)
        {
            string xpath = string.Format("{0}{1}[@{2}='{3}']/{4}:{5}[@{6}='{7}']",
                UxXmlDef.RootPrefix, ElementName.ShortcutMap, AttributeName.ShortcutMode, mode.ToString().ToLower(),
                UxXmlDef.Namespace, ElementName.Shortcut, ElementName.Command, commandName);
            return Doc.SelectNodes(xpath, UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// Replays the records in userUxXmlHandler's custom map onto this document. Add records go
        /// through Add and Remove records through Remove. Modify records go through Modify, with
        /// the original binding rebuilt from the original attributes. Records lacking changeType or
        /// originalMode are skipped, and failures are ignored.
        /// </summary>
        public void ApplyCustomShortCut(ShortCutUxXmlHandler userUxXmlHandler)
        {
            if (userUxXmlHandler == null)
            {
                return;
            }
            XmlNode customMapNode = userUxXmlHandler.SelectShortCutMap(ShortCutMode.Custom);
            //custom shortcutmap node
            if (customMapNode != null)
            {
                foreach (XmlNode childNode in customMapNode.ChildNodes)
                {
                    if (childNode.Attributes[AttributeName.ChangeType] != null &&
                        childNode.Attributes[AttributeName.OriginalMode] != null)
                    {
                        string changeType = childNode.Attributes[AttributeName.ChangeType].Value;
                        ShortCutMode originalMode = Talretec.Frame.Loader.Loader.ConvertShortCutMode(childNode.Attributes[AttributeName.OriginalMode]);
                        // Each record is loaded with its originalMode, the same mode that Add
                        // receives below.
                        ShortCut shortCut = engine.FrameSite.LoadShortCut(originalMode, childNode);
                        if (changeType == ShortCutChangeType.Add.ToString())
                        {
                            Add(originalMode, shortCut);
                        }
                        else if (changeType == ShortCutChangeType.Remove.ToString())
                        {
                            Remove(shortCut);
                        }
                        else if (changeType == ShortCutChangeType.Modify.ToString())
                        {
                            ShortCut originalShorCut = new ShortCut(originalMode, shortCut.CommandName,
                                                                    Talretec.Frame.Loader.Loader.ConvertModifiers(childNode.Attributes[AttributeName.OriginalModifiers]),
                                                                    Talretec.Frame.Loader.Loader.ConvertKey(childNode.Attributes[AttributeName.OriginalPrevKey], FrameEngine.UxXmlLoader),
                                                                    Talretec.Frame.Loader.Loader.ConvertKey(childNode.Attributes[AttributeName.OriginalNextKey], FrameEngine.UxXmlLoader));
                            Modify(originalShorCut, shortCut);
                        }
                    }
                }
            }
            // Replaying also appends records to this document's custom map, but IsModified is
            // reset so those replayed records do not count as unsaved changes.
            IsModified = false;
        }

        #endregion Methods
    }
}
