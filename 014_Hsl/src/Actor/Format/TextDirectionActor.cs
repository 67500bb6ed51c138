/*
 * Supplies actors that write a text direction value into item 16391. Each fixed actor holds an
 * action id and writes the matching TextDirectionUtil type after the base default. The combo and
 * line option actors turn the selected index into an action id in OnRun, keep it in a field, and
 * convert it to the type when OnGetParameterSet builds the set. Combo index 4 and the word art
 * vertical actor choose between actions 33104 and 33096 by the framework culture.
 */
using Hsl.Define;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Format
{
    class TextDirectionBaseActor : HslActor
    {
        protected int m_ActionID
        {
            get;
            set;
        }

        public TextDirectionBaseActor(int actionID)
        {
            m_ActionID = actionID;
        }

        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            if (!base.OnGetDefault(ref set))
            {
                return false;
            }

            set.SetInt(16391, 5, (int)TextDirectionUtil.GetDirectionType(m_ActionID));

            return true;
        }
    }

    class TextDirectionComboActor : HslSelectEditableActor
    {
        /// <summary>
        /// Keeps its last value between runs. It starts at 0, which TextDirectionUtil maps to -1,
        /// and an index outside 0 to 4 leaves the earlier choice in place.
        /// </summary>
        private int m_ActionId;
        protected override bool OnRun(RunEventArgs args)
        {
            // This assumes the sender implements ITalretecSelectEditable; any other sender makes the
            // cast produce null and the read throw.
            int nSelected = (args.Sender as ITalretecSelectEditable).SelectedIndex;
            switch (nSelected)
            {
                case 0:
                    m_ActionId = 33092;
                    break;
                case 1:
                    m_ActionId = 33093;
                    break;
                case 2:
                    m_ActionId = 33094;
                    break;
                case 3:
                    m_ActionId = 33095;
                    break;
                case 4:
                    // Action 33104 is kept only for the four listed cultures; any other culture,
                    // e.g. en-US, switches to 33096.
                    m_ActionId = 33104;
                    string code = ((Framework)HslApp.Framework).GetCulture();
                    if (code != "ko-KR" &&
                        code != "ja-JP" &&
                        code != "zh-TW" &&
                        code != "zh-CN"
                        )
                    {
                        m_ActionId = 33096;
                    }
                    break;
                default:
                    break;
            }


            return base.OnRun(args);
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Item index -1 yields no set. Any other index uses the action id stored by the most
            // recent OnRun.
            if (itemIndex == -1)
            {
                return null;
            }
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            set.SetInt(16391, 5, (int)TextDirectionUtil.GetDirectionType(m_ActionId));
            return set;
        }
    }

    /// <summary>
    /// These two actors add nothing to HslActor.
    /// </summary>
    class TextLeftToRightActor : HslActor
    {
    }

    class TextRightToLeftActor : HslActor
    {
    }

    class TextLineOptionActor : HslSelectEditableActor
    {
        /// <summary>
        /// Follows the same field rules as the combo: index 0 selects 33096, index 1 selects 33104,
        /// any other index keeps the previous value, and the initial 0 maps to -1.
        /// </summary>
        private int m_ActionId;
        protected override bool OnRun(RunEventArgs args)
        {
            // The sender is cast to ITalretecSelectEditable but only its ITalretecSelectable index is read.
            ITalretecSelectable selectable = args.Sender as ITalretecSelectEditable;
            int nSelected = selectable.SelectedIndex;
            switch (nSelected)
            {
                case 0:
                    m_ActionId = 33096;
                    break;
                case 1:
                    m_ActionId = 33104;
                    break;
                default:
                    break;
            }


            return base.OnRun(args);
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            set.SetInt(16391, 5, (int)TextDirectionUtil.GetDirectionType(m_ActionId));
            return set;
        }
    }

    /// <summary>
    /// Each fixed-direction subclass passes one action id to the base, e.g. 33094 becomes
    /// TextVerticalType_Vert.
    /// </summary>
    class TextDirectionHorizontalActor : TextDirectionBaseActor
    {
        public TextDirectionHorizontalActor()
            : base(33092)
        {
        }
    }

    class TextDirectionEastAsianVerticalActor : TextDirectionBaseActor
    {
        public TextDirectionEastAsianVerticalActor()
            : base(33093)
        {
        }
    }

    class TextDirectionVerticalActor : TextDirectionBaseActor
    {
        public TextDirectionVerticalActor()
            : base(33094)
        {
        }
    }

    class TextDirectionVertical270Actor : TextDirectionBaseActor
    {
        public TextDirectionVertical270Actor()
            : base(33095)
        {
        }
    }

    class TextDirectionWordArtVerticalActor : TextDirectionBaseActor
    {
        public TextDirectionWordArtVerticalActor()
            : base(33104)
        {
            // Applies the same culture rule as combo index 4, replacing 33104 with 33096 after the
            // base constructor has stored it.
            string code = ((Framework)HslApp.Framework).GetCulture();
            if (code != "ko-KR" &&
                code != "ja-JP" &&
                code != "zh-TW" &&
                code != "zh-CN"
                )
            {
                m_ActionID = 33096;
            }
        }
    }
}
