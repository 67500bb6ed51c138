/*
 * Reads an add-in manifest XML file into an AddinManifest, or returns null when the file is
 * rejected. A manifest is rejected when any of these is missing or fails: the root element, a host
 * entry matching the running application's name, the version checks, a valid interface version,
 * the type element, an entry assembly for Dll add-ins, or a GUID id; any exception thrown while
 * loading also rejects it. Required versions are compared segment by segment against file versions
 * read from the entry assembly and from the assembly that defines TalretecAddinBase. When the
 * current culture differs from the manifest's default locale, culture-matched override child
 * elements replace the default text values. The frame-overrides node is kept as a live node of the
 * loaded document, with every node in it stamped with the add-in id.
 */
using System;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Web;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame.Loader;
using UxXml = Talretec.Frame.UxXml;
using Talretec.Frame;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Talretec.Foundation.Interface;

namespace Talretec.Foundation.UI.Addin
{
    internal sealed class AddinManifestLoader : Loader
    {
        public AddinManifestLoader(FrameEngine frameEngine) : base(frameEngine)
        { }

        /// <summary>
        /// Runs the checks in a fixed order and returns null at the first failure, so a partly
        /// filled manifest is never returned; the catch below turns every exception, including XML
        /// parse errors, into the same null result.
        /// </summary>
        public AddinManifest Load(string manifestPath)
        {
            AddinManifest addinManifest = new AddinManifest(FrameEngine);
            XmlDocument doc = new XmlDocument();
            try
            {
                // A missing or malformed file throws here and ends in the catch, which returns
                // null.
                doc.Load(manifestPath);

                // On the document itself, SelectSingleNode with a plain name only matches the root
                // element, so the root must carry this name.
                XmlNode talretecAddinInfoElement = doc.SelectSingleNode(UxXml.ElementName.TalretecAddinInfo);
                if (talretecAddinInfoElement == null) { return null; }

                //container version 체크
                var hostElement = talretecAddinInfoElement.SelectSingleNode(string.Format("{0}/{1}[@{2}='{3}']", UxXml.ElementName.Hosts, UxXml.ElementName.Host, UxXml.AttributeName.Name, FrameEngine.ControlEngine.PathManager.AppName));
                // The XPath takes the first host element under hosts whose name attribute equals
                // the running application's name; without one, the add-in is not meant for this
                // application.
                if (hostElement == null) { return null; }

                // A missing version attribute yields an empty string, not null, and an empty
                // string skips the version check below.
                var appVersion = GetAttributeToString(hostElement, UxXml.AttributeName.Version);
                if (!string.IsNullOrEmpty(appVersion))
                {
                    var runningVersion = GetAppVersion();
                    // A running application without a file version resource cannot be compared, so
                    // the manifest is rejected.
                    if (runningVersion == null) { return null; }
                    // The add-in is rejected when the version its manifest asks for is higher than
                    // the running application's file version; an empty required version skips this
                    // check.
                    if (0 < CompareVersion(appVersion, runningVersion)) { return null; }
                }

                // Hosts records every host element, not just the one matched above; missing
                // attributes become empty strings.
                var hostsElement = talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Hosts);
                if (hostsElement != null && hostsElement.HasChildNodes)
                {
                    foreach (XmlNode childNode in hostsElement.ChildNodes)
                    {
                        // The name test skips comments, text and any other elements among the
                        // children.
                        if (childNode.Name == UxXml.ElementName.Host)
                        {
                            var hostName = GetAttributeToString(childNode, UxXml.AttributeName.Name);
                            var hostVersion = GetAttributeToString(childNode, UxXml.AttributeName.Version);
                            addinManifest.Hosts.Add(new Host(hostName, hostVersion));
                        }
                    }
                }

                // Without the interface assembly's file version there is nothing to compare
                // against, so the manifest is rejected before its own value is read.
                var entryRuleVersion = GetInterfaceVersion();
                if (string.IsNullOrEmpty(entryRuleVersion)) { return null; }
                // A missing interfaceVersion element or value attribute yields an empty string and
                // rejects the manifest.
                var interfaceVersion = GetAttributeToString(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.InterfaceVersion), UxXml.AttributeName.Value);
                if (string.IsNullOrEmpty(interfaceVersion)) { return null; }
                // The same rule applies to the interface version: the manifest's value must not
                // be higher than the file version of the assembly that defines TalretecAddinBase.
                if (0 < CompareVersion(interfaceVersion, entryRuleVersion)) { return null; }
                addinManifest.InterfaceVersion = interfaceVersion;

