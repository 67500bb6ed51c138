/*
 * Sets the glow radius under kGlowPreset. The control value is converted with ConvertEmuToTwip
 * before it reaches the inherited float set.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;
using Hword.Util;

namespace Hword.Actor.Shape
{
    class TextGlowSizeActor : TextGlowBaseActor
    {
        #region Override

        protected override float GetSenderValue(RunEventArgs args)
        {
            double value = 0;
            // A sender that is not number-editable leaves the value at 0, and that 0 is still
            // sent.
            if (args.Sender is ITalretecNumberEditable)
            {
                value = (args.Sender as ITalretecNumberEditable).Value;
                value = HwordUnitConverter.ConvertEmuToTwip((float)value);
            }
            return (float)value;
        }
        #endregion

        #region Constructor & Destructor

        public TextGlowSizeActor()
            : base((int)TalretecGlowItemID.kGlowRadius)
        {

        }

        #endregion
    }

}
