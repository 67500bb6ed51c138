using System;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The presentation program's bullets and numbering dialog: three tabs (bullet characters,
    /// numbering formats, picture bullets) with the size, colour and start number they share.
    /// Each tab's list starts with "none" (index 0); the bullet list ends with the user's own
    /// character. The site (the actor) answers what the dialog cannot know itself: the preset
    /// characters, the names of fonts and the picture bullets' image.
    /// </summary>
    public class ParagraphNumberDlg_HShow : ParameterSetDlg
    {
        /// <summary>
        /// What the dialog asks of its actor.
        /// </summary>
        public interface IBulletDlgSite
        {
            /// <summary>The character of preset bullet index (1-based); null past the presets.</summary>
            int? GetBulletCode(int index);

            /// <summary>The face name of a typeface (the set's face code when empty).</summary>
            string GetFontName(string typeFace);

            /// <summary>The face name of a face code.</summary>
            string GetFontName(int faceCode);

            /// <summary>The picture bullets' strip as a bitmap handle (zero when there is none).</summary>
            IntPtr GetBulletImagePtr(int width, int height);
        }

        public enum ItemId
        {
            /// <summary>The tab shown: 0 bullets, 1 numbering, 2 picture bullets.</summary>
            IDC_Tab = 0,

            /// <summary>Bullet index: 0 none, 1.. the presets, one past them the user's character.</summary>
            IDC_BulletList = 1,

            /// <summary>Numbering index: 0 none, 1.. the formats.</summary>
            IDC_NumberingList = 5,

            /// <summary>The number the numbering starts at (1..32767).</summary>
            IDC_StartNumber = 8,

            /// <summary>Picture bullet index: 0 none, 1.. the pictures.</summary>
            IDC_PictureList = 9,

            /// <summary>The bullet's size in percent of the text (25..400).</summary>
            IDC_Size = 12,

            /// <summary>The bullet's colour (a colour set).</summary>
            IDC_Color = 13,

            /// <summary>The current paragraph's shape (a set), for the preview.</summary>
            ParaShape = 14,

            /// <summary>The user's character, in its single-byte symbol form.</summary>
            UserBulletCode = 15,

            /// <summary>The bullet's character as the document stores it.</summary>
            BulletCode = 16,

            /// <summary>The face code of the bullet's font.</summary>
            TypeFace = 17,

            /// <summary>The font name of the user's character, written when the user chose one.</summary>
            UserBulletFont = 18
        }

        /// <summary>Number of numbering formats offered (after "none").</summary>
        public const int NumberingCount = 19;

        /// <summary>Number of picture bullets offered (after "none").</summary>
        public const int PictureCount = 24;

        private static readonly string[] NumberingSamples =
        {
            "1.", "1)", "(1)", "I.", "i.", "A.", "a.", "A)", "a)", "(A)", "(a)", "I)", "i)", "①", "가.", "가)", "(가)", "㉮", "一."
        };

        private List bulletList;
        private List numberingList;
        private List pictureList;
        private ColorButton colorButton;

        public IBulletDlgSite DlgSite { get; set; }

        public ParagraphNumberDlg_HShow(Talretec.Controls.Engine engine)
            : base(engine, "hshow_paragraph_number_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSet();
            }

            bulletList = Find("IDC_BulletList", true) as List;
            if (bulletList != null)
            {
                bulletList.Clear();
                bulletList.Add(new Talretec.Controls.Data("None"));
                for (int index = 1; DlgSite != null; ++index)
                {
                    int? code = DlgSite.GetBulletCode(index);
                    if (code == null)
                    {
                        break;
                    }
                    bulletList.Add(new Talretec.Controls.Data(char.ConvertFromUtf32(code.Value)));
                }
                bulletList.Add(new Talretec.Controls.Data(GetUserBulletCaption()));
            }

            numberingList = Find("IDC_NumberingList", true) as List;
            if (numberingList != null)
            {
                numberingList.Clear();
                numberingList.Add(new Talretec.Controls.Data("None"));
                for (int i = 0; i < NumberingCount; ++i)
                {
                    numberingList.Add(new Talretec.Controls.Data(i < NumberingSamples.Length ? NumberingSamples[i] : (i + 1).ToString()));
                }
            }

            pictureList = Find("IDC_PictureList", true) as List;
            if (pictureList != null)
            {
                pictureList.Clear();
                pictureList.Add(new Talretec.Controls.Data("None"));
                for (int i = 1; i <= PictureCount; ++i)
                {
                    pictureList.Add(new Talretec.Controls.Data(i.ToString()));
                }
            }

            Binder.BindSelect(Find("IDC_Tab", true) as Tab, Set, (long)ItemId.IDC_Tab, (long)TalretecTypeEnum.UInt8);
            Binder.BindSelect(bulletList, Set, (long)ItemId.IDC_BulletList, (long)TalretecTypeEnum.UInt8);
            Binder.BindSelect(numberingList, Set, (long)ItemId.IDC_NumberingList, (long)TalretecTypeEnum.UInt8);
            Binder.BindSelect(pictureList, Set, (long)ItemId.IDC_PictureList, (long)TalretecTypeEnum.UInt8);

            if (!Set.ItemExist((long)ItemId.IDC_Size))
            {
                Set.SetUInt((long)ItemId.IDC_Size, (long)TalretecTypeEnum.UInt16, 100);
            }
            if (!Set.ItemExist((long)ItemId.IDC_StartNumber))
            {
                Set.SetInt((long)ItemId.IDC_StartNumber, (long)TalretecTypeEnum.Int16, 1);
            }
            Binder.BindNumberEdit(Find("IDC_Size", true) as Spin, Set, (long)ItemId.IDC_Size, (double)TalretecTypeEnum.UInt16);
            Binder.BindNumberEdit(Find("IDC_StartNumber", true) as Spin, Set, (long)ItemId.IDC_StartNumber, (double)TalretecTypeEnum.Int16);

            colorButton = Find("IDC_Color", true) as ColorButton;
            if (colorButton != null)
            {
                colorButton.ColorInfo = Set.GetItemSet((long)ItemId.IDC_Color).ToColorInfo();
            }
        }

        /// <summary>
        /// Keeps the colour chosen, then closes.
        /// </summary>
        protected override void OnOK()
        {
            if (Set != null)
            {
                if (colorButton != null && colorButton.ColorInfo != null)
                {
                    Set.SetItemSet((long)ItemId.IDC_Color, ParameterSetUtil.ToColorParameterSet(colorButton.ColorInfo));
                }
            }

            base.OnOK();
        }

        /// <summary>
        /// The user's character as the last bullet entry: the character itself (with its font's
        /// name when the site knows it), or "Other..." before one is chosen.
        /// </summary>
        private string GetUserBulletCaption()
        {
            if (Set == null || !Set.ItemExist((long)ItemId.UserBulletCode) || Set.GetInt((long)ItemId.IDC_BulletList) <= 0)
            {
                return "Other...";
            }

            int code = Set.GetInt((long)ItemId.UserBulletCode);
            string caption = code > 0 && code <= 0x10FFFF ? char.ConvertFromUtf32(code) : "?";
            if (DlgSite != null && Set.ItemExist((long)ItemId.TypeFace))
            {
                string font = DlgSite.GetFontName(Set.GetInt((long)ItemId.TypeFace));
                if (!string.IsNullOrEmpty(font))
                {
                    caption += " (" + font + ")";
                }
            }
            return caption;
        }
    }
}
