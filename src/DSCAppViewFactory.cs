/*
 * Chooses the tab, and the default view settings, for each DSC view type, passing any type not
 * handled here to the thermal base factory. CreateView builds a tab from the Type held in the
 * settings. The two CreateViewSettings overloads supply default settings when none are stored, one
 * keyed by view type and one by stored object type id. The same ten view types appear in
 * CreateView and in the type-keyed overload, so a new DSC view needs a case in both to be built
 * and to receive defaults.
 */
using System;
using CalroVex.Utils;
using CalroVex.CommonComponents.Variables;
using CalroVex.CommonComponents.ResultsHandler;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalGeneral.ExperimentHistory;
using CalroVex.ThermalCommon;
using CalroVex.ThermalCommonUI;
using CalroVex.ThermalCommonUI.Views;
using CalroVex.ThermalResources;
using CalroVex.ThermalInstruments.NGDSC.Calibrations;


namespace CalroVex.ThermalInstruments.NGDSC
{
    public class DSCAppViewFactory : ThermalAppViewFactory
    {
        /// <summary>
        /// settings.Type is cast to AppViewType, so it must hold a value of that enum; any value
        /// without a case below reaches the base class unchanged.
        /// </summary>
        public override CalroVex.Utils.IDocTab CreateView(CalroVex.Utils.IAppDoc document, IAppViewSettings settings)
        {
            switch ((AppViewType)settings.Type)
            {
                // It's DSC edition
                case AppViewType.GeneralCalibrationView:
                    return new GeneralCalibrationTab(document, settings);

                case AppViewType.TemperatureCalibrationView:
                    return new TemperatureCalibrationTab(document, settings);

                case AppViewType.ServicesView:
                    return new ServiceCalibrationTab(document, settings);

                case AppViewType.CalibrationExperimentView:
                    return new ExperimentCalibrationTab(document, settings);

                case AppViewType.VerificationView:
                    return new VerificationTab(document, settings);

                case AppViewType.HistoryView:
                    return new ThermalHistoryTab(document, settings);

                case AppViewType.ParameterView:
                    return new ParameterViewTab(document, settings);

                // for completeness
                case AppViewType.TZeroView:
                    return new TZeroCalTab(document, settings);

                case AppViewType.TempCalSetView:
                    return new TempCalSetTab(document, settings);

                case AppViewType.HeatCapView:
                    return new HeatCapCalTab(document, settings);

                default:
                     return base.CreateView(document, settings);
            }
        }

        /// <summary>
        /// Create view settings for standard/default appview of this appfactory.
        /// Only called by CreateTab if there is no setting data, i.e. by
        /// AppViewManager.LoadAppView when loading a resultsfile.
        /// </summary>
        /// <param name="type">The type of AppView</param>
        /// <returns></returns>
        public override CalroVex.Utils.IAppViewSettings CreateViewSettings(AppViewType type)
        {
            // Each case returns the defaults of the same tab class that CreateView builds for that
            // type, so a tab later created from these settings is the one the view type selects.
            switch (type)
            {
                case AppViewType.GeneralCalibrationView:
                    return GeneralCalibrationTab.CreateDefaultViewSettings();

                case AppViewType.TemperatureCalibrationView:
                    return TemperatureCalibrationTab.CreateDefaultViewSettings();

                case AppViewType.ServicesView:
                    return ServiceCalibrationTab.CreateDefaultViewSettings();

                case AppViewType.CalibrationExperimentView:
                    return ExperimentCalibrationTab.CreateDefaultViewSettings();

                case AppViewType.VerificationView:
                    return VerificationTab.CreateDefaultViewSettings();

                case AppViewType.HistoryView:
                    // Only the history tab receives the view type when building its defaults;
                    // every other tab here takes no argument.
                    return ThermalHistoryTab.CreateDefaultViewSettings(type);

                case AppViewType.ParameterView:
                    return ParameterViewTab.CreateDefaultViewSettings();

                case AppViewType.TZeroView:
                    return TZeroCalTab.CreateDefaultViewSettings();

                case AppViewType.TempCalSetView:
                    return TempCalSetTab.CreateDefaultViewSettings();

                case AppViewType.HeatCapView:
                    return HeatCapCalTab.CreateDefaultViewSettings();

                default:
                    return base.CreateViewSettings(type);
            }
        }

        /// <summary>
        /// If we don't have the settings, use the AppViewType temporarily to provide it.
        /// </summary>
        /// <param name="objectTypeId"></param>
        /// <returns></returns>
        public override CalroVex.Utils.IAppViewSettings CreateViewSettings(short objectTypeId)
        {
            // Maps three stored object type ids to the defaults of TZeroCalTab, HeatCapCalTab and
            // TempCalSetTab, the same tabs CreateView builds for TZeroView, HeatCapView and
            // TempCalSetView; every other id goes to the base class.
            switch (objectTypeId)
            {
                case 12545: return TZeroCalTab.CreateDefaultViewSettings();
                case 12546: return HeatCapCalTab.CreateDefaultViewSettings();
                // This case label uses a shared ThermalScalarIds member rather than a literal,
                // which a switch accepts only as a compile-time constant.
                case ThermalScalarIds.ThermalAutoCalibration: return TempCalSetTab.CreateDefaultViewSettings();
                default:
                    return base.CreateViewSettings(objectTypeId);
            }
        }

    }
}
