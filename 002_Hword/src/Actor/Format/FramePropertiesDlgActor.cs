/*
 * Translates text box position settings between the engine's parameter set and the dialog's set,
 * which use different item numbers and different codes for the same choices. The actor supplies a
 * custom converter. ToDlgSet fills the dialog from engine values, and ToEngineSet turns the dialog
 * result back, remapping enumerations through paired switch tables so most values survive the
 * round trip. Most items are copied only when present.
 */
using TalretecParameterSetModule;
using Talretec.Office.Dlg;

namespace Hword.Actor.Format
{
	/// <summary>
	/// 글상자 도형속성을 나타내는 클래스입니다.
	/// </summary>
	class FramePropertiesDlgActor : HwordDlgActor
	{
		/// <summary>
		/// 대화상자를 인자로 넘겨줄 때 필요한 타입 변환 커넥터를 생성
		/// </summary>
		/// <returns>대화상자를 인자로 넘겨줄 때 필요한 타입 변환 커넥터</returns>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			// Dialog set ID 0 and the actor's SetId are handed to the converter, which keeps them
			// to create a new set in each direction.
			return new FramePropertiesDlgParameterSetConvert(0, SetId);
		}
		
		/// <summary>
		/// 글상자 속성 대화상자를 위한 ParameterSet 컨버터
		/// </summary>
		class FramePropertiesDlgParameterSetConvert : IParameterSetConverter
		{
			/// <summary>
			/// 대화상자의 ParameterSet의 ID
			/// </summary>
			int dlgSetId;

			/// <summary>
			/// 엔진의 ParameterSet의 ID
			/// </summary>
			int engineSetId;

			/// <summary>
			/// 글상자 속성 대화상자를 위한 ParameterSet 컨버터의 생성자
			/// </summary>
			/// <param name="dlgSetId">대화상자의 ParameterSet의 ID</param>
			/// <param name="engineSetId">엔진의 ParameterSet의 ID</param>
			public FramePropertiesDlgParameterSetConvert(int dlgSetId
				, int engineSetId)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
			}

