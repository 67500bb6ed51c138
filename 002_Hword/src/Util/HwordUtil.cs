using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;

namespace Hword.Util
{
    /// <summary>
    /// Conversions between the units the engine and the dialogs use: twip (1/20 pt), EMU (12700 per
    /// pt), the engine's own unit (1/7200 inch), points, millimetres, centimetres and inches.
    /// </summary>
    public static class HwordUnitConverter
    {
        private const float TwipsPerInch = 1440f;
        private const float EmuPerTwip = 635f;
        private const float MilliPerInch = 25.4f;
        private const float HncunitsPerInch = 7200f;

        public static float ConvertEmuToTwip(float emu)
        {
            return emu / EmuPerTwip;
        }

        public static float ConvertTwipToEmu(float twip)
        {
            return twip * EmuPerTwip;
        }

        public static float ConvertTwipToMilli(float twip)
        {
            return twip * MilliPerInch / TwipsPerInch;
        }

        public static float ConvertMilliToTwip(float milli)
        {
            return milli * TwipsPerInch / MilliPerInch;
        }

        public static float ConvertTwipToCm(float twip)
        {
            return ConvertTwipToMilli(twip) / 10f;
        }

        public static float ConvertTwipToInch(float twip)
        {
            return twip / TwipsPerInch;
        }

        public static float ConvertTwipToPoint(float twip)
        {
            return twip / 20f;
        }

        public static float ConvertPointToTwip(float point)
        {
            return point * 20f;
        }

        public static float ConvertPointToEMU(float point)
        {
            return ConvertTwipToEmu(ConvertPointToTwip(point));
        }

        public static float ConvertHncunitToTwip(int hncunit)
        {
            return hncunit * TwipsPerInch / HncunitsPerInch;
        }
    }

    /// <summary>
    /// Colour sets in the word processor's form (the common colour set of the office programs, with
    /// the "automatic" colour as a system colour) and running a command's dialog on a set.
    /// </summary>
    public static class HwordParameterSetUtil
    {
        private const int ColorTypeItem = 0;
        private const int ColorArgbItem = 1;

        public static ColorInfo ToColorInfo(TalretecParameterSet set)
        {
            return ParameterSetUtil.ToColorInfo(set);
        }

        /// <summary>
        /// A colour from a Windows COLORREF (0x00BBGGRR).
        /// </summary>
        public static ColorInfo ToColorInfo(uint colorRef)
        {
            return new ColorInfo(Color.FromRgb((byte)colorRef, (byte)(colorRef >> 8), (byte)(colorRef >> 16)));
        }

        public static ColorInfo ToColorInfo(int colorRef)
        {
            return ToColorInfo((uint)colorRef);
        }

        public static TalretecParameterSet ToColorParameterSet(ColorInfo colorInfo)
        {
            return ParameterSetUtil.ToColorParameterSet(colorInfo);
        }

        /// <summary>
        /// The COLORREF (0x00BBGGRR) of a colour; 0 (black) for none.
        /// </summary>
        public static uint GetColor(ColorInfo colorInfo)
        {
            if (colorInfo == null)
            {
                return 0;
            }
            Color color = colorInfo.ArgbValue;
            return (uint)(color.R | (color.G << 8) | (color.B << 16));
        }

        /// <summary>
        /// The automatic colour (the window text colour), as a system-colour set.
        /// </summary>
        public static TalretecParameterSet ToAutoColorParameterSet()
        {
            return ToAutoColorParameterSet(0);
        }

        /// <summary>
        /// The automatic colour remembered as value (the colour item of a stored colour set).
        /// </summary>
        public static TalretecParameterSet ToAutoColorParameterSet(int value)
        {
            TalretecParameterSet set = new TalretecParameterSet();
            set.SetUInt(ColorTypeItem, (uint)ColorInfoType.SystemColor);
            set.SetUInt(ColorArgbItem, (uint)value);
            return set;
        }

        /// <summary>
        /// Shows the dialog of command (its actor's Modify) on a copy of input; the edited set when
        /// the user confirmed, null when cancelled or when the command has no dialog actor.
        /// </summary>
        public static TalretecParameterSet ShowDialog(HwordCommand command, TalretecParameterSet input)
        {
            if (command == null)
            {
                return null;
            }
            Actor.IHwordActor actor = HwordApp.ActorManager.Create(command, null) as Actor.IHwordActor;
            if (actor == null)
            {
                return null;
            }
            try
            {
                if (!actor.Init(command))
                {
                    return null;
                }
                TalretecParameterSet set = new TalretecParameterSet(input == null ? 0 : input.GetSetID());
                if (input != null)
                {
                    input.Clone(set);
                }
                if (actor.Modify(ref set) == 0)
                {
                    set.Dispose();
                    return null;
                }
                return set;
            }
            finally
            {
                actor.Dispose();
            }
        }
    }
}

