/*
 * View settings for the cell-constant calibration view, tagged with a fixed object type id.
 * FastReadContent reads nothing from the reader and always reports success, so no stored content
 * is restored.
 */
using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;
using CalroVex.Utils;
using CalroVex.ThermalCommon;
using CalroVex.ThermalInstruments.NGDSC;
using CalroVex.ThermalGeneral;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    public class HeatCapCalSettings : ThermalViewSettingsBase
    {
        public HeatCapCalSettings()
            : base(AppViewType.CellConstantCalibration)
        {
            this.objTypeId = 12546;
        }

        protected override bool FastReadContent(BinaryReader reader, IFastSerializationLog log, byte thisVersion, int thisByteCount, object o)
        {
            return true;
        }
    }
}
