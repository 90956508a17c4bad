// Stand-in for the host program's instrument start-up information (CalroVex.XmlRpc.BaseInterface.InstStartupInfo),
// the part the calibration records use: the numeric id of an instrument type.
using System;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;

namespace CalroVex.XmlRpc.BaseInterface
{
    public partial class InstStartupInfo
    {
        /// <summary>The id of the instrument type of that name; 0 for an unknown name.</summary>
        public static int GetInstrumentTypeID(string instrumentTypeName)
        {
            InstrumentType type;
            return Enum.TryParse(instrumentTypeName, out type) ? (int)type : 0;
        }
    }
}
