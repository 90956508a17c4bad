// Namespaces of the host program that the plug-in imports but takes no type from; each holds a
// placeholder so that the import resolves.
namespace CalroVex.CommonComponents.ResultsHandler.Analysis { internal static class NamespacePlaceholder { } }
namespace CalroVex.CommonComponents.ResultsHandler.InstrumentCommon { internal static class NamespacePlaceholder { } }
namespace CalroVex.CommonUI.InstCalChecker { internal static class NamespacePlaceholder { } }
namespace CalroVex.ControlViewButton { internal static class NamespacePlaceholder { } }
namespace CalroVex.General { internal static class NamespacePlaceholder { } }
namespace CalroVex.General.Utils { internal static class NamespacePlaceholder { } }
namespace CalroVex.PublicInterfaces.General.Drivers { internal static class NamespacePlaceholder { } }
namespace CalroVex.ThermalCommon.Calibrations { internal static class NamespacePlaceholder { } }
namespace CalroVex.ThermalCommonUI.Widgets { internal static class NamespacePlaceholder { } }
namespace CalroVex.ThermalGeneral.Analysis.ThermalYRV { internal static class NamespacePlaceholder { } }
namespace CalroVex.ThermalGeneralUI { internal static class NamespacePlaceholder { } }
namespace CalroVex.ThermalResources.Controls { internal static class NamespacePlaceholder { } }
namespace CalroVex.ThermalResources.Validation { internal static class NamespacePlaceholder { } }
namespace CalroVex.UI.Components { internal static class NamespacePlaceholder { } }
namespace CalroVex.XmlRpc.Interface { internal static class NamespacePlaceholder { } }
