// Stand-in for the host program's instrument list value (CalroVex.XmlRpc.BaseInterface.TAListSet<T>), the
// part the sample-info panel uses: choosing the selected item, with an event when the selection changes.
using System;

namespace CalroVex.XmlRpc.BaseInterface
{
    public partial class TAListSet<T>
    {
        /// <summary>Raised when the selection changes through <see cref="SetSingleSelection"/> or <see cref="SelectIndex"/>.</summary>
        public event EventHandler<TAListSelectChangedEventArgs> SelectionChanged;

        /// <summary>Selects the item equal to <paramref name="item"/> alone; gives its index, or -1 (selection kept) when it is not in the list.</summary>
        public int SetSingleSelection(T item)
        {
            int index = Array.IndexOf(items, item);
            if (index >= 0)
            {
                SelectIndex(index);
            }
            return index;
        }

        /// <summary>Selects the item at <paramref name="index"/> alone, raising <see cref="SelectionChanged"/> when that changes the selection.</summary>
        public void SelectIndex(int index)
        {
            int previous = selections.Length > 0 ? selections[0] : -1;
            selections = new[] { index };
            if (previous != index)
            {
                SelectionChanged?.Invoke(this, new TAListSelectChangedEventArgs(previous, index));
            }
        }
    }
}
