// Item ids and option values of the engine's shared parameter sets (print, watermark, security, recent files, braille).
namespace TalretecParameterSetModule
{
    /// <summary>
    /// An item id together with the data format a ParameterSetConverter copies it with. It reads
    /// as its id wherever an item id is expected.
    /// </summary>
    public struct ParameterKey
    {
        private readonly int id;
        private readonly int format;

        public ParameterKey(int id, int format)
        {
            this.id = id;
            this.format = format;
        }

        /// <summary>
        /// Converter data format: 1 text, 4 integer, 5 unsigned integer, 32768 nested set,
        /// 32769 array.
        /// </summary>
        public int GetDataFormat()
        {
            return format;
        }

        public static implicit operator int(ParameterKey key)
        {
            return key.id;
        }

        public override string ToString()
        {
            return id.ToString();
        }
    }

    public static class Const
    {
        private const int Text = 1;
        private const int Integer = 4;
        private const int Unsigned = 5;
        private const int Set = 32768;
        private const int Array = 32769;

        /// <summary>
        /// Items of the print, watermark, document security and recent-file sets.
        /// </summary>
        public static class D
        {
            public static readonly ParameterKey PrintOption = new ParameterKey(0x4000, Set);
            public static readonly ParameterKey PrinterName = new ParameterKey(0x4001, Text);
            public static readonly ParameterKey FileName = new ParameterKey(0x4002, Text);
            public static readonly ParameterKey PrintToFileName = new ParameterKey(0x4003, Text);
            public static readonly ParameterKey PrintScope = new ParameterKey(0x4004, Unsigned);
            public static readonly ParameterKey PrintType = new ParameterKey(0x4005, Unsigned);
            public static readonly ParameterKey PageRange = new ParameterKey(0x4006, Text);
            public static readonly ParameterKey PrintSlideRange = new ParameterKey(0x4007, Array);
            public static readonly ParameterKey NumOfCopies = new ParameterKey(0x4008, Unsigned);
            public static readonly ParameterKey IsCollate = new ParameterKey(0x4009, Unsigned);
            public static readonly ParameterKey PrintOrder = new ParameterKey(0x400A, Unsigned);
            public static readonly ParameterKey PrintSideType = new ParameterKey(0x400B, Unsigned);
            public static readonly ParameterKey PrintQualityType = new ParameterKey(0x400C, Unsigned);
            public static readonly ParameterKey PrintingWorksheets = new ParameterKey(0x400D, Unsigned);
            public static readonly ParameterKey PrintAreaType_k = new ParameterKey(0x400E, Unsigned);
            public static readonly ParameterKey PrintHColumnType = new ParameterKey(0x400F, Unsigned);
            public static readonly ParameterKey CenterHColumnType = new ParameterKey(0x4010, Unsigned);
            public static readonly ParameterKey NotPrintEmptyPage = new ParameterKey(0x4011, Unsigned);
            public static readonly ParameterKey NumOfPagePerSheet = new ParameterKey(0x4012, Unsigned);
            public static readonly ParameterKey NumUpNextPageOrder = new ParameterKey(0x4013, Unsigned);
            public static readonly ParameterKey NumUpPageBorderType = new ParameterKey(0x4014, Unsigned);
            public static readonly ParameterKey NumOfSheetsPerPdfPage = new ParameterKey(0x4015, Unsigned);
            public static readonly ParameterKey NumOfPdfPage = new ParameterKey(0x4016, Unsigned);
            public static readonly ParameterKey SaveOptionMode = new ParameterKey(0x4017, Unsigned);
            public static readonly ParameterKey WaterMarkPrintType = new ParameterKey(0x4018, Unsigned);
            public static readonly ParameterKey Watermark = new ParameterKey(0x4019, Set);
            public static readonly ParameterKey Items = new ParameterKey(0x401A, Unsigned);
            public static readonly ParameterKey TextWaterMark = new ParameterKey(0x401B, Text);
            public static readonly ParameterKey TextFont = new ParameterKey(0x401C, Text);
            public static readonly ParameterKey TextSize = new ParameterKey(0x401D, Integer);
            public static readonly ParameterKey TextColor = new ParameterKey(0x401E, Text);
            public static readonly ParameterKey TextAlpha = new ParameterKey(0x401F, Integer);
            public static readonly ParameterKey TextDegree = new ParameterKey(0x4020, Integer);
            public static readonly ParameterKey TextTransparency = new ParameterKey(0x4021, Integer);
            public static readonly ParameterKey IsTransparentTextColor = new ParameterKey(0x4022, Unsigned);
            public static readonly ParameterKey PictureType = new ParameterKey(0x4023, Unsigned);
            public static readonly ParameterKey PictureLayout = new ParameterKey(0x4024, Integer);
            public static readonly ParameterKey PicAlgin = new ParameterKey(0x4025, Integer);
            public static readonly ParameterKey PicAlpha = new ParameterKey(0x4026, Integer);
            public static readonly ParameterKey IsUncommitedPicture = new ParameterKey(0x4027, Unsigned);
            public static readonly ParameterKey EncryptType = new ParameterKey(0x4028, Integer);
            public static readonly ParameterKey RecentFileName = new ParameterKey(0x4029, Array);
            public static readonly ParameterKey RecentFileOpenReadOnly = new ParameterKey(0x402A, Unsigned);
            public static readonly ParameterKey ViewPoint = new ParameterKey(0x402B, Unsigned);
        }

        /// <summary>
        /// Print quality values of the engine's print option set.
        /// </summary>
        public enum PrintQuality
        {
            Default = 0,
            Normal = 1,
            Draft = 2
        }

        /// <summary>
        /// Whether the print goes to a PDF file.
        /// </summary>
        public enum PrintPDFType
        {
            No = 0,
            Yes = 1
        }

        public static class Language
        {
            /// <summary>
            /// Items of the braille translation set.
            /// </summary>
            public static class TransBraille
            {
                public static readonly ParameterKey ViewPoint = new ParameterKey(0x4000, Unsigned);
                public static readonly ParameterKey ConvertTypeCode = new ParameterKey(0x4001, Unsigned);
                public static readonly ParameterKey BraileCode = new ParameterKey(0x4002, Unsigned);
            }
        }
    }

    /// <summary>
    /// Item ids of the engine's colour sets.
    /// </summary>
    public static class Item
    {
        public static class HclrDef
        {
            public enum HclrModel
            {
                Type = 0x4000
            }
        }
    }

    /// <summary>
    /// Item ids of the equipment (theme and add-on) sets.
    /// </summary>
    public static class EEquipment
    {
        /// <summary>
        /// The argument item: the path of the file the action applies.
        /// </summary>
        public const int kEqpArg = 0x4000;
    }
}
