// Namespaces of the host program that the plug-in imports but takes no type from; each holds a
// placeholder so that the import resolves.
namespace CalroVex.ThermalCommonUI { internal static class NamespacePlaceholder { } }
namespace CalroVex.CommonComponents.Analysis { internal static class NamespacePlaceholder { } }
