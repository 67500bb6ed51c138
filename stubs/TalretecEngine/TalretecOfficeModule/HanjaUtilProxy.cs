// Stand-in for the engine's Hangul-to-Hanja dictionary (TalretecOfficeModule): the dictionary is not installed here, so no candidates are found.
namespace TalretecOfficeModule
{
    public static class HanjaUtilProxy
    {
        /// <summary>
        /// The Hanja candidates for a Hangul syllable, from the engine's Hanja dictionary. Without
        /// that dictionary there are none.
        /// </summary>
        public static string[] ConvertHanjaToHangul(string hangul)
        {
            return new string[0];
        }
    }
}
