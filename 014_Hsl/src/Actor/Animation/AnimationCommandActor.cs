/*
 * Dialog actors and workspace commands for slide animations. The effect dialog actor hands its
 * base class a converter that maps an engine parameter set to a dialog parameter set and back, key
 * by key, expanding the engine's nested audio, effect, timing and text animation sets into flat
 * dialog keys. Some values are reshaped on the way: shape ids become page indexes, durations
 * switch between milliseconds and seconds, and directions become positions in the target's list of
 * supported directions. After the popup, the actor queues a focus change to the workspace. The
 * small actors at the end each run one frame action on the current frame, or insert one enter
 * type.
 */
using System;
using System.Windows;
using TalretecParameterSetModule;
using System.Text;
using HslAppModule;
using Talretec.Office.Dlg;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Controls.Views;
using TalretecOfficeModule;
using System.Windows.Threading;

namespace Hsl.Actor.Animation
{
	/// <summary>
	/// Animation configuration dialog actor. Its DlgType is passed to the converter and decides
	/// which open type ToDlgSet writes into the dialog set.
	/// </summary>
	class AnimationEffectConfigDlgActor : HslDlgActor
	{
		/// <summary>
		/// Only Effect and Timing write ANIMATIONCONFIG_OPEN_TYPE in ToDlgSet. With AudioPlay or
		/// TextAnimation, that key is left unset.
		/// </summary>
		public enum DlgType
		{
			Effect = 0,
			Timing,
			AudioPlay,
			TextAnimation
		}

		/// <summary>
		/// Defaults to Effect. Only the constructors write it; it is read when the converter is
		/// created.
		/// </summary>
		private DlgType m_Type = DlgType.Effect;

		public AnimationEffectConfigDlgActor()
			: base()
		{
			m_Type = DlgType.Effect;
		}

		/// <summary>
		/// Used by AnimationTimingConfigDlgActor to open the same dialog in its timing mode.
		/// </summary>
		public AnimationEffectConfigDlgActor(DlgType type)
			: base()
		{
			m_Type = type;
		}

		/// <summary>
		/// The converter is given dialog set id 0 and the actor's SetId as engine set id. It builds
		/// its output sets with these ids.
		/// </summary>
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			return new AnimationEffectConfigDlgParameterSetConvert(0, this.SetId, m_Type);
		}

		/// <summary>
		/// Two-way mapper between engine and dialog keys. Each direction builds a fresh output set
		/// and copies only keys that exist in the source, so a key missing from the input is also
		/// missing from the output rather than being set to a default.
		/// </summary>
		class AnimationEffectConfigDlgParameterSetConvert : IParameterSetConverter
		{
			int dlgSetId;
			int engineSetId;
			DlgType m_DlgType;

			public AnimationEffectConfigDlgParameterSetConvert(int dlgSetId, int engineSetId, DlgType type)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
				m_DlgType = type;
			}

