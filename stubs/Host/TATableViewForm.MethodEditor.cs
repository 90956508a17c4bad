// Stand-in for the host program's table view of a sequence (CalroVex.ThermalGeneral.TAMethodEditor.TATableViewForm):
// the sequence it shows and the change event a sample-info panel hooks.
using System;

namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    public partial class TATableViewForm
    {
        /// <summary>The sequence the table shows.</summary>
        public string SequenceGuid { get; set; }

        /// <summary>Raised when a value of a procedure in the table changes.</summary>
        public event EventHandler<ProcedureContentChangedEventArgs> TableViewDataChanged;

        /// <summary>Raises <see cref="TableViewDataChanged"/>.</summary>
        public void OnTableViewDataChanged(object sender, ProcedureContentChangedEventArgs e)
        {
            TableViewDataChanged?.Invoke(sender, e);
        }
    }
}