			/// <summary>
			/// ParameterSet of Engine to Dialog
			/// </summary>
			/// <param name="engineSet">ParameterSet of Engine</param>
			/// <returns>converted Dialog's ParameterSet from Engine's ParameterSet</returns>
			public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
			{
				TalretecParameterSet dlgSet = new TalretecParameterSet(this.dlgSetId);

				// Item 523 is read even when absent. Only engine code 2 becomes dialog kind 1, and
				// every other code becomes 0.
				int v_type = engineSet.GetInt(523);
				int tmpPosKind;
				tmpPosKind = 0;
				if (v_type == 2)
				{
					tmpPosKind = 1;
				}
				dlgSet.SetInt(0, 5, tmpPosKind);


				int v_offset_X,v_offset_Y;
				if (engineSet.ItemExist(512))
				{
					float tmpOffsetX = engineSet.GetFloat(512);
					dlgSet.SetFloat(2, 10, tmpOffsetX);
				}
				// The flag is inverted: a nonzero engine 520 gives dialog item 1 = 0, and 0 gives
				// 1. ToEngineSet inverts it back.
				v_offset_X = engineSet.GetInt(520);
				dlgSet.SetInt(1, 5
					, (v_offset_X != 0 ? 0 : 1));

				v_offset_Y = engineSet.GetInt(519);
				dlgSet.SetInt(3, 5
					, v_offset_Y);

				if (engineSet.ItemExist(513))
				{
					float tmpOffseY = engineSet.GetFloat(513);
					dlgSet.SetFloat(4, 10, tmpOffseY);
				}

				// A float alignment in 514 goes to dialog item 5 and suppresses item 6. Only
				// without it is the 524 option copied, with codes 1 and 2 swapped and others
				// unchanged.
				if (engineSet.ItemExist(514))
				{
					float tmpHAlig = engineSet.GetFloat(514);
					dlgSet.SetFloat(5, 10, tmpHAlig);
				}
				else
				{
					int v_h_option_type = engineSet.GetInt(524);
					switch (v_h_option_type)
					{
						case 1:
							v_h_option_type = 2;
							break;
						case 2:
							v_h_option_type = 1;
							break;
					}
					dlgSet.SetInt(6, 5, v_h_option_type);
				}

				if (engineSet.ItemExist(516))
				{
					float tmpRefH = engineSet.GetFloat(516);
					dlgSet.SetFloat(8, 10, tmpRefH);
				}

				if (engineSet.ItemExist(521))
				{
					int v_h_ref_frame_type = engineSet.GetInt(521);

					// Engine reference codes 0, 2 and 3 become dialog 2, 0 and 1; other codes pass
					// through. ToEngineSet applies the exact reverse.
					switch (v_h_ref_frame_type)
					{
						case 0:            //paper 
							v_h_ref_frame_type = 2;
							break;
						case 2:             //column
							v_h_ref_frame_type = 0;
							break;
						case 3:             //page
							v_h_ref_frame_type = 1;
							break;
					}
					dlgSet.SetInt(7, 5, v_h_ref_frame_type);
				}

				// As with the horizontal pair, a float in 515 wins over the 525 option. Example:
				// 525 = 4 gives dialog 9 = 3, and ToEngineSet turns 3 back into 4; code 2 stays 2
				// both ways.
				if (engineSet.ItemExist(515))
				{
					float tmpVAlig = engineSet.GetFloat(515);
					dlgSet.SetFloat(10, 10, tmpVAlig);
				}
				else if (engineSet.ItemExist(525))
				{
					int v_rel_to = engineSet.GetInt(525);

					switch (v_rel_to)
					{
						case 1:            //margin
							v_rel_to = 0;
							break;
						case 3:             //text
							v_rel_to = 1;
							break;
						case 4:             //left_margin
							v_rel_to = 3;
							break;
						case 5:             //right_margin
							v_rel_to = 4;
							break;
					}
					dlgSet.SetInt(9, 5, v_rel_to);
				}

				if (engineSet.ItemExist(522))
				{
					int v_v_ref_frame_type = engineSet.GetInt(522);
					// Codes 2, 3 and 11 map to dialog 0, 1 and 2; other codes pass through
					// unchanged.
					switch (v_v_ref_frame_type)
					{
						case 2:
							v_v_ref_frame_type = 0;
							break;
						case 3:
							v_v_ref_frame_type = 1;
							break;
						case 11:
							v_v_ref_frame_type = 2;
							break;
					}
					dlgSet.SetInt(11, 5, v_v_ref_frame_type);
				}

				if (engineSet.ItemExist(517))
				{
					float tmpRefV = engineSet.GetFloat(517);
					dlgSet.SetFloat(12, 10, tmpRefV);
				}

				if (engineSet.ItemExist(527))
				{
					int tmpValue = engineSet.GetInt(527);
					dlgSet.SetInt(14, 5, tmpValue);
				}

				// Items 529 to 532 go to dialog items 16 to 19; ToEngineSet writes nothing back
				// for them.
				if (engineSet.ItemExist(529))
				{
					float tmpWidth = engineSet.GetFloat(529);
					dlgSet.SetFloat(16, 10, tmpWidth);
				}

				if (engineSet.ItemExist(530))
				{
					float tmpWidth = engineSet.GetFloat(530);
					dlgSet.SetFloat(17, 10, tmpWidth);
				}

				if (engineSet.ItemExist(531))
				{
					float tmpWidth = engineSet.GetFloat(531);
					dlgSet.SetFloat(18, 10, tmpWidth);
				}

				if (engineSet.ItemExist(532))
				{
					float tmpWidth = engineSet.GetFloat(532);
					dlgSet.SetFloat(19, 10, tmpWidth);
				}

				// Dialog items 0, 1 and 3 are always set, and item 6 is set whenever 514 is
				// missing. The rest appear only if their engine item exists.
				return dlgSet;
			}

