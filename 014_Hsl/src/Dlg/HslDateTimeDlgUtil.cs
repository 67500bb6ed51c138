/*
 * Translates between the numeric locale identifiers used by the date-and-time dialog and the
 * values that dialog needs: the UI culture's default locale, positions in a language list,
 * date-format codes, formatted date strings, display names and calendar choices. Each method is a
 * fixed switch with its own fallback, mostly toward 1042, which is paired with ko-KR. The tables
 * do not all cover the same locales: 1065 has a date type, strings and a name but no list
 * position. GetLocale and GetSelectedIndex form a two-way table over positions 0 to 19.
 */
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Dlg
{
	public class HslDateTimeDlgUtil : IDateTimeDlgUtilSite
	{
		/// <summary>
		/// Codes returned by GetDateType as plain ints; the values are not contiguous, so callers
		/// receive each member's number rather than its name.
		/// </summary>
		private enum DateType
		{
			Yyyymmdd = 27,
			YyyymmddW_ja_jp = 28,
			Wwwwmmmmdyyyy = 29,
			Ddddmmmmdyyyy_ar_sa = 49,
			Yyyymmdd_zh_cn = 50,
			Yyyymmdd_zh_tw = 51,
			WwwwDdmmmmyyyy_de = 52,
			Ddmmmmyyyy_pt_br = 53,
			Ddmmmmyyyy_ru = 54,
			WwwwDMmmmYyyy_es_es = 55,
			Yyyymmdd_fa_ir = 56,
			DddddmmmmyyyyTime_it = 60,
			DddddmmmmyyyyTime_pl = 61,
			DddddmmmmyyyyTime_en_uk = 62,
			Dddddmmmmyyyy_nl_nl = 63,
			WwwwDmmmmYyyy_fr_fr = 64,
			DddddmmmmyyyyTime_vi = 65,
			DddddmmmmyyyyTime_th = 66,
			DddddmmmmyyyyTime_my = 67,
			DddddmmmmyyyyTime_lo = 68,
			DddddmmmmyyyyTime_fr_ca = 69,
		}

		public int GetDefaultLocale()
		{
			// The framework's culture name picks the default; es-ES and es-XL both give 3082, and
			// any culture not listed, including a null name, falls back to 1042.
			string culture = ((Framework)HslApp.Framework).GetCulture();

			int locale = 1042;

			switch (culture)
			{
				case "ko-KR":
					locale = 1042;
					break;
				case "en-US":
					locale = 1033;
					break;
				case "ja-JP":
					locale = 1041;
					break;
				case "zh-CN":
					locale = 2052;
					break;
				case "zh-TW":
					locale = 1028;
					break;
				case "ar-SA":
					locale = 1025;
					break;
				case "de-DE":
					locale = 1031;
					break;
				case "pt-BR":
					locale = 1046;
					break;
				case "es-ES":
				case "es-XL":
					locale = 3082;
					break;
				case "ru-RU":
					locale = 1049;
					break;
				case "fa-IR":
					locale = 1065;
					break;
				case "nl-NL":
					locale = 1043;
					break;
				case "fr-FR":
					locale = 1036;
					break;
				case "en-GB":
					locale = 2057;
					break;
				case "it-IT":
					locale = 1040;
					break;
				case "pl-PL":
					locale = 1045;
					break;
				case "vi-VN":
					locale = 1066;
					break;
				case "th-TH":
					locale = 1054;
					break;
				case "my-MM":
					locale = 1109;
					break;
				case "lo":
					locale = 84;
					break;
				case "fr-CA":
					locale = 3084;
					break;
				default:
					locale = 1042;
					break;
			}

			return locale;
		}

		/// <summary>
		/// Maps a list position to a locale; any position outside 0 to 19, including -1, yields
		/// 1042, the same as position 0.
		/// </summary>
		public int GetLocale(int selectedIndex)
		{
			int locale = 0;

			switch (selectedIndex)
			{
				case 0:
					locale = 1042;
					break;
				case 1:
					locale = 1033;
					break;
				case 2:
					locale = 1041;
					break;
				case 3:
					locale = 2052;
					break;
				case 4:
					locale = 1028;
					break;
				case 5:
					locale = 1025;
					break;
				case 6:
					locale = 1031;
					break;
				case 7:
					locale = 1046;
					break;
				case 8:
					locale = 3082;
					break;
				case 9:
					locale = 1049;
					break;
				case 10:
					locale = 1043;
					break;
				case 11:
					locale = 1036;
					break;
				case 12:
					locale = 2057;
					break;
				case 13:
					locale = 1040;
					break;
				case 14:
					locale = 1045;
					break;
				case 15:
					locale = 1066;
					break;
				case 16:
					locale = 1054;
					break;
				case 17:
					locale = 1109;
					break;
				case 18:
					locale = 84;
					break;
				case 19:
					locale = 3084;
					break;
				default:
					locale = 1042;
					break;
			}

			return locale;
		}

		/// <summary>
		/// Inverse of GetLocale: each locale that GetLocale returns maps back to its own position,
		/// so GetLocale(8) is 3082 and 3082 gives 8. 1034 also lands on 8, so a stored 1034 reads
		/// back as 3082 through GetLocale. Unlisted locales such as 1065 give position 0.
		/// </summary>
		public int GetSelectedIndex(int locale)
		{
			int selectedIndex = -1;

			switch (locale)
			{
				case 1042:
					selectedIndex = 0;
					break;
				case 1033:
					selectedIndex = 1;
					break;
				case 1041:
					selectedIndex = 2;
					break;
				case 2052:
					selectedIndex = 3;
					break;
				case 1028:
					selectedIndex = 4;
					break;
				case 1025:
					selectedIndex = 5;
					break;
				case 1031:
					selectedIndex = 6;
					break;
				case 1046:
					selectedIndex = 7;
					break;
				case 1034:
				case 3082:
					selectedIndex = 8;
					break;
				case 1049:
					selectedIndex = 9;
					break;
				case 1043:
					selectedIndex = 10;
					break;
				case 1036:
					selectedIndex = 11;
					break;
				case 2057:
					selectedIndex = 12;
					break;
				case 1040:
					selectedIndex = 13;
					break;
				case 1045:
					selectedIndex = 14;
					break;
				case 1066:
					selectedIndex = 15;
					break;
				case 1054:
					selectedIndex = 16;
					break;
				case 1109:
					selectedIndex = 17;
					break;
				case 84:
					selectedIndex = 18;
					break;
				case 3084:
					selectedIndex = 19;
					break;
				default:
					selectedIndex = 0;
					break;
			}

			return selectedIndex;
		}

		/// <summary>
		/// Returns a DateType code for the locale; 1034 and 3082 share the Spanish code, and
		/// anything unlisted gets the same code as 1042, Yyyymmdd (27).
		/// </summary>
		public int GetDateType(int locale)
		{
			int dateType = -1;

			switch (locale)
			{
				case 1042:
					dateType = (int)DateType.Yyyymmdd;
					break;
				case 1033:
					dateType = (int)DateType.Wwwwmmmmdyyyy;
					break;
				case 1041:
					dateType = (int)DateType.YyyymmddW_ja_jp;
					break;
				case 2052:
					dateType = (int)DateType.Yyyymmdd_zh_cn;
					break;
				case 1028:
					dateType = (int)DateType.Yyyymmdd_zh_tw;
					break;
				case 1025:
					dateType = (int)DateType.Ddddmmmmdyyyy_ar_sa;
					break;
				case 1031:
					dateType = (int)DateType.WwwwDdmmmmyyyy_de;
					break;
				case 1046:
					dateType = (int)DateType.Ddmmmmyyyy_pt_br;
					break;
				case 1034:
				case 3082:
					dateType = (int)DateType.WwwwDMmmmYyyy_es_es;
					break;
				case 1049:
					dateType = (int)DateType.Ddmmmmyyyy_ru;
					break;
				case 1065:
					dateType = (int)DateType.Yyyymmdd_fa_ir;
					break;
				case 1043:
					dateType = (int)DateType.Dddddmmmmyyyy_nl_nl;
					break;
				case 1036:
					dateType = (int)DateType.WwwwDmmmmYyyy_fr_fr;
					break;
				case 2057:
					dateType = (int)DateType.DddddmmmmyyyyTime_en_uk;
					break;
				case 1040:
					dateType = (int)DateType.DddddmmmmyyyyTime_it;
					break;
				case 1045:
					dateType = (int)DateType.DddddmmmmyyyyTime_pl;
					break;
				case 1066:
					dateType = (int)DateType.DddddmmmmyyyyTime_vi;
					break;
				case 1054:
					dateType = (int)DateType.DddddmmmmyyyyTime_th;
					break;
				case 1109:
					dateType = (int)DateType.DddddmmmmyyyyTime_my;
					break;
				case 84:
					dateType = (int)DateType.DddddmmmmyyyyTime_lo;
					break;
				case 3084:
					dateType = (int)DateType.DddddmmmmyyyyTime_fr_ca;
					break;
				default:
					dateType = (int)DateType.Yyyymmdd;
					break;
			}

			return dateType;
		}

		public System.Collections.Generic.List<string> GetDateTimeString(int locale, int calType)
		{
			// A new manager is created on every call, so nothing is cached between calls.
			HslDateTimeManager manager = new HslDateTimeManager();
			if(manager == null) return null;

			System.Collections.Generic.List<string> list = null;

			// The locale is turned back into a culture name and passed with calType unchanged;
			// 1034 and 3082 both use es-ES, and unlisted locales use ko-KR, so strings are only
			// requested for a culture named in this switch.
			switch (locale)
			{
				case 1042:
					list = manager.GetDateTimeStrings("ko-KR", (int)calType);
					break;
				case 1033:
					list = manager.GetDateTimeStrings("en-US", (int)calType);
					break;
				case 1041:
					list = manager.GetDateTimeStrings("ja-JP", (int)calType);
					break;
				case 2052:
					list = manager.GetDateTimeStrings("zh-CN", (int)calType);
					break;
				case 1028:
					list = manager.GetDateTimeStrings("zh-TW", (int)calType);
					break;
				case 1025:
					list = manager.GetDateTimeStrings("ar-SA", (int)calType);
					break;
				case 1031:
					list = manager.GetDateTimeStrings("de-DE", (int)calType);
					break;
				case 1046:
					list = manager.GetDateTimeStrings("pt-BR", (int)calType);
					break;
				case 1034:
				case 3082:
					list = manager.GetDateTimeStrings("es-ES", (int)calType);
					break;
				case 1049:
					list = manager.GetDateTimeStrings("ru-RU", (int)calType);
					break;
				case 1065:
					list = manager.GetDateTimeStrings("fa-IR", (int)calType);
					break;
				case 1043:
					list = manager.GetDateTimeStrings("nl-NL", (int)calType);
					break;
				case 1036:
					list = manager.GetDateTimeStrings("fr-FR", (int)calType);
					break;
				case 2057:
					list = manager.GetDateTimeStrings("en-GB", (int)calType);
					break;
				case 1040:
					list = manager.GetDateTimeStrings("it-IT", (int)calType);
					break;
				case 1045:
					list = manager.GetDateTimeStrings("pl-PL", (int)calType);
					break;
				case 1066:
					list = manager.GetDateTimeStrings("vi-VN", (int)calType);
					break;
				case 1054:
					list = manager.GetDateTimeStrings("th-TH", (int)calType);
					break;
				case 1109:
					list = manager.GetDateTimeStrings("my-MM", (int)calType);
					break;
				case 84:
					list = manager.GetDateTimeStrings("lo", (int)calType);
					break;
				case 3084:
					list = manager.GetDateTimeStrings("fr-CA", (int)calType);
					break;
				default:
					list = manager.GetDateTimeStrings("ko-KR", (int)calType);
					break;
			}

			return list;
		}

		/// <summary>
		/// Looks up a localized display name through the engine's string manager by resource key;
		/// unlisted locales get the key used for 1042.
		/// </summary>
		public string GetLanguageName(int locale, Talretec.Controls.Engine engine)
		{
			string languageName = string.Empty;
			switch (locale)
			{
				case 1042:
					languageName = engine.StringManager.GetString("IDS_LANG_KOR", false);
					break;
				case 1033:
					languageName = engine.StringManager.GetString("IDS_LANG_ENU", false);
					break;
				case 1041:
					languageName = engine.StringManager.GetString("IDS_LANG_JPN", false);
					break;
				case 2052:
					languageName = engine.StringManager.GetString("IDS_LANG_CHS", false);
					break;
				case 1028:
					languageName = engine.StringManager.GetString("IDS_LANG_CHT", false);
					break;
				case 1025:
					languageName = engine.StringManager.GetString("IDS_LANG_ARA", false);
					break;
				case 1031:
					languageName = engine.StringManager.GetString("IDS_LANG_DEU", false);
					break;
				case 1046:
					languageName = engine.StringManager.GetString("IDS_LANG_PTB", false);
					break;
				case 1034:
				case 3082:
					languageName = engine.StringManager.GetString("IDS_LANG_SPA", false);
					break;
				case 1049:
					languageName = engine.StringManager.GetString("IDS_LANG_RUS", false);
					break;
				case 1065:
					languageName = engine.StringManager.GetString("IDS_LANG_FAR", false);
					break;
				case 1043:
					languageName = engine.StringManager.GetString("IDS_LANG_NLD", false);
					break;
				case 1036:
					languageName = engine.StringManager.GetString("IDS_LANG_FRA", false);
					break;
				case 2057:
					languageName = engine.StringManager.GetString("IDS_LANG_ENG", false);
					break;
				case 1040:
					languageName = engine.StringManager.GetString("IDS_LANG_ITA", false);
					break;
				case 1045:
					languageName = engine.StringManager.GetString("IDS_LANG_POL", false);
					break;
				case 1066:
					languageName = engine.StringManager.GetString("IDS_LANG_VIE", false);
					break;
				case 1054:
					languageName = engine.StringManager.GetString("IDS_LANG_THA", false);
					break;
				case 1109:
					languageName = engine.StringManager.GetString("IDS_LANG_BUR", false);
					break;
				case 84:
					languageName = engine.StringManager.GetString("IDS_LANG_LAO", false);
					break;
				case 3084:
					languageName = engine.StringManager.GetString("IDS_LANG_FRCA", false);
					break;
				default:
					languageName = engine.StringManager.GetString("IDS_LANG_KOR", false);
					break;
			}

			return languageName;
		}

		public void UpdateCalTypeCombo(int locale, Combo calTypeCombo, Engine engine)
		{
			// SelectedIndex is set to 0 before any item is added, and this method does not clear
			// existing items.
			calTypeCombo.SelectedIndex = 0;
			// This entry is added for every locale, so it is always the first entry this method
			// adds.
			calTypeCombo.Add(new Data(engine.StringManager.GetString("IDS_HeaderfooterDominical", false)));

			switch (locale)
			{
				// 1025 adds two more entries and selects position 1; 1041 and 1028 add one entry
				// each, 1042 adds two, and every other locale keeps only the first entry with
				// position 0 selected.
				case 1025:
					calTypeCombo.Add(new Data(engine.StringManager.GetString("IDS_HeaderfooterAraEra", false)));
					calTypeCombo.Add(new Data(engine.StringManager.GetString("IDS_HeaderfooterAraUmal", false)));
					calTypeCombo.SelectedIndex = 1;
					break;
				case 1041:
					calTypeCombo.Add(new Data(engine.StringManager.GetString("IDS_HeaderfooterJapanEra", false)));
					break;
				case 1028:
					calTypeCombo.Add(new Data(engine.StringManager.GetString("IDS_HeaderfooterChinaEra", false)));
					break;
				case 1042:
					calTypeCombo.Add(new Data(engine.StringManager.GetString("IDS_HeaderfooterKoreaLunisolar", false)));
					calTypeCombo.Add(new Data(engine.StringManager.GetString("IDS_HeaderfooterKoreaEra", false)));
					break;
				default:
					break;
			}
		}
	}
}