                // A missing defaultLocale gives an empty string, so isOverride then becomes true
                // whenever the culture name is non-empty.
                addinManifest.DefaultLocale = GetAttributeToString(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.DefaultLocale), UxXml.AttributeName.Value);
                bool isOverride = false;
                // isOverride makes the entry assembly, author, name and description use culture
                // overrides; icons use their overrides regardless of this flag.
                if (FrameEngine.ControlEngine.PathManager.CultureName != addinManifest.DefaultLocale)
                {
                    isOverride = true;
                }

                //type
                var typeElement = talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Type);
                // The type element must exist, but its value attribute may be missing;
                // ConvertAddinType then falls back to Web.
                if (typeElement == null) { return null; }
                addinManifest.Type = ConvertAddinType(typeElement, UxXml.AttributeName.Value);

                // Only Dll add-ins read an entry assembly and references; for other types both are
                // left as the constructor set them.
                if (addinManifest.Type == AddinType.Dll)
                {
                    //entryAssembly
                    var entryAssemblyElement = typeElement.SelectSingleNode(UxXml.ElementName.EntryAssembly);
                    if (entryAssemblyElement == null) { return null; }
                    addinManifest.EntryAssembly = GetAttributeToString(entryAssemblyElement, UxXml.AttributeName.Value, isOverride);

                    if (entryAssemblyElement.HasChildNodes)
                    {
                        foreach (XmlNode childNode in entryAssemblyElement.ChildNodes)
                        {
                            if (IsIgnoringNode(childNode)) { continue; }
                            var reference = GetAttributeToString(childNode, UxXml.AttributeName.Value);
                            // Only non-empty values ending in ".dll" become references; the test
                            // is case-sensitive, so "Helper.DLL" is skipped.
                            if (!string.IsNullOrEmpty(reference) && reference.EndsWith(".dll"))
                            {
                                addinManifest.References.Add(reference);
                            }
                        }
                    }
                }

                //id
                addinManifest.Id = GetAttributeToString(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Id), UxXml.AttributeName.Value);
                Guid guid;
                // A missing id gives an empty string, which fails the GUID parse and rejects the
                // manifest even though Id was already assigned.
                if (!Guid.TryParse(addinManifest.Id, out guid)) { return null; }

                //version
                addinManifest.Version = GetAttributeToString(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Version), UxXml.AttributeName.Value);

                //author
                AddinAuthor author = null;
                // Author is optional; with no author element, Author stays null.
                XmlNode authorNode = talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Author);
                if (authorNode != null)
                {
                    var name = ConvertString(authorNode.Attributes[UxXml.AttributeName.Name]);
                    var url = ConvertString(authorNode.Attributes[UxXml.AttributeName.Url]);
                    var mailTo = ConvertString(authorNode.Attributes[UxXml.AttributeName.Mailto]);

                    // Only the first override child whose culture matches the current culture is
                    // used; name and url are replaced only by non-empty values.
                    if (isOverride)
                    {
                        foreach (XmlNode childNode in authorNode)
                        {
                            if (childNode.Name == UxXml.ElementName.Override && GetAttributeToString(childNode, UxXml.AttributeName.Culture) == FrameEngine.ControlEngine.PathManager.CultureName)
                            {
                                string nameOverride = null;
                                nameOverride = ConvertString(childNode.Attributes[UxXml.AttributeName.Name]);
                                if (!string.IsNullOrEmpty(nameOverride))
                                {
                                    name = nameOverride;
                                }

                                string urlOverride = null;
                                urlOverride = ConvertString(childNode.Attributes[UxXml.AttributeName.Url]);
                                if (!string.IsNullOrEmpty(urlOverride))
                                {
                                    url = urlOverride;
                                }

                                string mailToOverride = null;
                                mailToOverride = ConvertString(childNode.Attributes[UxXml.AttributeName.Mailto]);
                                // An empty mailto override keeps the default address; like the
                                // non-empty path, it ends the search at this first matching
                                // override.
                                if (string.IsNullOrEmpty(mailToOverride)) { break; }
                                mailTo = mailToOverride;

                                break;
                            }
                        }
                    }
                    author = new AddinAuthor(name, url, mailTo);
                }
                addinManifest.Author = author;

                //name
                addinManifest.Name = GetAttributeToString(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Name), UxXml.AttributeName.Value, isOverride);

                //desc
                addinManifest.Desc = GetAttributeToString(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Desc), UxXml.AttributeName.Value, isOverride);

                // Wrapping the manifest file path in DirectoryInfo and taking Parent gives the
                // folder that holds the manifest, and icon file names are resolved against it.
                var addinDir = new DirectoryInfo(manifestPath).Parent;

                //icons
                var iconsNode = talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Icons);
                if (iconsNode != null && iconsNode.HasChildNodes)
                {
                    foreach (XmlNode childNode in iconsNode)
                    {
                        if (IsIgnoringNode(childNode)) { continue; }
                        // Icons without a size attribute are skipped, because the size text is the
                        // key they are stored under.
                        if (childNode.Attributes[UxXml.AttributeName.Size] == null) { continue; }

                        var icon = GetIcon(childNode, addinDir.FullName);
                        if (icon != null)
                        {
                            addinManifest.Icons.Add(childNode.Attributes[UxXml.AttributeName.Size].Value, icon);
                        }
                    }
                }

                //permissions
                addinManifest.Permissions = ConvertPermissions(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Permissions), UxXml.AttributeName.Value);

                //restart
                addinManifest.Restart = ConvertBool(talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.Restart), UxXml.AttributeName.Value);

                // The stored node still belongs to doc, so the id stamping below changes the same
                // node the manifest holds.
                addinManifest.FrameOverrides = talretecAddinInfoElement.SelectSingleNode(UxXml.ElementName.FrameOverrides);
                if(addinManifest.FrameOverrides != null)
                {
                    // Runs only after the id has passed the GUID check, so every stamped node
                    // carries a valid id.
                    AddAddinIdAttr(doc, addinManifest.FrameOverrides, addinManifest.Id);
                }
            }
            catch (Exception)
            {
                return null;
            }

            // Reaching this line means every required element and version check passed.
            return addinManifest;
        }

        /// <summary>
        /// Sets the add-in id attribute on the node and every descendant that can hold attributes,
        /// overwriting any id already present. The document is needed because attributes can only
        /// be created through it.
        /// </summary>
        public static void AddAddinIdAttr(XmlDocument doc, XmlNode node, string addinId)
        {
            // A null node or one without an attribute collection, such as text or a comment, ends
            // this branch of the recursion.
            if (node == null || node.Attributes == null)
            {
                return;
            }

            if(node.Attributes[UxXml.AttributeName.AddinId] == null)
            {
                // doc must be the document that owns node; appending an attribute created by
                // another document throws.
                XmlAttribute idAttr = doc.CreateAttribute(UxXml.AttributeName.AddinId);
                idAttr.Value = addinId;
                node.Attributes.Append(idAttr);
            }
            else
            {
                node.Attributes[UxXml.AttributeName.AddinId].Value = addinId;
            }
            

            if(node.HasChildNodes)
            {
                foreach(XmlNode child in node.ChildNodes)
                {
                    // Nodes that cannot hold attributes (comments, text) return at once.
                    AddAddinIdAttr(doc, child, addinId);
                }
            }
        }

        //ILazyView 에 xmlText등록
        public void SetAddinMenusXmlText(ILazyView lazyView, string xmlText)
        {
            // A null view or empty text returns without any effect.
            if (lazyView == null || string.IsNullOrEmpty(xmlText))
            {
                return;
            }

            // Registration itself is left to SetLazyViewInfo.
            SetLazyViewInfo(lazyView, xmlText);
        }

        /// <summary>
        /// 컨테이너 버전 얻기
        /// </summary>
        /// <returns></returns>
        public static string GetAppVersion()
        {
            return GetAssemblyFileVersion(Assembly.GetEntryAssembly());
        }

        private static int CompareVersion(string left, string right)
        {
            var l = left.Split('.');
            var r = right.Split('.');
            for (int i = 0; i < Math.Max(l.Length, r.Length); i++)
            {
                // Trim lets segments with spaces, such as " 2", still parse as numbers.
                var ls = i < l.Length ? l[i].Trim() : "0";
                var rs = i < r.Length ? r[i].Trim() : "0";
                long ln, rn;
                // If either segment is not a number, the two are compared ordinally as text: "2a"
                // against "2" is positive. CompareOrdinal can return any magnitude, so callers
                // test only the sign.
                int c = (long.TryParse(ls, out ln) && long.TryParse(rs, out rn)) ? ln.CompareTo(rn) : string.CompareOrdinal(ls, rs);
                if (c != 0) { return c; }
            }
            // Equal in every segment, so "1.0" and "1" compare equal.
            return 0;
        }

        /// <summary>
        /// EntryRule 버전 얻기
        /// </summary>
        /// <returns></returns>
        public static string GetInterfaceVersion()
        {
            // The interface version is the file version of the assembly that defines
            // TalretecAddinBase, not that of the running application.
            var asm = Assembly.GetAssembly(typeof(TalretecAddinBase));
            // Returns null rather than throwing when no assembly is found, and Load treats null as
            // a rejection.
            if (asm == null) { return null; }
            var entryRuleVersion = GetAssemblyFileVersion(asm);
            if (string.IsNullOrEmpty(entryRuleVersion)) { return null; }

            return entryRuleVersion;
        }

        /// <summary>
        /// 어셈블리 정보 버전 얻기
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        private static string GetAssemblyFileVersion(Assembly assembly)
        {
            // The version is read from the assembly's file on disk; FileVersion is null when the
            // file has no version resource.
            var info = FileVersionInfo.GetVersionInfo(assembly.Location);
            if (info != null)
            {
                return info.FileVersion;
            }

            return null;
        }

        /// <summary>
        /// 문서에서의 문자열 처리
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="isOverride"></param>
        /// <returns></returns>
        private string GetAttributeToString(XmlNode xmlNode, string attriName, bool isOverride = false)
        {
            // Returns an empty string, not null, when the node or attribute is missing, so callers
            // test with IsNullOrEmpty. When the base attribute is missing, overrides are never
            // consulted.
            if (xmlNode != null && xmlNode.Attributes != null && (xmlNode.Attributes[attriName] != null))
            {
                string value = xmlNode.Attributes[attriName].Value;

                if (isOverride == false) { return value; }

                // Returns the first override child, matched by the current culture, that has a
                // non-empty value for the same attribute. For example, value="Viewer" with an
                // override culture="de-DE" value="Betrachter" returns "Betrachter" under de-DE.
                // The recursive call passes no override flag, so overrides nested inside an
                // override are ignored.
                foreach (XmlNode childNode in xmlNode)
                {
                    if (childNode.Name == UxXml.ElementName.Override && GetAttributeToString(childNode, UxXml.AttributeName.Culture) == FrameEngine.ControlEngine.PathManager.CultureName)
                    {
                        var overrideValue = GetAttributeToString(childNode, attriName);
                        if (!string.IsNullOrEmpty(overrideValue))
                        {
                            return overrideValue;
                        }
                    }
                }
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// A missing or empty value and any unrecognised text all map to Web; the matching is exact
        /// and case-sensitive.
        /// </summary>
        private AddinType ConvertAddinType(XmlNode xmlNode, string attriName)
        {
            if (xmlNode != null && xmlNode.Attributes != null && (xmlNode.Attributes[attriName] != null))
            {
                XmlAttribute attr = xmlNode.Attributes[attriName];
                if (HasValue(attr) == false)
                {
                    return AddinType.Web;
                }

                if (UxXml.AttributeValue.Web.Equals(attr.Value))
                {
                    return AddinType.Web;
                }
                else if (UxXml.AttributeValue.WebInstall.Equals(attr.Value))
                {
                    return AddinType.WebInstall;
                }
                else if (UxXml.AttributeValue.Dll.Equals(attr.Value))
                {
                    return AddinType.Dll;
                }
                else
                {
                    return AddinType.Web;
                }
            }
            return AddinType.Web;
        }

        /// <summary>
        /// As with the add-in type, anything that is not an exact match falls back to Read, the
        /// narrowest default.
        /// </summary>
        private PermissionType ConvertPermissions(XmlNode xmlNode, string attriName)
        {
            if (xmlNode != null && xmlNode.Attributes != null && (xmlNode.Attributes[attriName] != null))
            {
                XmlAttribute attr = xmlNode.Attributes[attriName];
                if (HasValue(attr) == false)
                {
                    return PermissionType.Read;
                }

                if (UxXml.AttributeValue.Read.Equals(attr.Value))
                {
                    return PermissionType.Read;
                }
                else if (UxXml.AttributeValue.ReadWrite.Equals(attr.Value))
                {
                    return PermissionType.ReadWrite;
                }
                else if (UxXml.AttributeValue.Write.Equals(attr.Value))
                {
                    return PermissionType.Write;
                }
                else
                {
                    return PermissionType.Read;
                }
            }
            return PermissionType.Read;
        }

        /// <summary>
        /// Only the exact True and False constants are recognised; anything else, including a
        /// missing element, returns defaultValue, which is false for Restart.
        /// </summary>
        private bool ConvertBool(XmlNode xmlNode, string attriName, bool defaultValue = false)
        {
            if (xmlNode != null && xmlNode.Attributes != null && (xmlNode.Attributes[attriName] != null))
            {
                if (UxXml.AttributeValue.True.Equals(xmlNode.Attributes[attriName].Value))
                {
                    return true;
                }
                else if (UxXml.AttributeValue.False.Equals(xmlNode.Attributes[attriName].Value))
                {
                    return false;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Unlike the text attributes, overrides here apply whatever the default locale is, and the
        /// loop does not stop, so the last override that matches the culture wins.
        /// </summary>
        private Image GetIcon(XmlNode iconNode, string addinDir)
        {
            if (iconNode.Attributes[UxXml.AttributeName.Value] == null) { return null; }

            var value = iconNode.Attributes[UxXml.AttributeName.Value].Value;
            if (iconNode.HasChildNodes)
            {
                foreach (XmlNode childNode in iconNode.ChildNodes)
                {
                    if (childNode.Name == UxXml.ElementName.Override && 
                        GetAttributeToString(childNode, UxXml.AttributeName.Culture) == FrameEngine.ControlEngine.PathManager.CultureName && 
                        childNode.Attributes[UxXml.AttributeName.Value] != null)
                    {
                        value = childNode.Attributes[UxXml.AttributeName.Value].Value;
                    }
                }
            }

            if (value == null) { return null; }
            
            //파일명일때
            if (!value.StartsWith("http") && value.EndsWith(".png"))
            {
                // A local file that does not exist falls through to the final null, so the icon is
                // skipped rather than failing the load.
                var iconPath = string.Format(@"{0}\{1}", addinDir, value);
                if (File.Exists(iconPath))
                {
                    return FrameEngine.ControlEngine.ImageManager.GetFullPathImage(iconPath);
                }
            }
            else if(value.EndsWith(".xaml"))
            {
                var iconPath = string.Format(@"{0}\{1}", addinDir, value);
                if (File.Exists(iconPath))
                {
                    return new Image(FrameEngine.ControlEngine, iconPath);
                }
            }
            else
            {
                // A value that is not an absolute URI, such as "icon.gif", makes the Uri
                // constructor throw; the exception is swallowed and the icon is skipped.
                try
                {
                    var uri = new Uri(value);
                    return FrameEngine.ControlEngine.ImageManager.GetUriImage(uri);
                }
                catch (Exception)
                { }
            }

            return null;
        }
    }
}