			/// <summary>
			/// ParameterSet of Dialog to Engine
			/// </summary>
			/// <param name="dlgSet">ParameterSet of Dialog</param>
			/// <returns>converted Engine's ParameterSet from Dialog's ParameterSet</returns>
			public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
			{
				TalretecParameterSet engineSet = new TalretecParameterSet(this.engineSetId);

				// When dialog item 15 equals 1, the returned set holds only 533 = 1, and every
				// other dialog value is ignored.
				if (dlgSet.ItemExist(15))
				{
					if(dlgSet.GetInt(15) == 1)
					{
						engineSet.SetInt(533,5,1);
						return engineSet;
					}
				}

				if (dlgSet.ItemExist(0))
				{
					int tmpPosKind = dlgSet.GetInt(0);
					// This is not the inverse of ToDlgSet: dialog 0 becomes 5 and 1 becomes 2. So
					// an engine 523 of 3 becomes dialog 0 and then comes back as 5.
					if (tmpPosKind == 0)	// 그림(일반 도형)
					{
						tmpPosKind = 5;
					}
					else if (tmpPosKind == 1)	// 글자처럼(글상자)
					{
						tmpPosKind = 2;
					}
					engineSet.SetInt(523, 5, tmpPosKind);
				}

				if (dlgSet.ItemExist(1))
				{
					engineSet.SetInt(520, 5
						, (dlgSet.GetInt(1) != 0 ? 0 : 1));
				}

				if (dlgSet.ItemExist(3))
				{
					int tmpOffsetRed = dlgSet.GetInt(3);
					engineSet.SetInt(519, 5, tmpOffsetRed);
				}

				if (dlgSet.ItemExist(2))
				{
					float tmpOffsetX = dlgSet.GetFloat(2);
					engineSet.SetFloat(512, 10, tmpOffsetX);
				}

				if (dlgSet.ItemExist(4))
				{
					float tmpOffsetY = dlgSet.GetFloat(4);
					engineSet.SetFloat(513, 10, tmpOffsetY);
				}

				if (dlgSet.ItemExist(6))
				{
					int tmpAlignHOption = dlgSet.GetInt(6);
					// Swapping 1 and 2 is its own inverse, so this matches the swap in ToDlgSet.
					switch (tmpAlignHOption)
					{
						case 1:
							tmpAlignHOption = 2;
							break;
						case 2:
							tmpAlignHOption = 1;
							break;
					}
					engineSet.SetInt(524, 5, tmpAlignHOption);
				}

				if (dlgSet.ItemExist(9))
				{
					int tmpRelaTo = dlgSet.GetInt(9);
					switch (tmpRelaTo)
					{
						case 0:			// MARGIN
							tmpRelaTo = 1;
							break;
						case 1:			// TEXT
							tmpRelaTo = 3;
							break;
						case 3:			// LEFT SIDE OF PARAGRAPH
							tmpRelaTo = 4;
							break;
						case 4:			// RIGHT SIDE OF PARAGRAPH
							tmpRelaTo = 5;
							break;
					}
					engineSet.SetInt(525, 5, tmpRelaTo);
				}

				// Unlike ToDlgSet, both the float alignment and the option are written when the
				// dialog set holds both.
				if (dlgSet.ItemExist(5))
				{
					float tmpAlignH = dlgSet.GetFloat(5);
					engineSet.SetFloat(514, 10, tmpAlignH);
				}

				if (dlgSet.ItemExist(10))
				{
					float tmpAlignV = dlgSet.GetFloat(10);
					engineSet.SetFloat(515, 10, tmpAlignV);
				}

                if (dlgSet.ItemExist(7))
                {
                    int tmpRelaTo = dlgSet.GetInt(7);
                    switch (tmpRelaTo)
                    {
                        case 2:			// PAPER
                            tmpRelaTo = 0;
                            break;
                        case 0:			// COLUMN
                            tmpRelaTo = 2;
                            break;
                        case 1:			// PAGE
                            tmpRelaTo = 3;
                            break;
                    }
                    engineSet.SetInt(521, 5, tmpRelaTo);
                }

                if (dlgSet.ItemExist(11))
                {
                    int tmpRelaTo = dlgSet.GetInt(11);
                    // Dialog 0, 1 and 2 become engine 2, 3 and 11, reversing the vertical
                    // reference mapping.
                    switch (tmpRelaTo)
                    {
                        case 0:
                            tmpRelaTo = 2;
                            break;
                        case 1:
                            tmpRelaTo = 3;
                            break;
                        case 2:
                            tmpRelaTo = 11;
                            break;
                    }
                    engineSet.SetInt(522, 5, tmpRelaTo);
                }

				if (dlgSet.ItemExist(8))
				{
					float tmpAlignHrel = dlgSet.GetFloat(8);
					engineSet.SetFloat(516, 10, tmpAlignHrel);
				}

				if (dlgSet.ItemExist(12))
				{
					float tmpAlignVrel = dlgSet.GetFloat(12);
					engineSet.SetFloat(517, 10, tmpAlignVrel);
				}

				if (dlgSet.ItemExist(14))
				{
					int tmpValue = dlgSet.GetInt(14);
					engineSet.SetInt(527, 5, tmpValue);
				}

				return engineSet;
			}
		}
	}
}
