// Stand-in for the host program's instrument value sets (CalroVex.XmlRpc.BaseInterface), the part the
// instrument's control panel uses: the value a set stands for (a list's selected item) and a
// signal's value as shown, with its unit.
using System.Globalization;

namespace CalroVex.XmlRpc.BaseInterface
{
    public partial class TADataSet<T>
    {
        /// <summary>The value the set stands for, boxed; a list gives its selected item.</summary>
        public virtual object GetDataSetValue()
        {
            return _value;
        }
    }

    public partial class TAListSet<T>
    {
        /// <summary>The first selected item; the set's value when nothing valid is selected.</summary>
        public override object GetDataSetValue()
        {
            return selections != null && selections.Length > 0 && selections[0] >= 0 && items != null && selections[0] < items.Length
                ? items[selections[0]]
                : _value;
        }
    }

    public partial class TADoubleSet
    {
        /// <summary>The value as shown to the user: two decimals, then the unit when there is one.</summary>
        public string ValueText
        {
            get
            {
                string text = _value.ToString("F2", CultureInfo.CurrentCulture);
                return string.IsNullOrEmpty(units) ? text : text + " " + units;
            }
        }
    }
}