namespace Hword
{
    /// <summary>
    /// Releases an event's handler chain when a dialog is torn down.
    /// </summary>
    public static class HwordExtensionMethods
    {
        public static void Dispose(this Delegate handlers)
        {
            // A delegate cannot be changed in place: the chain is taken apart handler by handler,
            // and the owner's own field goes with the owner.
            while (handlers != null)
            {
                handlers = Delegate.Remove(handlers, handlers.GetInvocationList()[0]);
            }
        }
    }

    /// <summary>
    /// Small rules the actors and updaters share: file kinds, default save names, the status-bar
    /// captions and the spin steps.
    /// </summary>
    public static class HwordUtil
    {
        private static readonly HashSet<string> ExportExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".hwdt", ".hwp", ".docx", ".doc", ".dotx", ".odt", ".rtf", ".txt", ".htm", ".html",
        };

        public const string BackupExtension = ".bak";
        public const string AutoSaveExtension = ".asv";

        /// <summary>
        /// Whether Save may write the document back in its own format.
        /// </summary>
        public static bool IsSupportExportType(string path)
        {
            return !string.IsNullOrEmpty(path) && ExportExtensions.Contains(Path.GetExtension(path));
        }

        public static bool IsAutoSavedFile(string path)
        {
            return !string.IsNullOrEmpty(path) && string.Equals(Path.GetExtension(path), AutoSaveExtension, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsBackupFile(string path)
        {
            return !string.IsNullOrEmpty(path) && string.Equals(Path.GetExtension(path), BackupExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Keeps the file about to be overwritten beside it as "name.bak"; nothing for a new file.
        /// </summary>
        public static void CreateBackupFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return;
            }
            File.Copy(path, Path.ChangeExtension(path, BackupExtension), true);
        }

        /// <summary>
        /// The name the save dialog proposes: the document's file name, or its title when it has
        /// never been saved.
        /// </summary>
        public static string GetSaveFileName(HwordFrame frame)
        {
            if (frame == null || frame.Document == null)
            {
                return string.Empty;
            }
            string path = frame.Document.GetFilePath();
            return string.IsNullOrEmpty(path) ? frame.Document.GetTitle() : Path.GetFileName(path);
        }

        /// <summary>
        /// Drops the HWP entries from a file-dialog filter ("text|patterns|text|patterns"): a pair
        /// whose patterns are all *.hwp goes, and *.hwp is taken out of the other pairs.
        /// </summary>
        public static string RemoveHwpFilter(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return filter;
            }
            string[] parts = filter.Split('|');
            List<string> result = new List<string>();
            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                List<string> patterns = new List<string>();
                foreach (string pattern in parts[i + 1].Split(';'))
                {
                    if (!string.Equals(pattern.Trim(), "*.hwp", StringComparison.OrdinalIgnoreCase))
                    {
                        patterns.Add(pattern);
                    }
                }
                if (patterns.Count == 0)
                {
                    continue;
                }
                result.Add(parts[i]);
                result.Add(string.Join(";", patterns));
            }
            return string.Join("|", result);
        }

        /// <summary>
        /// The value part of a status-bar caption ("Page: 1/3" gives "1/3"); a caption without a
        /// label is returned as it is.
        /// </summary>
        public static string ParseStatusBarInfo(string caption)
        {
            if (string.IsNullOrEmpty(caption))
            {
                return string.Empty;
            }
            int pos = caption.LastIndexOf(':');
            return pos < 0 ? caption.Trim() : caption.Substring(pos + 1).Trim();
        }

        /// <summary>
        /// Whether the form-field commands apply at the caret of the active document.
        /// </summary>
        public static bool IsEnabeldFormField()
        {
            HwordAppModule.HwordMarkerProxy marker = HwordFrame.GetMarker();
            return marker != null && marker.IsEnableFormField();
        }

        /// <summary>
        /// The spin's value one step (one unit of its last shown digit) up, in its base unit,
        /// kept within its range.
        /// </summary>
        public static float CalcIncrease(Talretec.Controls.Widgets.Spin spin, double shownValue)
        {
            return Step(spin, shownValue, 1);
        }

        public static float CalcDecrease(Talretec.Controls.Widgets.Spin spin, double shownValue)
        {
            return Step(spin, shownValue, -1);
        }

        private static float Step(Talretec.Controls.Widgets.Spin spin, double shownValue, int direction)
        {
            double step = Math.Pow(10, -Math.Max(0, spin.Precision));
            string text = (shownValue + direction * step).ToString(CultureInfo.CurrentCulture);
            double value = Talretec.Controls.UnitTypeConverter.StringToValue(text, spin.Unit, spin.BaseUnit, spin.Ratio, spin.Precision);
            return (float)Math.Min(spin.Max, Math.Max(spin.Min, value));
        }
    }
}
