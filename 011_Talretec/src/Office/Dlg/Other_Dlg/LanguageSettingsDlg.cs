/*
 * Lists the installed UI cultures by native name and records the chosen one in the string manager
 * when OK is pressed. The cultures list and the list widget are filled in step, so a widget index
 * is also an index into cultures.
 */
using System.Collections.Generic;
using System.Globalization;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg.Other_Dlg
{
    /// <summary>
    /// Chooses the user interface language among the string packs installed beside the program;
    /// a new choice takes effect at the next start (the frame engine saves it on exit).
    /// </summary>
    public class LanguageSettingsDlg : Talretec.Controls.Views.Dialog
    {
        private readonly List<string> cultures = new List<string>();
        private List list;

        public LanguageSettingsDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_language_settings_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            list = Find("IDC_LanguageList", true) as List;
            if (list == null)
            {
                return;
            }

            // A change already chosen in this session is shown as the current choice, instead of
            // the culture the program runs in.
            string current = Engine.StringManager.IsCultureChanged ? Engine.StringManager.ChangedCulture : Engine.PathManager.CultureName;
            cultures.AddRange(Engine.PathManager.GetExistCultureName());
            int selected = -1;
            foreach (string culture in cultures)
            {
                if (culture == current)
                {
                    // Taken before Add, so it is the index the matching entry gets; if the current
                    // culture is not installed, -1 leaves nothing selected.
                    selected = list.Count;
                }
                list.Add(new Talretec.Controls.Data(GetDisplayName(culture), null, culture));
            }
            list.SelectedIndex = selected;
        }

        protected override void OnOK()
        {
            if (list != null && list.SelectedIndex >= 0 && list.SelectedIndex < cultures.Count)
            {
                string chosen = cultures[list.SelectedIndex];
                // Choosing the running culture again clears the pending change instead of
                // recording it.
                Engine.StringManager.IsCultureChanged = chosen != Engine.PathManager.CultureName;
                Engine.StringManager.ChangedCulture = Engine.StringManager.IsCultureChanged ? chosen : null;
            }

            base.OnOK();
        }

        private static string GetDisplayName(string culture)
        {
            try
            {
                return CultureInfo.GetCultureInfo(culture).NativeName;
            }
            catch (CultureNotFoundException)
            {
                // A name the runtime does not know is shown as its own culture code.
                return culture;
            }
        }
    }
}
