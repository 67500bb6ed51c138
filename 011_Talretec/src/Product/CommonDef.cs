/*
 * Central string constants for the three product names, their executable file names and the
 * version.
 */
namespace Talretec.Product
{
    public class CommonDef
    {
        public const string HWORD_NAME_DEF = "Doc";
        public const string HCELL_NAME_DEF = "Table";
        public const string HSHOW_NAME_DEF = "Brief";
        public const string HWORD_NAME_EXE_DEF = "Doc.exe";
        public const string HCELL_NAME_EXE_DEF = "Table.exe";
        public const string HSHOW_NAME_EXE_DEF = "Brief.exe";
        /// <summary>
        /// The same version with and without the dot, for places that need either form.
        /// </summary>
        public const string DOT_VER_DEF = "12.0";
        public const string VER_DEF = "120";
    }
}
