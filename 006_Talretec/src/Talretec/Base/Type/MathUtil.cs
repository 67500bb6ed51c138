namespace Talretec.Base.Type
{
    public static class MathUtil
    {
        /// <summary>
        /// The value limited to [min, max].
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
