namespace Hsl.Dlg
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	using Talretec.Controls;
	using Talretec.Controls.Panels;
	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;

	using Hsl.Controls.Widget;

	using GroupBox = Talretec.Controls.Panels.GroupBox;

	/// <summary>
	/// Dialog that builds a custom theme font set: title and body fonts for three script groups,
	/// each pair shown in a preview widget that redraws whenever a combo commits or its text
	/// changes.
	/// </summary>
	internal sealed class CreateThemeFontDlg : ParameterSetDlg
	{
		/// <summary>
		/// Values are the parameter-set item indices used by the binder and by Set.GetString, so
		/// the order must match the set the dialog is opened with.
		/// </summary>
		public enum ItemId
		{
			None = -1,

			IDC_UserCustom,			///< 사용자 정의
			IDC_KoreanTitleFont,	///< 한글 제목 글꼴
			IDC_KoreanBodyFont,		///< 한글 본문 글꼴
			IDC_EnglishTitleFont,	///< 영어 제목 글꼴
			IDC_EnglishBodyFont,	///< 영어 본문 글꼴
			IDC_ComplexTitleFont,	///< 복합 글 스크립트 글꼴 : 제목
			IDC_ComplexBodyFont,	///< 복합 글 스크립트 글꼴 : 본문

			IDC_PreviewEaFont,		///< 미리보기 : 한글
			IDC_PreviewLatinFont,	///< 미리보기 : 영어
			IDC_PreviewComplexFont,	///< 미리보기 : 복합 글 스크립트			
		}

		public enum SetId
		{
			Main = 0,
		}

		public CreateThemeFontDlg( Engine engine ) : base(engine, "hshow_theme_font_dlg.xml")
		{
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			// Runs before InitCommanding, so filling the combos fires no preview redraws; the
			// previews are drawn once explicitly at the end of OnInitDialog.
			InitFontFaceNameCtrl();

			//한국어가 아닐 경우 한글 테마 글꼴 그룹 숨기기
			if( !Engine.Framework.IsKoKR() )
			{
				if (Find("IDC_KoreanFont", true) is GroupBox koreanFontControl)
				{
					koreanFontControl.Visibility = AttrType.Visibility.Hidden;
				}
			}
			
			// Handlers are attached before the user-name edit is bound, so the combo commit events
			// run ahead of the binder's own handling.
			InitCommanding(); // 바인더 하기 전 커밋 이벤트부터 먼저 실행
			Binder.BindEdit( Find("IDC_UserCustom", true) as ITalretecTextEditable, Set, (int)ItemId.IDC_UserCustom, false );

			// Draws the previews from the values already in Set, because no combo event has fired
			// yet.
			DrawPreviewEaFont();
			DrawPreviewLatinFont();
			DrawPreviewComplexFont();

			if( Find("IDC_UserCustom", true) is Edit edit )
			{
				edit.Focus();
			}
		}

		void EaMajorCombo_Commanding(object sender, EventArgs e)
		{
			DrawPreviewEaFont();
		}

		void EaMinorCombo_Commanding(object sender, EventArgs e)
		{
			DrawPreviewEaFont();
		}

		void LatinMajorCombo_Commanding(object sender, EventArgs e)
		{
			DrawPreviewLatinFont();
		}

		void LatinMinorCombo_Commanding(object sender, EventArgs e)
		{
			DrawPreviewLatinFont();
		}

		void ComplexMajorCombo_Commanding(object sender, EventArgs e)
		{
			DrawPreviewComplexFont();
		}

		void ComplexMinorCombo_Commanding(object sender, EventArgs e)
		{
			DrawPreviewComplexFont();
		}

		void EaMajorCombo_TextChanged(object sender, TextChangedEventArgs e)
		{
			DrawPreviewEaFont();
		}

		void EaMinorCombo_TextChanged(object sender, TextChangedEventArgs e)
		{
			DrawPreviewEaFont();
		}

		void LatinMajorCombo_TextChanged(object sender, TextChangedEventArgs e)
		{
			DrawPreviewLatinFont();
		}

		void LatinMinorCombo_TextChanged(object sender, TextChangedEventArgs e)
		{
			DrawPreviewLatinFont();
		}

		void ComplexMajorCombo_TextChanged(object sender, TextChangedEventArgs e)
		{
			DrawPreviewComplexFont();
		}

		void ComplexMinorCombo_TextChanged(object sender, TextChangedEventArgs e)
		{
			DrawPreviewComplexFont();
		}


		/// <summary>
		/// Fills and binds the font combos. If the frame, font helper or any of the four
		/// Korean/English combos is missing, it returns early and none of the combos is filled or
		/// bound, including the complex-script ones.
		/// </summary>
		private void InitFontFaceNameCtrl()
		{
			var iHslFrame = HslApp.Instance.Current;
			if (iHslFrame == null)
			{
				return;
			}

			var iHslTextFontHelper = iHslFrame.GetTextFontHelper();
			if (iHslTextFontHelper == null)
			{
				return;
			}

			// 한글 제목 글꼴 초기화
			if (!(Find("IDC_KoreanTitleFont", true) is Combo comKoTitle))
			{
				return;
			}

			// 한글 본문 글꼴 초기화
			if (!(Find("IDC_KoreanBodyFont", true) is Combo comKoBody))
			{
				return;
			}

			// 영어(라틴) 제목 글꼴 초기화
			if (!(Find("IDC_EnglishTitleFont", true) is Combo comEngTitle))
			{
				return;
			}

			// 영어(라틴) 본문 글꼴 초기화
			if (!(Find("IDC_EnglishBodyFont", true) is Combo comEngBody))
			{
				return;
			}

			var framework = HslApp.Framework;

			// On Korean systems each combo gets its own script's fonts and item index. Elsewhere
			// the Korean-labelled combos take Latin fonts and English item indices, and the
			// English-labelled combos take East Asian fonts and Korean item indices, so each item
			// index still holds fonts of its own script.
			if (framework.IsKoKR())
			{
				// '한글 제목 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comKoTitle, iHslTextFontHelper.GetEastAsianFonts(), (int)ItemId.IDC_KoreanTitleFont);

				// '한글 본문 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comKoBody, iHslTextFontHelper.GetEastAsianFonts(), (int)ItemId.IDC_KoreanBodyFont);

				// '영어(라틴) 제목 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comEngTitle, iHslTextFontHelper.GetLatinFonts(), (int)ItemId.IDC_EnglishTitleFont);

				// '영어(라틴) 본문 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comEngBody, iHslTextFontHelper.GetLatinFonts(), (int)ItemId.IDC_EnglishBodyFont);
			}
			else
			{
				// 한국어가 아닐 경우 테마 글꼴 그룹 텍스트 교체
				var koreanFontGroup = Find("IDC_KoreanFontGroup", true) as GroupBox;
				var englishFontGroup = Find("IDC_EnglishFontGroup", true) as GroupBox;
				if (koreanFontGroup != null && englishFontGroup != null)
				{
					// The captions swap to match the swapped font lists: the first group now edits
					// English fonts.
					koreanFontGroup.Caption = HslApp.StringManager.GetString("IDS_EnglishFont", false);
					englishFontGroup.Caption = HslApp.StringManager.GetString("IDS_KoreanFont", false);
				}

				// 한국어가 아닐 경우 한글/영어 미리보기 교체
				var previewEaFont = Find("IDC_PreviewEaFont", true) as HslPreviewThemeFontWidget;
				var previewLatinFont = Find("IDC_PreviewLatinFont", true) as HslPreviewThemeFontWidget;
				if (previewEaFont != null && previewLatinFont != null)
				{
					// The preview types swap as well. DrawPreviewEaFont and DrawPreviewLatinFont
					// read Type to decide which item indices to show, so this must stay consistent
					// with the index swap below.
					previewEaFont.Type = HslPreviewThemeFontWidget.LanguageType.Latin;
					previewLatinFont.Type = HslPreviewThemeFontWidget.LanguageType.EastAsian;
				}

				// '한글 제목 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comKoTitle, iHslTextFontHelper.GetLatinFonts(), (int)ItemId.IDC_EnglishTitleFont);

				// '한글 본문 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comKoBody, iHslTextFontHelper.GetLatinFonts(), (int)ItemId.IDC_EnglishBodyFont);

				// '영어(라틴) 제목 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comEngTitle, iHslTextFontHelper.GetEastAsianFonts(), (int)ItemId.IDC_KoreanTitleFont);

				// '영어(라틴) 본문 글꼴' combobox 어니언 폰트 설정
				InitFontNameCtrl(comEngBody, iHslTextFontHelper.GetEastAsianFonts(), (int)ItemId.IDC_KoreanBodyFont);
			}

			// '복합 글 스크립트 제목 글꼴' combobox 어니언 폰트 설정
			var comboComplexTitle = Find("IDC_ComplexTitleFont", true) as Combo;
			if ( comboComplexTitle != null )
			{
				InitFontNameCtrl(comboComplexTitle, iHslTextFontHelper.GetComplexFonts(), (int)ItemId.IDC_ComplexTitleFont);
			}

			// '복합 글 스크립트 본문 글꼴' combobox 어니언 폰트 설정
			var comboComplexBody = Find("IDC_ComplexBodyFont", true) as Combo;
			if (comboComplexBody != null)
			{
				InitFontNameCtrl(comboComplexBody, iHslTextFontHelper.GetComplexFonts(), (int)ItemId.IDC_ComplexBodyFont);
			}
		}

		/// <summary>
		/// 원하는 콤보박스에 폰트 정보를 리스트에 추가하는 함수
		/// </summary>
		/// <param name="combo">폰트 정보를 추가할 콤보 박스</param>
		/// <param name="fontNames">추가될 폰트 정보</param>
		/// <param name="itemID">콤보 박스의 ItemID</param>
		private void InitFontNameCtrl(Combo combo, List<KeyValuePair<string, bool>> fontNames, int itemID)
		{
			var iHslFrame = HslApp.Instance.Current;
			if (iHslFrame == null)
			{
				return;
			}

			var iHslTextFontHelper = iHslFrame.GetTextFontHelper();
			if (iHslTextFontHelper == null)
			{
				return;
			}

			var manager = (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager;
			if (manager == null)
			{
				return;
			}

			if (combo == null)
			{
				return;
			}

			if (fontNames != null)
			{
				foreach (var pair in fontNames)
				{
					combo.Add(new Data(pair.Key, manager.GetFontTypeImage(iHslTextFontHelper.GetFontImageIndex(pair.Key, pair.Value))));
				}

				// Binding comes after the items are added, so the bound value can match an
				// existing entry.
				Binder.BindEdit(combo, Set, itemID, false);
			}
		}

		/// <summary>
		/// 이벤트 등록
		/// </summary>
		private void InitCommanding()
		{
			// '한글 제목' combobox 이벤트 등록
			if (Find("IDC_KoreanTitleFont", true) is Combo comKoTitle)
			{
				comKoTitle.Commanding += EaMajorCombo_Commanding;
				comKoTitle.TextChanged += EaMajorCombo_TextChanged;
			}

			// '한글 본문' combobox 이벤트 등록
			if (Find("IDC_KoreanBodyFont", true) is Combo comKoBody )
			{
				comKoBody.Commanding += EaMinorCombo_Commanding;
				comKoBody.TextChanged += EaMinorCombo_TextChanged;
			}

			// '영어(라틴) 제목' combobox 이벤트 등록
			if (Find("IDC_EnglishTitleFont", true) is Combo comEngTitle)
			{
				comEngTitle.Commanding += LatinMajorCombo_Commanding;
				comEngTitle.TextChanged += LatinMajorCombo_TextChanged;
			}

			// '영어(라틴) 본문' combobox 이벤트 등록
			if (Find("IDC_EnglishBodyFont", true) is Combo comEngBody)
			{
				comEngBody.Commanding += LatinMinorCombo_Commanding;
				comEngBody.TextChanged += LatinMinorCombo_TextChanged;
			}

			// '복합 글 스크립트 제목' combobox 이벤트 등록
			var comboComplexTitle = Find("IDC_ComplexTitleFont", true) as Combo;
			if (comboComplexTitle != null)
			{
				comboComplexTitle.Commanding += ComplexMajorCombo_Commanding;
				comboComplexTitle.TextChanged += ComplexMajorCombo_TextChanged;
			}

			// '복합 글 스크립트 본문' combobox 이벤트 등록
			var comboComplexBody = Find("IDC_ComplexBodyFont", true) as Combo;
			if (comboComplexBody != null)
			{
				comboComplexBody.Commanding += ComplexMinorCombo_Commanding;
				comboComplexBody.TextChanged += ComplexMinorCombo_TextChanged;
			}
		}


		/// <summary>
		/// 한글 글꼴 미리보기 다시 그리기
		/// </summary>
		private void DrawPreviewEaFont()
		{
			var previewEaFont = Find("IDC_PreviewEaFont", true) as HslPreviewThemeFontWidget;
			if (previewEaFont != null)
			{
				// 한국어가 아닐 경우 인덱스가 한글 미리보기는 3,4/ 영어 미리보기는 1,2
				int titleFontId = (int)ItemId.IDC_KoreanTitleFont;
				int bodyFontId = (int)ItemId.IDC_KoreanBodyFont;
				if (previewEaFont.Type == HslPreviewThemeFontWidget.LanguageType.Latin)
				{
					titleFontId = (int)ItemId.IDC_EnglishTitleFont;
					bodyFontId = (int)ItemId.IDC_EnglishBodyFont;
				}

				previewEaFont.MajorFontName = Set.GetString(titleFontId);
				previewEaFont.MinorFontName = Set.GetString(bodyFontId);
				previewEaFont.InvalidateVisual();
			}
		}

		/// <summary>
		/// 라틴 글꼴 미리보기 다시 그리기
		/// </summary>
		private void DrawPreviewLatinFont()
		{
			var previewLatinFont = Find("IDC_PreviewLatinFont", true) as HslPreviewThemeFontWidget;
			if (previewLatinFont != null)
			{
				// 한국어가 아닐 경우 인덱스가 영어 미리보기는 3,4/ 한글 미리보기는 1,2
				int titleFontId = (int)ItemId.IDC_EnglishTitleFont;
				int bodyFontId = (int)ItemId.IDC_EnglishBodyFont;
				if (previewLatinFont.Type == HslPreviewThemeFontWidget.LanguageType.EastAsian)
				{
					titleFontId = (int)ItemId.IDC_KoreanTitleFont;
					bodyFontId = (int)ItemId.IDC_KoreanBodyFont;
				}

				previewLatinFont.MajorFontName = Set.GetString(titleFontId);
				previewLatinFont.MinorFontName = Set.GetString(bodyFontId);
				previewLatinFont.InvalidateVisual();
			}
		}

		/// <summary>
		/// 복합 글 스크립트 글꼴 미리보기 다시 그리기
		/// </summary>
		private void DrawPreviewComplexFont()
		{
			var previewComplexFont = Find("IDC_PreviewComplexFont", true) as HslPreviewThemeFontWidget;
			if (previewComplexFont != null)
			{
				previewComplexFont.MajorFontName = Set.GetString((int)ItemId.IDC_ComplexTitleFont);
				previewComplexFont.MinorFontName = Set.GetString((int)ItemId.IDC_ComplexBodyFont);
				previewComplexFont.InvalidateVisual();
			}
		}
	}
}