			/// <summary>
			/// Builds the dialog set in three steps: the open type, then the flat top-level keys,
			/// then the nested sets. Each nested set is handled by its own helper, which writes
			/// into the same dialog set.
			/// </summary>
			public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
			{
				TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

				// Timing writes HSL_ANIMATION_ACTION_TIMING, Effect writes
				// HSL_ANIMATION_ACTION_EFFECT, and every other DlgType writes nothing here.
				switch (m_DlgType)
				{
					case DlgType.Effect:
						dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_OPEN_TYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HSL_AnimationActionType.HSL_ANIMATION_ACTION_EFFECT);
						break;

					case DlgType.Timing:
						dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_OPEN_TYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HSL_AnimationActionType.HSL_ANIMATION_ACTION_TIMING);
						break;
				}

				// The target id also matters to ToDlgSetEffect, which reads it from engineSet to
				// look up the directions the target supports.
				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TARGETID))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TARGETID));
				}

				// 2015.05.16 경로 애니메션
				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_CUSTOMPATH_ISCLOSE))
                    dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOMPATH_ISCLOSE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_CUSTOMPATH_ISCLOSE));

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_CUSTOMPATH_ID))
                {
                    dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOMPATH_ID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_CUSTOMPATH_ID));
				}

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_RUNCLASS))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_RUNCLASS, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_RUNCLASS));
				}

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TARGETTEXTTYPE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETTEXTTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TARGETTEXTTYPE));
				}

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_BLDPID))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_BLDPID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_BLDPID));
				}

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_3DGROUP_EFFECTTYPE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_3DGROUP_EFFECTTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_3DGROUP_EFFECTTYPE));
				}

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_AUDIOPLAYINFOSET))
				{
					// Whenever the engine holds audio play info, both AUDIOPLAY and
					// AUDIOPLAY_ENABLE are set to 1. On the way back, ToEngineSet rebuilds the
					// audio set only when AUDIOPLAY is not HSL_AUDIOPLAY_NONE.
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 1);
					TalretecParameterSet audioSet = engineSet.GetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_AUDIOPLAYINFOSET);
					ToDlgSetAudioPlay(audioSet, dlgSet);
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_ENABLE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 1);
				}

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TEXTANIMATIONSET))
				{
					TalretecParameterSet textAnimationSet = engineSet.GetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TEXTANIMATIONSET);
					ToDlgSetTextAnimation(textAnimationSet, dlgSet);
					// Whenever a text animation set exists, the mode is set to BY_LETTERS. On the
					// way back, ToEngineSet rebuilds the text set only when the mode is not
					// HSL_TEXTANIMATION_OFF.
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXTANIMATION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HSL_TextAnimationType.HSL_TEXTANIMATION_BY_LETTERS);
				}

				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TIMINGSET))
				{
					TalretecParameterSet timingSet = engineSet.GetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TIMINGSET);
					ToDlgSetTiming(timingSet, dlgSet);
				}

				// The whole engineSet is passed rather than the effect subset, because the effect
				// helper also needs ANIMATIONCONFIG_TARGETID for its direction lookup.
				if (engineSet.ItemExist((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_EFFECTSET))
				{
					ToDlgSetEffect(engineSet, dlgSet);
				}

				return dlgSet;
			}

			/// <summary>
			/// Mirror of ToEngineSetAudioPlay with the key pairs reversed. A null subset adds
			/// nothing.
			/// </summary>
			private void ToDlgSetAudioPlay(TalretecParameterSet audioSet, TalretecParameterSet dlgSet)
			{
				if (audioSet == null)
					return;

				if (audioSet.ItemExist((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCETYPE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_PROPERTY_SOUND, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						audioSet.GetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCETYPE));
				}
				if (audioSet.ItemExist((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID))
				{
					// The resource id travels as a float here, and ToEngineSetAudioPlay writes it
					// back as a float too.
					dlgSet.SetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_RESOURCEID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
						audioSet.GetFloat((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID));
				}
				if (audioSet.ItemExist((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_RESOURCENAME, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						audioSet.GetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME));
				}
				if (audioSet.ItemExist((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_OPTION))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_OPTION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT64,
						audioSet.GetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_OPTION));
				}
			}

			/// <summary>
			/// Copies every effect field that is present, whatever the effect function type.
			/// ToEngineSetEffect writes back only the fields that belong to the chosen function
			/// type, so fields of other types are dropped on the return trip.
			/// </summary>
			private void ToDlgSetEffect(TalretecParameterSet engineSet, TalretecParameterSet dlgSet)
			{
				TalretecParameterSet effectSet = engineSet.GetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_EFFECTSET);
				if (effectSet == null)
					return;

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_TYPE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_FUNCTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_TYPE));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECTBASIC_ENHANCED))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPHASIS_DETAIL, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_ENHANCED));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EMPHASIS))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPHASIS_EFFECT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EMPHASIS));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EXIT))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_DETAIL, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EXIT));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_OPTION))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_OPTION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_OPTION));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_AMOUNT))
				{
					dlgSet.SetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_AMOUNT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT, effectSet.GetFloat((int)EFFECT_PARAMETER_SET.EFFECT_AMOUNT));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EXITEFFECT))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_EFFECT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EXITEFFECT));
				}

				// The effect's own audio info uses different dialog keys from the top-level audio
				// set: the resource type goes to AUDIOPLAY_PROPERTY, the id to AUDIOPLAY_SOUNDID,
				// and the name to AUDIOPLAY_SOUNDPATH as a string. ToEngineSetEffect reads these
				// same keys back.
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_AUDIOPLAYINFO))
				{
					TalretecParameterSet audioSet = effectSet.GetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_AUDIOPLAYINFO);
					if (audioSet != null)
					{
						if (audioSet.ItemExist((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCETYPE))
						{
							dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_PROPERTY, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
								audioSet.GetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCETYPE));
						}
						if (audioSet.ItemExist((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID))
						{
							dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_SOUNDID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
								audioSet.GetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID));
						}
						if (audioSet.ItemExist((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME))
						{
							dlgSet.SetString((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_SOUNDPATH,
								audioSet.GetString((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME));
						}
					}
				}

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_ANIMATEBACKGROUND))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ANIMATE_BACKGROUND, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_ANIMATEBACKGROUND));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_AFTERANIMATION))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AFTER_ANIMATION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_AFTERANIMATION));
				}

				// The dialog stores a direction as its position in the target's list of supported
				// directions, not as the raw direction value. ToEngineSetEffect turns the position
				// back into a direction with GetDirectionInDirectionsByIndex.
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_SINGLE_DIR))
				{
					int supportDirections = HslActionUtil.GetHslAnimationSupportedDirs(engineSet.GetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TARGETID));
					int dir = effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_SINGLE_DIR);
					int dirIndex = HslActionUtil.GetIndexInDirections(supportDirections, dir);
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_DIR,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						dirIndex);
				}

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_ENTER_SNAPSHOT))
				{
					dlgSet.SetString((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_SNAPSHOT,
						effectSet.GetString((int)EFFECT_PARAMETER_SET.EFFECT_ENTER_SNAPSHOT));
				}

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_SCALE_X))
				{
					dlgSet.SetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_SCALE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
						effectSet.GetFloat((int)EFFECT_PARAMETER_SET.EFFECT_SCALE_X));
				}

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_SPIN_COUNT))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_SPIN_COUNT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_SPIN_COUNT));
				}

				// The same preset path set fills both the enter and the exit motion-path keys.
				// ToEngineSetEffect reads one or the other, depending on the function type.
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_PATH_PRESET_SET))
				{
					dlgSet.SetItemSet((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_MOTIONPATH,
						effectSet.GetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_PATH_PRESET_SET));
				}

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_PATH_PRESET_SET))
				{
					dlgSet.SetItemSet((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_MOTIONPATH,
						effectSet.GetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_PATH_PRESET_SET));
				}

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_CUSTOM_PATH_SET))
				{
					dlgSet.SetItemSet((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_MOTIONPATH,
						effectSet.GetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_CUSTOM_PATH_SET));
				}

				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_EMPHASIS_ROTATION))
				{
					dlgSet.SetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_ROT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
						effectSet.GetFloat((int)EFFECT_PARAMETER_SET.EFFECT_EMPHASIS_ROTATION));
				}

				// The verb index is moved as an INT16 signed value in both directions.
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_VERB_INDEX))
				{
					dlgSet.SetInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOM_ACTION,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT16,
						effectSet.GetInt((int)EFFECT_PARAMETER_SET.EFFECT_VERB_INDEX));
				}

				// EFFECT_VOLUMN pairs with ANIMATIONCONFIG_DIM_COLOR, and ToEngineSetEffect uses
				// the same pairing.
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_VOLUMN))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_DIM_COLOR, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_VOLUMN));
				}
				if (effectSet.ItemExist((int)EFFECT_PARAMETER_SET.EFFECT_DIM_CUSTOM_COLOR))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_DIM_CUSTOM_COLOR, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						effectSet.GetUInt((int)EFFECT_PARAMETER_SET.EFFECT_DIM_CUSTOM_COLOR));
				}
			}

			/// <summary>
			/// Expands the timing subset into dialog keys. Without a current frame or UI helper it
			/// returns before copying anything, so neither ANIMATIONCONFIG_TIMING_AFTERID nor
			/// ANIMATIONCONFIG_EFFECT_FUNC is written.
			/// </summary>
			private void ToDlgSetTiming(TalretecParameterSet timingSet, TalretecParameterSet dlgSet)
			{
				if (timingSet == null)
					return;

				HslFrame frame = HslApp.Instance.Current;
				if (frame == null)
					return;

				HslUIHelper slideUIHelper = frame.GetUIHelper();
				if (slideUIHelper == null)
					return;

				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_ENTERTYPE))
				{
					// Maps click to 0, with to 1 and after to 2, the codes that ToEngineSetTiming
					// reads back. Any other enter type leaves STARTBY unset.
					switch ((HShowModule.Anim.HSHOW_ENTER_TYPE)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_ENTERTYPE))
					{
						case HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_CLICK:
							dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_STARTBY, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 0);
							break;

						case HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_AFTER:
							dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_STARTBY, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 2);
							break;

						case HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_WITH:
							dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_STARTBY, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 1);
							break;
					}
				}

				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_DURATION))
				{
					// The duration goes from milliseconds to seconds. For example, 1500 becomes
					// 1.5.
					dlgSet.SetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_DURATION,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT, (float)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_DURATION) / (float)1000.0);	//milisec->sec
				}
				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_REPEATTYPE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_REPEATCOUNT,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_REPEATTYPE));
				}
				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_ACCELRATE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_ACCELRATE,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_ACCELRATE));
				}
				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_DECELRATE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_DECELRATE,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_DECELRATE));
				}

				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_REWIND))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_REWIND,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_REWIND));
				}
				// After the trigger object is copied, it is removed from timingSet.
				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_TRIGGEROBJ))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERPOINT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						(int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_TRIGGEROBJ));
					timingSet.RemoveItem((int)TIMING_PARAMETER_SET.TIMING_TRIGGEROBJ);
				}
				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_TRIGGERTYPE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						(int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_TRIGGERTYPE));
				}

				// Stays 0 when no trigger shape id exists. ANIMATIONCONFIG_TIMING_AFTERID is
				// written either way once this point is reached.
				int index = 0;
				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_TRIGGERSHAPEID))
				{
					int shapeId = (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_TRIGGERSHAPEID);
					// Fills index by ref with the shape's index on the page. ToEngineSetTiming
					// does the reverse with GetPageShapeIdAt. The shape id is then removed from
					// timingSet.
					frame.GetPageShapeIndexById(shapeId, ref index);
					timingSet.RemoveItem((int)TIMING_PARAMETER_SET.TIMING_TRIGGERSHAPEID);
				}
				dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_AFTERID,
				(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, index);

				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_SECTIONPROPERTY))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_ANIMATIONPROPERTY,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_SECTIONPROPERTY));
				}

				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_ACTIONATTRIBUTE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_ANIMATIONTIMEATTRIBUTE,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_ACTIONATTRIBUTE));
				}

				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_USERDATA))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_USERDATA,
					    (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_USERDATA));
				}

				if (timingSet.ItemExist((int)TIMING_PARAMETER_SET.TIMING_USERDATAGROUP))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_USERDATAGROUP,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)timingSet.GetUInt((int)TIMING_PARAMETER_SET.TIMING_USERDATAGROUP));
				}

				// Fetches the animation parameter set from the slide UI helper, passing -1 for
				// both extra arguments, and attaches it as EFFECT_FUNC. This happens whenever a
				// timing subset exists and both frame and helper were found.
				TalretecParameterSet paramSet = slideUIHelper.GetParameterSet(ParameterType.Animation, -1, -1);
				dlgSet.SetItemSet((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_FUNC, paramSet);
			}

			/// <summary>
			/// Expands the text animation subset. A null subset adds nothing.
			/// </summary>
			private void ToDlgSetTextAnimation(TalretecParameterSet textAnimationSet, TalretecParameterSet dlgSet)
			{
				if (textAnimationSet == null)
					return;

				// TEXTANIMATION_UNIT travels as ANIMATIONCONFIG_TEXtL_OPENED.
				// ToEngineSetTextAnimation skips it when the dialog returns -1.
				if (textAnimationSet.ItemExist((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_UNIT))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXtL_OPENED,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						textAnimationSet.GetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_UNIT));
				}
				if (textAnimationSet.ItemExist((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_DELAY))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_EFFECT,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						textAnimationSet.GetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_DELAY));
				}
				if (textAnimationSet.ItemExist((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_DELAYAMOUNT))
				{
					dlgSet.SetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXTDELAY,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
						(float)textAnimationSet.GetFloat((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_DELAYAMOUNT));
				}

				if (textAnimationSet.ItemExist((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_TYPE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_DIRECTION,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						textAnimationSet.GetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_TYPE));
				}
				if (textAnimationSet.ItemExist((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_USEANIM))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_AUTOREVERSE,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						textAnimationSet.GetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_USEANIM));
				}
				if (textAnimationSet.ItemExist((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_BULDANIMATE))
				{
					dlgSet.SetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_RANDOM,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						textAnimationSet.GetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_BULDANIMATE));
				}
			}

			/// <summary>
			/// Rebuilds the engine set from the dialog result. The effect and timing subsets are
			/// always attached, even if their helpers write nothing into them. The audio and text
			/// subsets are attached only when the dialog's mode keys ask for them.
			/// </summary>
			public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
			{
				TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETID))
				{
					engineSet.SetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TARGETID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETID));
				}

				if ( dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOMPATH_ISCLOSE))
					engineSet.SetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_CUSTOMPATH_ISCLOSE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOMPATH_ISCLOSE));

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOMPATH_ID))
				{
					engineSet.SetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_CUSTOMPATH_ID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOMPATH_ID));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_RUNCLASS))
				{
					engineSet.SetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_RUNCLASS, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_RUNCLASS));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETTEXTTYPE))
				{
					engineSet.SetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TARGETTEXTTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETTEXTTYPE));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_BLDPID))
				{
					engineSet.SetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_BLDPID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_BLDPID));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_3DGROUP_EFFECTTYPE))
				{
					engineSet.SetUInt((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_3DGROUP_EFFECTTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_3DGROUP_EFFECTTYPE));
				}

				// An audio set is built only when AUDIOPLAY exists and is not NONE. A missing key
				// and NONE both leave ANIMATIONCONFIG_AUDIOPLAYINFOSET out.
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY)
					&& dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY) != (int)AudioPlayType.HSL_AUDIOPLAY_NONE)
				{
					TalretecParameterSet audioSet = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_AUDIOPLAY);
					ToEngineSetAudioPlay(dlgSet, audioSet);
					engineSet.SetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_AUDIOPLAYINFOSET, audioSet);
				}

				// Attached even when ToEngineSetEffect returns early because there is no current
				// frame, which leaves an empty effect set.
				TalretecParameterSet effectSet = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_EFFECT);
				ToEngineSetEffect(dlgSet, effectSet);
				engineSet.SetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_EFFECTSET, effectSet);

				TalretecParameterSet timingSet = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_ANIMATION);
				ToEngineSetTiming(dlgSet, timingSet);
				engineSet.SetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TIMINGSET, timingSet);

				// Text animation is rebuilt only when ANIMATIONCONFIG_TEXTANIMATION exists and is
				// not OFF.
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXTANIMATION)
					&& dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXTANIMATION) != (int)HSL_TextAnimationType.HSL_TEXTANIMATION_OFF)
				{
					TalretecParameterSet textSet = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_TEXTANIMATION);
					ToEngineSetTextAnimation(dlgSet, textSet);
					engineSet.SetItemSet((int)RESULT_PARAMETER_SET.ANIMATIONCONFIG_TEXTANIMATIONSET, textSet);
				}

				return engineSet;
			}

			/// <summary>
			/// Copies the four audio keys back into audioSet. Any key the dialog omits stays
			/// absent.
			/// </summary>
			private void ToEngineSetAudioPlay(TalretecParameterSet dlgSet, TalretecParameterSet audioSet)
			{
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_PROPERTY_SOUND))
				{
					audioSet.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCETYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_PROPERTY_SOUND));
				}
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_RESOURCEID))
				{
					audioSet.SetFloat((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
						dlgSet.GetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_RESOURCEID));
				}
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_RESOURCENAME))
				{
					audioSet.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_RESOURCENAME));
				}
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_OPTION))
				{
					audioSet.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_OPTION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT64,
						dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_OPTION));
				}
			}

			/// <summary>
			/// Builds the effect subset. Without a current frame, nothing at all is written, not
			/// even the fields that do not need the frame.
			/// </summary>
			private void ToEngineSetEffect(TalretecParameterSet dlgSet, TalretecParameterSet effectSet)
			{
				HslFrame frame = HslApp.Instance.Current;
				if (frame == null)
					return;

				// Stays 0 when the dialog carries no target id. That 0 is then what the direction
				// lookup for HSL_EFFECT_ENTER receives.
				int targetId = 0;
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETID))
					targetId = dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TARGETID);

				// Stays -1 when the dialog has no function type, and in that case EFFECT_TYPE is
				// not written.
				int functionId = -1;
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_FUNCTYPE))
				{
					functionId = (int)dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_FUNCTYPE);
					effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECT_TYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, functionId);
				}

				// Writes only the fields that belong to the selected function type. Fields for
				// other types are ignored, even if the dialog set holds them.
				switch ((FunctionEffect)functionId)
				{
					case FunctionEffect.HSL_EFFECT_ENTER:
						int supportDirections = HslActionUtil.GetHslAnimationSupportedDirs(targetId);

						// A value of 0 means the target offers no directions, so no direction is
						// written.
						if (supportDirections != 0)
						{
							if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_DIR))
							{
								int dirIndex = (int)dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_DIR);
								// A position of -1 means no direction was chosen, and
								// EFFECT_SINGLE_DIR is left out.
								if (dirIndex != -1)
								{
									int dir = HslActionUtil.GetDirectionInDirectionsByIndex(supportDirections, dirIndex);
									effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECT_SINGLE_DIR, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dir);
								}
							}
						}
						break;

					case FunctionEffect.HSL_EFFECT_ENTERBYMORPH:
						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_SNAPSHOT))
						{
							effectSet.SetString((int)EFFECT_PARAMETER_SET.EFFECT_ENTER_SNAPSHOT,
								dlgSet.GetString((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_SNAPSHOT));
						}
						break;

					case FunctionEffect.HSL_EFFECT_EMPHASIS:
						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPHASIS_DETAIL))
						{
							effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_ENHANCED,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
								dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPHASIS_DETAIL));
						}

						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPHASIS_EFFECT))
						{
							effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EMPHASIS,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
								dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPHASIS_EFFECT));
						}

						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_DETAIL))
						{
							effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EXIT,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
								dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_DETAIL));
						}
						break;

					case FunctionEffect.HSL_EFFECT_EMPH_SCALE:
						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_SCALE))
						{
							effectSet.SetFloat((int)EFFECT_PARAMETER_SET.EFFECT_SCALE_X, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
								dlgSet.GetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_SCALE));
						}

						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_SPIN_COUNT))
						{
							effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECT_SPIN_COUNT,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
								dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_SPIN_COUNT));
						}
						break;

					// This case takes the enter motion path, while HSL_EFFECT_CUSTOM_PATH below
					// takes the exit motion path. Both write to EFFECT_PATH_PRESET_SET.
					case FunctionEffect.HSL_EFFECT_CUSTOMPATH:
						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_MOTIONPATH))
						{
							effectSet.SetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_PATH_PRESET_SET,
								dlgSet.GetItemSet((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_ENTER_MOTIONPATH));
						}
						break;

					// Besides the exit preset path, this type also carries the custom path set
					// taken from ANIMATIONCONFIG_MOTIONPATH.
					case FunctionEffect.HSL_EFFECT_CUSTOM_PATH:
						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_MOTIONPATH))
						{
							effectSet.SetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_PATH_PRESET_SET,
								dlgSet.GetItemSet((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_MOTIONPATH));
						}

						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_MOTIONPATH))
						{
							effectSet.SetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_CUSTOM_PATH_SET,
								dlgSet.GetItemSet((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_MOTIONPATH));
						}
						break;

					case FunctionEffect.HSL_EFFECT_EMPH_ROTATE:
						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_ROT))
						{
							effectSet.SetFloat((int)EFFECT_PARAMETER_SET.EFFECT_EMPHASIS_ROTATION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
								dlgSet.GetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EMPH_ROT));
						}
						break;

					case FunctionEffect.HSL_EFFECT_VERBINDEX:
						if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOM_ACTION))
						{
							effectSet.SetInt((int)EFFECT_PARAMETER_SET.EFFECT_VERB_INDEX,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT16,
								dlgSet.GetInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_CUSTOM_ACTION));
						}
						break;
				}

				// Builds the effect's audio info from the keys ToDlgSetEffect wrote. The chosen
				// type is always stored as RESOURCETYPE, and the remaining keys depend on that
				// type.
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_PROPERTY))
				{
					TalretecParameterSet audio = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_AUDIOPLAYINFO);
					int type = dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_PROPERTY);
					audio.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCETYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, type);
					string resourceName = "";
					int resourceId = -1;
					// Types not listed here get only RESOURCETYPE before the set is attached.
					switch ((AudioPlayType)type)
					{
						// NONE and PREVSLIDESOUND store an empty name and resource id -1.
						case AudioPlayType.HSL_AUDIOPLAY_NONE:
						case AudioPlayType.HSL_AUDIOPLAY_PREVSLIDESOUND:
							audio.SetString((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME, resourceName);
							audio.SetInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, resourceId);
							break;

						// For OTHERSOUND, the id comes from SOUNDID when present, with an empty
						// name and option 0.
						case AudioPlayType.HSL_AUDIOPLAY_OTHERSOUND:
							if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_SOUNDID))
							{
								audio.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32,
									dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_SOUNDID));
							}
							audio.SetString((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME, resourceName);
							audio.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_OPTION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 0);
							break;

						// For SOUND, the id starts at -1 and stays -1 unless the path is found in
						// the sound cache. With no path or no sound list, only the type and the id
						// are set.
						case AudioPlayType.HSL_AUDIOPLAY_SOUND:
							audio.SetInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, resourceId);

							if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_SOUNDPATH))
							{
								string path = dlgSet.GetString((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_AUDIOPLAY_SOUNDPATH);
								HslSoundList list = frame.GetSoundList();
								if (list != null)
								{
									// A nonzero cache index means the sound is cached. The path
									// goes to RESOURCEPATH, the index becomes the id, and option
									// is 1. An index of 0 stores the path as the name with option
									// 0.
									int id = list.GetUserSoundCacheIndex(path);
									if (id != 0)
									{
										audio.SetString((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME, resourceName);
										audio.SetString((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEPATH, path);
										audio.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCEID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, id);
										audio.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_OPTION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 1);
									}
									else
									{
										audio.SetString((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_RESOURCENAME, path);
										audio.SetUInt((int)AUDIOPLAYINFO_PARAMETER_SET.AUDIOPLAYINFO_OPTION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, 0);
									}
								}
							}
							break;
					}
					// Attached whenever ANIMATIONCONFIG_AUDIOPLAY_PROPERTY exists, whichever
					// branch ran above.
					effectSet.SetItemSet((int)EFFECT_PARAMETER_SET.EFFECT_AUDIOPLAYINFO, audio);
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_OPTION))
				{
					effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECT_OPTION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_OPTION));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_AMOUNT))
				{
					effectSet.SetFloat((int)EFFECT_PARAMETER_SET.EFFECT_AMOUNT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT,
						dlgSet.GetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EFFECT_AMOUNT));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_EFFECT))
				{
					effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECTBASIC_EXITEFFECT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_EXIT_EFFECT));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_DIM_COLOR))
				{
					effectSet.SetUInt((int)EFFECT_PARAMETER_SET.EFFECT_VOLUMN, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_DIM_COLOR));
				}
			}

			/// <summary>
			/// Builds the timing subset. Without a current frame it returns at once, leaving the
			/// timing set empty.
			/// </summary>
			private void ToEngineSetTiming(TalretecParameterSet dlgSet, TalretecParameterSet timingSet)
			{
				HslFrame frame = HslApp.Instance.Current;
				if (frame == null)
					return;

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_STARTBY))
				{
					int nStartBy = (int)dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_STARTBY);
					// The raw dialog code is stored first, and the switch then overwrites it for
					// codes 0 to 2. Any other code stays stored as it came from the dialog.
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_ENTERTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, nStartBy);

					switch (nStartBy)
					{
						case 0: //: Start by click
							timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_ENTERTYPE,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_CLICK);
							break;
						case 1: //: Start With Prev
							timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_ENTERTYPE,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_WITH);
							break;
						case 2:
							timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_ENTERTYPE,
								(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_AFTER);
							break;	// Start After Prev
						default:
							break;
					}
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_DURATION))
				{
					// Seconds become milliseconds, truncated by the int cast. For example, 1.5
					// becomes 1500 and 0.3337 becomes 333.
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_DURATION, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32,
						(int)(dlgSet.GetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_DURATION) * 1000f)); // 지속 시간. Seconds->milisec
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_ACCELRATE))
				{
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_ACCELRATE,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_ACCELRATE));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_DECELRATE))
				{
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_DECELRATE,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_DECELRATE));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_REWIND))
				{
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_REWIND,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_REWIND));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERPOINT))
				{
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_TRIGGEROBJ, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32,
						(int)dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERPOINT));
				}

				// The trigger type is copied from dialog to timing here, like every other step in
				// this method.
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERTYPE))
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_TRIGGERTYPE, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERTYPE));

				// Only when the trigger type is 1 and ANIMATIONCONFIG_TIMING_AFTERID exists is the
				// page index turned back into a shape id. shapeId starts at 0 before
				// GetPageShapeIdAt fills it by ref.
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERTYPE) &&
					dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_TRIGGERTYPE) == 1 &&
					dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_AFTERID))
				{
					int i = (int)dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_AFTERID);
					int shapeId = 0;
					frame.GetPageShapeIdAt(i, ref shapeId);
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_TRIGGERSHAPEID, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_INT32, shapeId);
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_USERDATA))
				{
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_USERDATA, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						(int)dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_USERDATA));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_USERDATAGROUP))
				{
					timingSet.SetUInt((int)TIMING_PARAMETER_SET.TIMING_USERDATAGROUP, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32,
						(int)dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TIMING_USERDATAGROUP));
				}
			}

			/// <summary>
			/// Rebuilds the text animation subset from the dialog keys that ToDlgSetTextAnimation
			/// wrote.
			/// </summary>
			private void ToEngineSetTextAnimation(TalretecParameterSet dlgSet, TalretecParameterSet textSet)
			{
				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXtL_OPENED))
				{
					int openedState = dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXtL_OPENED);
					// -1 marks an unset unit, and it is not written.
					if (openedState != -1)
						textSet.SetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_UNIT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, openedState);
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_EFFECT))
				{
					// When ANIMATIONCONFIG_TEXT_EFFECT exists, the delay amount is also written,
					// read from ANIMATIONCONFIG_TEXTDELAY. If TEXT_EFFECT is absent, the delay
					// amount is not copied.
					textSet.SetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_DELAY, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_EFFECT));
					textSet.SetFloat((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_DELAYAMOUNT, (int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_FLOAT, dlgSet.GetFloat((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXTDELAY));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_AUTOREVERSE))
				{
					textSet.SetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_USEANIM,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_AUTOREVERSE));
				}

				if (dlgSet.ItemExist((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_RANDOM))
				{
					textSet.SetUInt((int)TEXTANIMATION_PARAMETER_SET.TEXTANIMATION_BULDANIMATE,
						(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, dlgSet.GetUInt((int)ANIMATIONCONFIG_DLG_PARAMETER.ANIMATIONCONFIG_TEXT_RANDOM));
				}
			}
		}

		/// <summary>
		/// Returns the base popup result unchanged. The focus change is only queued and runs after
		/// this method has returned.
		/// </summary>
		protected override int OnPopup(ref TalretecParameterSet engineSet)
		{
			int dialogResult = base.OnPopup(ref engineSet);

			HslFrame frame = HslApp.Instance.Current;
			if (frame != null)
			{
				// BeginInvoke queues the delegate at Send priority on the frame window's
				// dispatcher. WorkspaceSite is checked when the delegate runs, not when it is
				// queued, and 53258 is passed to SetFocus as it stands.
				frame.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
				{
					if (frame.WorkspaceSite != null)
					{
						frame.WorkspaceSite.SetFocus(53258);
					}
				}), DispatcherPriority.Send, null);
			}

			return dialogResult;
		}
	}

	/// <summary>
	/// The same dialog and converter, with DlgType.Timing, so ToDlgSet writes the timing open type.
	/// </summary>
	class AnimationTimingConfigDlgActor : AnimationEffectConfigDlgActor
	{
		public AnimationTimingConfigDlgActor()
			: base(DlgType.Timing)
		{
		}
	}

	/// <summary>
	/// Sets the selected animation to start on click, by running INSERT_ACTION_ENTRYTYPE on the
	/// current frame.
	/// </summary>
	class AnimationWorkspaceStartByClickActor : HslActor
	{
		/// <summary>
		/// Marks itself initialised without checking the command, so the actor is ready from its
		/// first use.
		/// </summary>
		protected override bool OnInit(HslCommand command)
		{
			IsInit = true;
			return true;
		}

		protected override bool OnExecute(TalretecParameterSet set)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.WorkspaceSite == null)
				return false;

			// A one-key animation set carrying only the enter type. It is disposed right after
			// ExecuteSetAction returns, and the action's result is returned.
			TalretecParameterSet actionSet = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_ANIMATION);
			actionSet.SetUInt((int)HSL_PARAMETER_INDEX.HSL_PARAMETERINDEX_ANIMATION_ENTERTYPE,
				(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_CLICK);

			bool ret = frame.ExecuteSetAction((int)HSL_Action.INSERT_ACTION_ENTRYTYPE, actionSet);
			actionSet.Dispose();

			return ret;
		}
	}

	/// <summary>
	/// Same pattern as the click actor, with HSHOW_ENTER_TYPE_WITH as the enter type.
	/// </summary>
	class AnimationWorkspaceStartByWithActor : HslActor
	{
		protected override bool OnInit(HslCommand command)
		{
			IsInit = true;
			return true;
		}

		protected override bool OnExecute(TalretecParameterSet set)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.WorkspaceSite == null)
				return false;

			TalretecParameterSet actionSet = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_ANIMATION);
			actionSet.SetUInt((int)HSL_PARAMETER_INDEX.HSL_PARAMETERINDEX_ANIMATION_ENTERTYPE,
				(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_WITH);

			bool ret = frame.ExecuteSetAction((int)HSL_Action.INSERT_ACTION_ENTRYTYPE, actionSet);
			actionSet.Dispose();

			return ret;		
		}
	}

	/// <summary>
	/// Same pattern as the click actor, with HSHOW_ENTER_TYPE_AFTER as the enter type.
	/// </summary>
	class AnimationWorkspaceStartByAfterActor : HslActor
	{
		protected override bool OnInit(HslCommand command)
		{
			IsInit = true;
			return true;
		}

		protected override bool OnExecute(TalretecParameterSet set)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.WorkspaceSite == null)
				return false;

			TalretecParameterSet actionSet = new TalretecParameterSet((int)TALRETEC_PARAMETERSET_CODE.TALRETEC_SET_ANIMATION);
			actionSet.SetUInt((int)HSL_PARAMETER_INDEX.HSL_PARAMETERINDEX_ANIMATION_ENTERTYPE,
				(int)HSL_VALUE_TYPE.HSL_VALUE_TYPE_UINT32, (int)HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_AFTER);

			bool ret = frame.ExecuteSetAction((int)HSL_Action.INSERT_ACTION_ENTRYTYPE, actionSet);
			actionSet.Dispose();

			return ret;			
		}
	}

	/// <summary>
	/// Runs the reverse-direction action for an animation path. It returns false when there is no
	/// current frame or workspace.
	/// </summary>
	class ChangeAnimationPathDirectionActor : HslActor
	{
		protected override bool OnInit(HslCommand command)
		{
			IsInit = true;
			return true;
		}

		protected override bool OnExecute(TalretecParameterSet set)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.WorkspaceSite == null)
				return false;

			return frame.ExecuteAction((int)HSL_Action.CHANGE_ANIMATION_PATH_REVERSE_DIRECTION);
		}
	}

	class CloseAnimationPathActor : HslActor
	{
		protected override bool OnInit(HslCommand command)
		{
			IsInit = true;
			return true;
		}

		protected override bool OnExecute(TalretecParameterSet set)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.WorkspaceSite == null)
				return false;

			bool ret =  false;
			// Works as a toggle. If the add-on reports a closed path, the path is opened;
			// otherwise it is closed.
			if (frame.FrameProxy.IsClosePathAnimationAddOn())
				ret = frame.ExecuteAction((int)HSL_Action.CHANGE_CUSTOM_PATH_OPEN);
			else
				ret = frame.ExecuteAction((int)HSL_Action.CHANGE_CUSTOM_PATH_CLOSE);

			return ret;
		}
	}
}
