using System;
using Talretec.Office.Dlg;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Actor.Format
{
	/// <summary>
	/// 가로 선을 넣는 액터 클래스이다.
	/// </summary>
	internal class HorizontalLineDlgActor : HwordDlgActor
	{
		/// <summary>
		/// 대화상자 파라미터 셋 변환 객체를 생성한다.
		/// </summary>
		/// <returns>대화상자 파라미터 셋 변환 객체</returns>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			return new HorizontalLineDlgParameterSetConvert(0, SetId);
		}

		/// <summary>
		/// 가로 선을 넣는 대화상자 파라미터 셋 변환 클래스이다.
		/// </summary>
		private class HorizontalLineDlgParameterSetConvert : IParameterSetConverter
		{
			/// <summary>
			/// 대화상자 파라미터 셋 ID
			/// </summary>
			private int dlgSetId;

			/// <summary>
			/// 엔진 파라미터 셋 ID
			/// </summary>
			private int engineSetId;

			/// <summary>
			/// 가로선 파라미터 셋 변환 클래스 생성자이다.
			/// </summary>
			/// <param name="dlgSetId">대화상자 파라미터 셋 ID</param>
			/// <param name="engineSetId">엔진 파라미터 셋 ID</param>
			public HorizontalLineDlgParameterSetConvert(int dlgSetId, int engineSetId)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
			}

			/// <summary>
			/// 엔진 파라미터 셋을 대화상자 파라미터 셋으로 변환한다.
			/// </summary>
			/// <param name="engineSet">엔진 파라미터 셋</param>
			/// <returns>대화상자 파라미터 셋</returns>
			public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
			{
				TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

				// Algin
				if (engineSet.ItemExist(512))
				{
					int v_align = -1;
					v_align = engineSet.GetInt(512);

					dlgSet.SetInt(1, 2, v_align);
				}

				// Size Ratio
				if (engineSet.ItemExist(513))
				{
					int v_sizeRatio = -1;
					v_sizeRatio = engineSet.GetInt(513);

					dlgSet.SetInt(2, 2, v_sizeRatio == 0 ? 1 : 0);
				}

				// Height
				if (engineSet.ItemExist(514))
				{
					int v_height = -1;
					v_height = engineSet.GetInt(514);
					// Engine heights are twips while the dialog works in EMU; the cast truncates
					// toward zero.
					v_height = (int)HwordUnitConverter.ConvertTwipToEmu(v_height);			// Twip -> Emu

					dlgSet.SetInt(3, 2, v_height);
				}

				// Transparency
				if (engineSet.ItemExist(515))
				{
					int v_transparency = -1;
					v_transparency = engineSet.GetInt(515);

					dlgSet.SetInt(4, 2, v_transparency);
				}

				// LineStyle Parameter Set
				if (engineSet.ItemExist(516))
				{
					// The nested set is disposed right after SetItemSet, so SetItemSet must keep
					// its own copy rather than the passed instance.
					TalretecParameterSet itemLine = engineSet.GetItemSet(516);
					dlgSet.SetItemSet(5, itemLine);
					itemLine.Dispose();
					itemLine = null;
				}

				// Line Type ( Dialog 내부 임시 )
				if (engineSet.ItemExist(517))
				{
					int v_lineType = -1;
					v_lineType = engineSet.GetInt(517);

					dlgSet.SetInt(6, 2, v_lineType);
				}
				
				// Sharp
				if (engineSet.ItemExist(518))
				{
					int v_sharp = -1;
					v_sharp = engineSet.GetInt(518);

					// Engine item 518 goes to dialog item 0, not 7, breaking the otherwise
					// sequential numbering.
					dlgSet.SetInt(0, 2, v_sharp);
				}

				return dlgSet;
			}

			/// <summary>
			/// 대화상자 파라미터 셋을 엔진 파라미터 셋으로 변환한다.
			/// </summary>
			/// <param name="dlgSet">대화상자 파라미터 셋</param>
			/// <returns>엔진 파라미터 셋</returns>
			public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
			{
				TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

				// The dialog's item 2 decides both the engine item 513 flag and whether the align
				// value is a length needing unit conversion; only type 1 is treated as a length.
				int lineType = dlgSet.GetInt(2);

				// Type 1 maps to 0 and every other value to 1, so unexpected types fall into the
				// non-1 branch.
				if (lineType == 1)
				{
					engineSet.SetInt(513, 2, 0);
				}
				else
				{
					engineSet.SetInt(513, 2, 1);
				}

				// Align
				int v_align = dlgSet.GetInt(1);

				if (lineType == 1)
				{
					// Only for type 1 is align converted from EMU back to twips; otherwise it
					// passes through unchanged as a code.
					v_align = (int)HwordUnitConverter.ConvertEmuToTwip(v_align);	// Emu -> Twip	
				}
				engineSet.SetInt(512, 2, v_align);
				
				// Height
				int v_height = dlgSet.GetInt(3);
				// Height is always converted EMU to twips here, mirroring the twip-to-EMU step in
				// ToDlgSet; the (int) cast truncates any fraction.
				v_height = (int)HwordUnitConverter.ConvertEmuToTwip(v_height);					// Emu -> Twip	
				engineSet.SetInt(514, 2, v_height);

				// Transparency
				int v_transparency = dlgSet.GetInt(4);
				engineSet.SetInt(515, 2, v_transparency);

				// LineStyle
				TalretecParameterSet itemLineStyle = dlgSet.GetItemSet(5);
				engineSet.SetItemSet(516, itemLineStyle);
				itemLineStyle.Dispose();
				itemLineStyle = null;

				// Line Type
				int v_lineType = dlgSet.GetInt(6);
				engineSet.SetInt(517, 2, v_lineType);

				// Sharp
				int v_sharp = dlgSet.GetInt(0);
				engineSet.SetInt(518, 2, v_sharp);

				return engineSet;
			}
		}
	}
}
