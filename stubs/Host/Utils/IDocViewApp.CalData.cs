// Stand-in for the host program's document view interface (CalroVex.Utils.IDocViewApp), the part the
// temperature calibration set uses: a graph view of zones of a document.
using System;
using System.Collections.Generic;
using CalroVex.CommonComponents.Analysis;

namespace CalroVex.Utils
{
    public partial interface IDocViewApp
    {
        /// <summary>Adds a graph of the zones to the document's views, with the axes' variables.</summary>
        void AddGraphView(IAppDoc doc, List<Guid> zoneIds, GraphAxisDefaultsCollection axisDefaults);
    }
}
