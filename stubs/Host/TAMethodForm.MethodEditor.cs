// Stand-in for the host program's procedure editor form (CalroVex.ThermalGeneral.TAMethodEditor.TAMethodForm),
// the part the sample-info panel reads: whether the procedure is being edited. The experiment view
// holds one, named "TAMethodForm", that lists the selected procedure's segments.
namespace CalroVex.ThermalGeneral.TAMethodEditor
{
    public partial class TAMethodForm
    {
        /// <summary>True while the user edits the procedure (the sample panel then follows only its own accessor).</summary>
        public bool EditingMode { get; set; }
    }
}
