/*
 * Drives the date and time format dialog. OnInit binds the dialog's conversion delegate to
 * ConvertDateTimeString, which asks the active frame to format a date string. It also hands the
 * dialog the application's frame engine. The nested converter sends the dialog's choices to the
 * engine and turns the format string into full-width characters in one case.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Hword.Dlg;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class DateTimeDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new DateTimeDlgParameterSetConvert(0, SetId, this);
        }

        protected override bool OnInit(HwordCommand command)
        {
            bool result = base.OnInit(command);

            // The delegate and the frame engine are set only when the base setup succeeded.
            if (result == true)
            {
                this.InitDelegator();
                ((DateTimeFormatDlg_HWord)Dlg).FrameEngine = (Talretec.Frame.FrameEngine)HwordApp.Instance.FrameEngine;
            }

            return result;
        }

        void InitDelegator()
        {
            ((DateTimeFormatDlg_HWord)Dlg).ConvertDateTimeStringDelegator += new DateTimeFormatDlg_HWord.ConvertDateTimeStringDelegate(this.ConvertDateTimeString);
        }

        private string ConvertDateTimeString(int langCode, string dateFormat, bool isAutoUpdate)
        {
            var activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                // Without an active frame the dialog receives null.
                return null;
            }

            return activeFrame.ConvertDateTimeString(langCode, dateFormat, isAutoUpdate);
        }

        /// <summary>
        /// Maps printable ASCII 0x21 to 0x7E onto the Unicode full-width forms by adding 0xFEE0,
        /// and maps the space to U+3000; other characters pass through. Example: "yy-MM" becomes
        /// "ｙｙ－ＭＭ".
        /// </summary>
        private string ConvertFullWidthChar(string dateFormat)
        {
            int length = dateFormat.Length;
            char[] sbc = new char[length];
            char c;
            ushort interval = 0xfee0;
            ushort blank = 0x3000;
            for (int i = 0; i < length; ++i)
            {
                c = dateFormat[i];
                if (c >= 0x21 && c <= 0x7E)
                {
                    c += (char)interval;
                }
                else if (c == 0x20)
                {
                    c = (char)blank;
                }
                sbc[i] = c;
            }

            return new String(sbc);
        }

        private class DateTimeDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId;
            int engineSetId;
            DateTimeDlgActor actor;

            public DateTimeDlgParameterSetConvert(int dlgSetId, int engineSetId, DateTimeDlgActor actor)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.actor = actor;
            }
            /// <summary>
            /// Copies nothing from engineSet, so the returned set holds only the dialog set ID.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                return dlgSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                // Dialog item 5 goes to engine item 514 and item 4 to engine item 513, and nInt
                // keeps item 4 for the check below.
                int nInt = dlgSet.GetInt(5);
                engineSet.SetUInt(514, 9, nInt);

                nInt = dlgSet.GetInt(4);
                engineSet.SetUInt(513, 9, nInt);


                string strInt = dlgSet.GetString(0);
                int isAutoUpdate = dlgSet.GetInt(3);
                // The format string is widened only when item 4 is 0 and item 3 is 1; otherwise it
                // is sent as typed.
                if (nInt == 0 && isAutoUpdate == 1)
                {
                    strInt = actor.ConvertFullWidthChar(strInt);
                }

                engineSet.SetString(512, strInt);

                return engineSet;
            }
        }
    }
}
