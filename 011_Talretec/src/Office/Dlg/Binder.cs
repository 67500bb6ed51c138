using System;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Binds a dialog widget to one item of the dialog's parameter set. Binding shows the item's
    /// value in the widget; every BindCommanding the widget raises afterwards writes the widget's
    /// value back into the item, so the set holds what the user left when the dialog closes.
    /// </summary>
    public static class Binder
    {
        /// <summary>
        /// What a bound widget carries in its BindTag.
        /// </summary>
        private sealed class Binding
        {
            public TalretecParameterSet Set;
            public long Id;
            public long Type;
            public bool DefValue;
        }

        /// <summary>
        /// Checked when the item is non-zero; an absent item shows <paramref name="defValue"/>, or
        /// leaves the check undetermined when none is given, and an undetermined check writes the
        /// default (false without one) back.
        /// </summary>
        public static void BindCheck(ITalretecCheckable ctrl, TalretecParameterSet set, long id, bool? defValue = null)
        {
            if (ctrl == null || set == null)
            {
                return;
            }

            ctrl.IsChecked = set.ItemExist(id) ? set.GetInt(id) != 0 : defValue;
            Attach(ctrl, new Binding { Set = set, Id = id, Type = (long)TalretecTypeEnum.Boolean, DefValue = defValue ?? false }, OnCheckCommanding);
        }

        /// <summary>
        /// Selects the index the item holds (none when it is absent) and writes the selected index
        /// back with the type code <paramref name="type"/>.
        /// </summary>
        public static void BindSelect(ITalretecSelectEditable ctrl, TalretecParameterSet set, long id, long type)
        {
            if (ctrl == null || set == null)
            {
                return;
            }

            ctrl.SelectedIndex = set.ItemExist(id) ? set.GetInt(id) : -1;
            Attach(ctrl, new Binding { Set = set, Id = id, Type = type }, OnSelectCommanding);
        }

        /// <summary>
        /// Shows the item's number, or "don't care" when it is absent, and writes the value back
        /// with the type code <paramref name="type"/>: a float or double code keeps fractions, an
        /// integer code rounds.
        /// </summary>
        public static void BindNumberEdit(ITalretecNumberEditable ctrl, TalretecParameterSet set, long id, double type)
        {
            if (ctrl == null || set == null)
            {
                return;
            }

            if (set.ItemExist(id))
            {
                ctrl.Value = set.GetDouble(id);
                ctrl.IsDontCare = false;
            }
            else
            {
                ctrl.IsDontCare = true;
            }

            Attach(ctrl as ITalretecCommanding, new Binding { Set = set, Id = id, Type = (long)type }, OnNumberCommanding);
        }

        /// <summary>
        /// Shows the item's text and writes the edited text back; with <paramref name="oneWay"/>
        /// the edit only shows the item.
        /// </summary>
        public static void BindEdit(ITalretecTextEditable ctrl, TalretecParameterSet set, long id, bool oneWay = false)
        {
            if (ctrl == null || set == null)
            {
                return;
            }

            ctrl.Text = set.ItemExist(id) ? set.GetString(id) : string.Empty;
            if (!oneWay)
            {
                Attach(ctrl, new Binding { Set = set, Id = id, Type = (long)TalretecTypeEnum.String }, OnTextCommanding);
            }
        }

        /// <summary>
        /// Shows the item's text; a widget that also raises commands writes its text back.
        /// </summary>
        public static void BindText(ITalretecTextable ctrl, TalretecParameterSet set, long id)
        {
            if (ctrl == null || set == null)
            {
                return;
            }

            ctrl.Text = set.ItemExist(id) ? set.GetString(id) : string.Empty;
            Attach(ctrl as ITalretecCommanding, new Binding { Set = set, Id = id, Type = (long)TalretecTypeEnum.String }, OnTextCommanding);
        }

        /// <summary>
        /// Writes a number into the set in the kind its type code names.
        /// </summary>
        private static void WriteNumber(TalretecParameterSet set, long id, long type, double value)
        {
            switch ((TalretecTypeEnum)type)
            {
                case TalretecTypeEnum.Float:
                    set.SetFloat(id, type, (float)value);
                    break;
                case TalretecTypeEnum.Double:
                    set.SetDouble(id, type, value);
                    break;
                case TalretecTypeEnum.Boolean:
                case TalretecTypeEnum.UInt8:
                case TalretecTypeEnum.UInt16:
                case TalretecTypeEnum.UInt:
                case TalretecTypeEnum.UInt64:
                    set.SetUInt(id, type, unchecked((uint)(long)Math.Round(value)));
                    break;
                default:
                    set.SetInt(id, type, (int)Math.Round(value));
                    break;
            }
        }

        private static void Attach(ITalretecCommanding ctrl, Binding binding, EventHandler handler)
        {
            if (ctrl == null)
            {
                return;
            }

            // One binding per widget: binding again replaces the target and keeps one handler.
            ctrl.BindTag = binding;
            ctrl.BindCommanding -= handler;
            ctrl.BindCommanding += handler;
        }

        private static Binding GetBinding(object sender)
        {
            ITalretecCommanding ctrl = sender as ITalretecCommanding;
            return ctrl == null ? null : ctrl.BindTag as Binding;
        }

        private static void OnCheckCommanding(object sender, EventArgs e)
        {
            Binding binding = GetBinding(sender);
            ITalretecCheckable ctrl = sender as ITalretecCheckable;
            if (binding == null || ctrl == null)
            {
                return;
            }

            bool isChecked = ctrl.IsChecked ?? binding.DefValue;
            long type = binding.Set.ItemExist(binding.Id) ? binding.Set.GetItemType(binding.Id) : binding.Type;
            WriteNumber(binding.Set, binding.Id, type, isChecked ? 1 : 0);
        }

        private static void OnSelectCommanding(object sender, EventArgs e)
        {
            Binding binding = GetBinding(sender);
            ITalretecSelectable ctrl = sender as ITalretecSelectable;
            if (binding == null || ctrl == null)
            {
                return;
            }

            WriteNumber(binding.Set, binding.Id, binding.Type, ctrl.SelectedIndex);
        }

        private static void OnNumberCommanding(object sender, EventArgs e)
        {
            Binding binding = GetBinding(sender);
            ITalretecNumberable ctrl = sender as ITalretecNumberable;
            // A value the user has not given ("don't care") leaves the item as it was.
            if (binding == null || ctrl == null || ctrl.IsDontCare)
            {
                return;
            }

            WriteNumber(binding.Set, binding.Id, binding.Type, ctrl.Value);
        }

        private static void OnTextCommanding(object sender, EventArgs e)
        {
            Binding binding = GetBinding(sender);
            ITalretecTextable ctrl = sender as ITalretecTextable;
            if (binding == null || ctrl == null)
            {
                return;
            }

            binding.Set.SetString(binding.Id, ctrl.Text ?? string.Empty);
        }
    }
}
