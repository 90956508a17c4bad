// Namespaces of the host program that the options pages and control panels import but take no type
// from; each holds a placeholder so that the import resolves.
namespace CalroVex.Limits { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.CommonUI { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.EnumMapping { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.InstComp.Cell.GDM { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.InstComp.Powercom { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.InstComp.Powercom.HeatFlux { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.Misc { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.PowercompWrapper { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.ThermalCommon.PwrSetup { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.ThermalInstruments.Options { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.BaseInterface { internal static class OptionsNamespacePlaceholder { } }
namespace TAUtils.TAMsgBox { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.PublicInterfaces { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.PublicInterfaces.InstrumentInterfaces.LiquidHandlerTypes { internal static class OptionsNamespacePlaceholder { } }
namespace CalroVex.ThermalResources { internal static class OptionsNamespacePlaceholder { } }
