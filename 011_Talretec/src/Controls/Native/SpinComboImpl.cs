using System;
using System.Globalization;
using System.Text;
using System.Windows.Automation.Peers;
using System.Windows.Data;

namespace Talretec.Controls.Native
{
    public class SpinComboItemAutomationPeer : WrapperComboBoxItemAutomationPeer
    {
        public SpinComboItemAutomationPeer(object item, SelectorAutomationPeer peer) : base(item, peer) { }

        protected override string GetNameCore()
        {
            // The item name is the item caption with the unit text of the parent combo appended,
            // e.g. "10" and "pt" give "10pt".
            return (this.Item as Data).Caption + (this.GetParent() as SpinComboImplAutomationPeer).GetUnitType();
        }
    }

    public class SpinComboImplAutomationPeer : WrapperComboBoxAutomationPeer
    {
        public SpinComboImplAutomationPeer(SpinComboImpl owner) : base(owner, typeof(SpinComboItemAutomationPeer)) { }

        protected override string GetClassNameCore()
        {
            return "SpinComboImpl";
        }

        protected override string GetNameCore()
        {

            SpinComboImpl owner = this.Owner as SpinComboImpl;
            if (owner == null)
            {
                return string.Empty;
            }
            // The name is built as "caption : text unit ALT+mnemonic", and each empty part is
            // dropped along with its separator.
            string caption = !string.IsNullOrEmpty(owner.Caption) ? owner.Caption : string.Empty;
            string text = !string.IsNullOrEmpty(owner.Text) ? owner.Text : string.Empty;
            string unit = UnitTypeConverter.ToUnitText(owner.Unit);
            string mnemonic = !string.IsNullOrEmpty(owner.Mnemonic) ? owner.Mnemonic : string.Empty;

            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(caption))
            {
                sb.Append(string.Format("{0} : ", caption));
            }
            if (!string.IsNullOrEmpty(text))
            {
                sb.Append(string.Format("{0} ", text));
            }
            if (!string.IsNullOrEmpty(unit))
            {
                sb.Append(string.Format("{0} ", unit));
            }
            if (!string.IsNullOrEmpty(mnemonic))
            {
                // The mnemonic is read out as an Alt key combination with nothing after it.
                sb.Append(string.Format("ALT+{0}", mnemonic));
            }

            return sb.ToString();
        }

        public string GetUnitType()
        {
            return UnitTypeConverter.ToUnitText((this.Owner as SpinComboImpl).Unit);
        }
    }

    public sealed class UnitToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields null rather than an empty unit text.
            if (value == null)
                return null;

            return UnitTypeConverter.ToUnitText((UnitType)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way; binding the unit text back throws.
            throw new NotSupportedException();
        }
    }
}
