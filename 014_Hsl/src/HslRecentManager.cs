/*
 * Keeps the recent-files list in the ini store under the HShow section, one LastFileListInfo XML
 * element per entry. AddLastFileList reads the current list with GetHShowLastFileListInfos and
 * puts the new entry at the front, removing any match first. It then cuts the list to 50 and,
 * under the ini lock, rewrites all elements and saves. The two static converters map one entry to
 * and from the attributes of its element.
 */
using Talretec.Controls.Manager;
using Talretec.Office.Util;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Hsl
{
	public class HslRecentManager : OfficeRecentManager
	{
		public override void AddLastFileList(RecentFileData data)
		{
			if (data == null)
			{
				return;
			}

			if (base.IniManager == null || base.PathManager == null)
			{
				return;
			}

			if (string.IsNullOrEmpty(data.PathName))
			{
				return;
			}

			if (string.IsNullOrEmpty(data.AppName))
			{
				return;
			}

			if (string.IsNullOrEmpty(data.LastPageIndex.ToString()))
			{
				return;
			}

			if (string.IsNullOrEmpty(data.LastModifiedTime))
			{
				return;
			}

			List<RecentFileData> fileList = GetHShowLastFileListInfos(base.IniManager);
			if (fileList == null)
			{
				return;
			}

			RecentFileData findData = null;
			// An entry is the same file only when both path and modification time match; the same
			// path with another time stays as a separate entry.
			foreach (RecentFileData file in fileList)
			{
				if (data.LastModifiedTime == file.LastModifiedTime && data.PathName == file.PathName)
				{
					findData = file;
					break;
				}
			}

			if (findData != null)
			{
				fileList.Remove(findData);
			}

			// Newest first: with [A, B, C] stored and B added again, the list becomes [B, A, C].
			fileList.Insert(0, data);

			// The cut happens before writing, so the store never holds more than 50 entries from
			// this method.
			TruncateLastFileList(fileList);

			// The clear, add and save steps run under the ini lock so readers never see the list
			// half rewritten. Unlock runs even if a step throws.
			base.IniManager.Lock();
			try
			{
				base.IniManager.Clear("HShow", "LastFileListInfos", "LastFileListInfo", false);

				List<string> xmls = new List<string>();

				for (int i = 0; i < fileList.Count; i++)
				{
					xmls.Add(HShowLastFileListInfoToXml(fileList[i]));
				}

				base.IniManager.AddDatas("HShow", "LastFileListInfos", xmls, false);
				base.IniManager.Save(base.PathManager.AppName);
			}
			finally
			{
				base.IniManager.Unlock();
			}
		}

		public static List<RecentFileData> GetHShowLastFileListInfos(IniManager iniManager)
		{
			List<RecentFileData> result = new List<RecentFileData>();
			// Each string is the XML of one element; when the store returns null the result is an
			// empty list, not null.
			List<string> xmls = iniManager.GetElements("HShow", "LastFileListInfos", "LastFileListInfo", true);

			if (xmls != null)
			{
				foreach (string xml in xmls)
				{
					result.Add(XmlToHShowLastFileListInfo(xml));
				}
			}

			return result;
		}

		public static RecentFileData XmlToHShowLastFileListInfo(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode node = doc.DocumentElement;
			if (node == null)
			{
				return null;
			}
			RecentFileData info = new RecentFileData();
			if (node.Attributes["PathName"] != null)
			{
				info.PathName = node.Attributes["PathName"].Value;
			}

			if (node.Attributes["LastPageIndex"] != null)
			{
				// The index is parsed as a 16-bit value, so text outside -32768..32767 or
				// non-numeric text makes short.Parse throw. A missing attribute leaves that field
				// at its default.
				info.LastPageIndex = (int)short.Parse(node.Attributes["LastPageIndex"].Value);
			}

			if (node.Attributes["LastWorkingTime"] != null)
			{
				info.LastWorkingTime = node.Attributes["LastWorkingTime"].Value;
			}

			if (node.Attributes["LastModifiedTime"] != null)
			{
				info.LastModifiedTime = node.Attributes["LastModifiedTime"].Value;
			}

			return info;
		}

		protected static string HShowLastFileListInfoToXml(RecentFileData info)
		{
			XmlWriterSettings xws = new XmlWriterSettings();
			// With no declaration, each string holds only the element itself, ready to be stored
			// as one entry.
			xws.OmitXmlDeclaration = true;
			xws.Indent = true;
			xws.NewLineChars = Environment.NewLine;

			System.Text.StringBuilder xmlWriter = new System.Text.StringBuilder();
			using (XmlWriter xw = XmlWriter.Create(xmlWriter, xws))
			{
				xw.WriteStartElement("LastFileListInfo");
				xw.WriteAttributeString("PathName", info.PathName);
				xw.WriteAttributeString("LastPageIndex", info.LastPageIndex.ToString());
				xw.WriteAttributeString("LastWorkingTime", info.LastWorkingTime);
				xw.WriteAttributeString("LastModifiedTime", info.LastModifiedTime);
				xw.WriteEndElement();
				xw.Flush();
			}

			return xmlWriter.ToString();
		}

		private void TruncateLastFileList(List<RecentFileData> allFileList)
		{
			if (allFileList == null)
			{
				return;
			}

			if (allFileList.Count == 0)
			{
				return;
			}

			// Keeps the first 50 entries: 53 entries lose indexes 50 to 52, and 50 or fewer are
			// left as they are.
			int initCount = allFileList.Count;
			if (50 < initCount)
			{
				int truncCount = initCount - 50;
				allFileList.RemoveRange(50, truncCount);
			}
		}
	}
}
