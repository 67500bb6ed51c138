/*
 * Wraps one non-null Effects instance as an unchangeable effect style; Create forwards to the
 * private constructor, which asserts the argument before storing it in a readonly field.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    #region FormatScheme

    // Effect Style
    public sealed class EffectStyle
    {
        private readonly Effects effects = null;
        public Effects Effects
        {
            get { return effects; }
        }

        private EffectStyle(Effects effects)
        {
            Debug.AssertThrow(effects != null, ErrorCode.Argument);

            this.effects = effects;
        }

        public static EffectStyle Create(Effects effects)
        {
            return new EffectStyle(effects);
        }
    }

    #endregion
}
