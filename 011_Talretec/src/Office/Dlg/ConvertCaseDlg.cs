using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Changes the letter case of the selection. Item 0 (IDC_ConvertType) holds the choice as a
    /// position of <see cref="CaseType"/>; the program's converter maps it to its engine's value.
    /// </summary>
    public class ConvertCaseDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_ConvertType = 0
        }

        /// <summary>The choices, in the order they are listed.</summary>
        public enum CaseType
        {
            /// <summary>ALL CAPITALS.</summary>
            Upper = 0,

            /// <summary>all small letters.</summary>
            Lower = 1,

            /// <summary>First letter of each sentence capital.</summary>
            Sentence = 2,

            /// <summary>First Letter Of Each Word Capital.</summary>
            Word = 3,

            /// <summary>tOGGLE eACH lETTER.</summary>
            Toggle = 4,

            /// <summary>rAnDoM cAsE.</summary>
            Random = 5
        }

        private static readonly string[] Captions =
        {
            "UPPERCASE", "lowercase", "Sentence case.", "Capitalize Each Word", "tOGGLE cASE", "rAnDoM cAsE"
        };

        public ConvertCaseDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_convert_case_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                return;
            }

            List list = Find(ItemId.IDC_ConvertType.ToString(), true) as List;
            if (list == null)
            {
                return;
            }

            list.Clear();
            foreach (string caption in Captions)
            {
                list.Add(new Talretec.Controls.Data(caption));
            }
            if (!Set.ItemExist((long)ItemId.IDC_ConvertType))
            {
                Set.SetInt((long)ItemId.IDC_ConvertType, (int)CaseType.Upper);
            }
            Binder.BindSelect(list, Set, (long)ItemId.IDC_ConvertType, (long)TalretecParameterSetModule.TalretecTypeEnum.UInt8);
        }
    }
}
