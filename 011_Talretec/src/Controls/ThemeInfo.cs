/*
 * Reads and writes theme settings in an INI file through IniManager, each entry addressed by a
 * name, "ThemeInfo", the setting name and "value". CultureName, IsRtlLayout and UxXmlName use the
 * application's name, with CultureName falling back to the Default entry when empty, while
 * SkinName always uses Default and so is shared. Each setter locks the manager, sets the value,
 * saves and then unlocks. CreateThemeInfo seeds a version's file from the default file before
 * building the object.
 */
using Talretec.Controls.Manager;
using System.IO;

namespace Talretec.Controls
{
	/// <summary>
	/// ThemeInfo.ini 파일의 내용을 관리한다.
	/// </summary>
	public sealed class ThemeInfo
	{
		readonly string defaultString = "Default";
		private string AppName { get; set; }
		private IniManager IniManager { get; set; }

		public ThemeInfo(string appName, string filePath)
		{
			AppName = appName;
			IniManager = new IniManager(filePath, true);
		}

		#region Interface Method

		/// <summary>
		/// ThemeInfo에 사용하는 CultureName('ko','en',...)
		/// </summary>
		public string CultureName
		{
			get
			{
				string value = IniManager.GetValue(this.AppName, "ThemeInfo", "CultureName", "value", false);

				// A missing or empty value for this application falls back to the Default entry,
				// which may itself be empty.
				if (string.IsNullOrEmpty(value))
				{
					value = IniManager.GetValue(this.defaultString, "ThemeInfo", "CultureName", "value", false);
				}
				return value;
			}
			set
			{
				IniManager.Lock();
				IniManager.SetValue(this.AppName, "ThemeInfo", "CultureName", "value", value, false);
				IniManager.Save(AppName);
				IniManager.Unlock();
			}
		}

		public bool? IsRtlLayout
		{
			get
			{
				string value = IniManager.GetValue(this.AppName, "ThemeInfo", "IsRtlLayout", "value", false);

				if (string.IsNullOrEmpty(value))
				{
					return null;
				}

				// Only the exact texts "true" and "True" give true; other non-empty text such as
				// "TRUE" or "1" gives false, and empty gives null.
				if (value == "true" || value == "True")
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				// Null leaves the file unchanged, so this setter cannot clear a stored value;
				// bool.ToString writes "True" or "False", which the getter reads back.
				if (value == null)
					return;

				IniManager.Lock();
				IniManager.SetValue(this.AppName, "ThemeInfo", "IsRtlLayout", "value", value.ToString(), false);
				IniManager.Save(AppName);
				IniManager.Unlock();
			}
		}

		/// <summary>
		/// ThemeInfo에 사용하는 SkinName('Default', '홍콩타이프' 등)
		/// </summary>
		public string SkinName
		{
			get
			{
				return IniManager.GetValue(defaultString, "ThemeInfo", "SkinName", "value", false);
			}
			set
			{
				IniManager.Lock();
				IniManager.SetValue(defaultString, "ThemeInfo", "SkinName", "value", value, false);
				IniManager.Save(defaultString);
				IniManager.Unlock();
			}
		}

		/// <summary>
		/// ThemeInfo에 사용하는 UxXmlName('기본UI')
		/// </summary>
		public string UxXmlName
		{
			get
			{
				return IniManager.GetValue(this.AppName, "ThemeInfo", "UxXmlName", "value", false);
			}
			set
			{
				IniManager.Lock();
				IniManager.SetValue(this.AppName, "ThemeInfo", "UxXmlName", "value", value, false);
				IniManager.Save(AppName);
				IniManager.Unlock();
			}
		}
		#endregion

		public static ThemeInfo CreateThemeInfo(string appName, string versionName)
		{
			string defaultThemeInfo = PathManager.GetDefaultThemeInfoPath();
			string themeInfo = PathManager.GetThemeInfoPath(versionName);
			// Copies only when the version file is missing and the default file exists; otherwise
			// the object is built over the given path as is.
			if (File.Exists(themeInfo) == false && File.Exists(defaultThemeInfo) == true)
			{
				string dir = Path.GetDirectoryName(themeInfo);
				if (Directory.Exists(dir) == false)
				{
					// A file bearing the directory's name would block CreateDirectory, so it is
					// deleted first; any error from creation is ignored, leaving File.Copy to fail
					// if the directory is still absent.
					if (File.Exists(dir) == true)
						File.Delete(dir);
					try { Directory.CreateDirectory(dir); } catch { }
				}
				File.Copy(defaultThemeInfo, themeInfo, true);
			}

			return new ThemeInfo(appName, themeInfo);
		}
	}
}
