using System;
using System.Text;

namespace Hword.Dlg
{
    public class StyleDlgUtil
    {
        /// <summary>
        /// Checks a comma-separated list of names for the style at styleIndex. It returns the name
        /// string to store, or "" when the input is rejected. With styleNameAsLocale set, the
        /// display names are kept; otherwise the assigned name is used for built-in styles.
        /// </summary>
        public static string CheckStyleName(int styleIndex, string styleNames, bool styleNameAsLocale)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                // With no active frame there are no styles to check against, so every input is
                // rejected.
                return "";
            }

            if (styleNames.Length <= 0)
            {
                return "";
            }

            // A single backslash anywhere in the input rejects the whole list.
            if (styleNames.IndexOf("\\") != -1)
            {
                return "";
            }

            bool isCustomStyle = frame.Marker.IsCustomStyle(styleIndex);

            string uiStyleName = frame.FrameProxy.GetUIHelper().GetStyleName(styleIndex, false, true);
            // If the input equals the style's current display name, the method returns at once and
            // skips the per-name conflict checks below.
            if (styleNames.Equals(uiStyleName))
            {
                if (styleNameAsLocale || isCustomStyle)
                {
                    return styleNames;
                }
                else
                {
                    // Built-in styles that are not stored as locale names take the assigned name,
                    // and fall back to the typed name when none exists.
                    string assignName = frame.FrameProxy.GetUIHelper().GetStyleName(styleIndex, false, false);
                    if (assignName == null || assignName.Length == 0)
                    {
                        return styleNames;
                    }
                    return assignName;
                }
            }

            // This stays empty for custom styles, so their first accepted name starts the result
            // instead of being appended to it.
            string convertedName = string.Empty;
            if (!isCustomStyle)
            {
                if (styleNameAsLocale)
                {
                    convertedName = uiStyleName;
                }
                else
                {
                    convertedName = frame.FrameProxy.GetUIHelper().GetStyleName(styleIndex, false, false);
                    if (convertedName == null || convertedName.Length == 0)
                    {
                        convertedName = uiStyleName;
                    }
                }
            }

            string[] arrayNames = styleNames.Split(new char[] { ',' });
            // Every listed style is scanned for each name. A name equal to another style's display
            // name or alias rejects the whole input.
            ValueType[] styleIndices = frame.Marker.GetStyleListIndex(true);
            for (int i = 0; i < arrayNames.Length; ++i)
            {
                // Only spaces are trimmed, so tabs and other whitespace remain part of the name.
                string name = arrayNames[i].TrimStart(new char[]{' '});
                name = name.TrimEnd(new char[]{' '});

                if (name.Length == 0)
                {
                    continue;
                }

                bool bNeedSubConvertedStyleName = false;
                foreach (ValueType vt in styleIndices)
                {
                    int index = (int)vt;
                    string checkName = frame.FrameProxy.GetUIHelper().GetStyleName(index, false, true);
                    if (name.Equals(checkName))
                    {
                        if (styleIndex != index)
                        {
                            return "";
                        }
                        // A custom style's own display name sets no flag, so it is added to the
                        // result like any other name.
                        if (isCustomStyle)
                        {
                            break;
                        }
                        // The seeded convertedName already holds a built-in style's own display
                        // name, so this flag keeps that name from being appended twice.
                        bNeedSubConvertedStyleName = true;
                        break;
                    }
                    else
                    {
                        // Aliases come back as one comma-separated string, and each alias is
                        // trimmed of spaces like the input names.
                        string checkNameAlias = frame.FrameProxy.GetUIHelper().GetStyleName(index, true, true);
                        string[] alipNames = checkNameAlias.Split(new char[] { ',' });// split alia name
                        foreach (string aliasname in alipNames)
                        {
                            string aliasnameToCheck = aliasname.TrimStart(new char[] { ' ' });
                            aliasnameToCheck = aliasnameToCheck.TrimEnd(new char[] { ' ' });
                            if (name.Equals(aliasnameToCheck))
                            {
                                if (styleIndex != index)
                                {
                                    return "";
                                }
                                break;
                            }
                        }
                    }
                }

                // Reached for a custom style's first name, or when seeding left the result empty.
                if (convertedName == string.Empty)
                {
                    if (!(styleNameAsLocale || isCustomStyle))
                    {
                        convertedName = frame.FrameProxy.GetUIHelper().GetStyleName(styleIndex, false, false);
                        if (convertedName == null || convertedName.Length == 0)
                        {
                            convertedName = name;
                        }
                    }
                    else
                    {
                        convertedName = name;
                    }
                }
                else if (!bNeedSubConvertedStyleName)
                {
                    // Example: a built-in style shown as "Heading", with styleNameAsLocale true
                    // and input "Heading, Foo", seeds "Heading", skips the own name and appends
                    // "Foo", giving "Heading,Foo".
                    convertedName = convertedName.Insert(convertedName.Length, ",");
                    convertedName = convertedName.Insert(convertedName.Length, name);
                }
            }

            return convertedName;
        }

        public static string GetNextDefaultStyleName()
        {
            int index = -1;
            int i = 1;
            StringBuilder sb = new StringBuilder();
            for (; i < 100; ++i)
            {
                sb.AppendFormat(HwordApp.StringManager.GetFormatString("IDS_DefaultStyleName"), i);

                // A non-empty result means the candidate passed the frame, backslash and
                // name-conflict checks for index -1.
                if (!string.IsNullOrEmpty(StyleDlgUtil.CheckStyleName(index, sb.ToString(), true)))
                {
                    return sb.ToString();
                }
                // Clearing the builder keeps each candidate from being appended to the previous
                // one.
                sb.Clear();
            }

            return "";
        }
    }
}
