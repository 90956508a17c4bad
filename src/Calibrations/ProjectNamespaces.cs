// Namespaces of the plug-in that VerificationTab imports and takes no type from.
namespace CalroVex.ThermalInstruments.NGDSC.Controls
{
}

namespace CalroVex.ThermalInstruments.NGDSC.CalibrationVariables
{
}
