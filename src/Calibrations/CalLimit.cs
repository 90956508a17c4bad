/*
 * Computes the temperature window for a calibration run with a reference material, and carries it
 * along with the pan and sample details. Each constructor checks the material id against the DSC
 * instrument's standards when an instrument is available, stores the material name, then assigns
 * RampRate. That setter looks up the melt temperature and derives lower and upper limits from it
 * and the ramp rate. It then rounds both limits to multiples of 5 and clamps them to the range
 * GetLimits reads from the instrument preferences. Limits are recalculated on every accepted
 * RampRate assignment, so ReferenceMaterial must be set before it.
 */
using System;
using System.Linq;
using System.ComponentModel;
using CalroVex.CommonComponents.ResultsHandler.InstrumentGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.ThermalGeneral;
using CalroVex.XmlRpc.BaseInterface;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.ThermalInstruments.NGDSC.Calibrations
{
    /// <summary>
    /// A class that holds Calibration limits that can be passed via COM
    /// </summary>
    public class CalLimit
    {
        #region Fields
        private float _rampRate;
        /// <summary>
        /// A new instance has one pan until a constructor or caller sets PanNumber.
        /// </summary>
        private int _panNumber = 1;
        private float _sampleSize;
        private float _panMass;
        /// <summary>
        /// Null when the application exposes no instrument or the instrument is not a
        /// DSCInstrument; the material checks and the melt temperature lookup are then skipped.
        /// </summary>
        private readonly DSCInstrument _dscInstrument;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets the Reference Material RampRate
        /// </summary>
        public float RampRate
        {
            get
            {
                return _rampRate;
            }
            set
            {                
                // Values outside 0 to 200 are ignored without error, leaving the rate and all
                // limits unchanged; both bounds themselves are accepted.
                if (value < 0.0f || value > 200.0f)
                {
                    return;
                }

                _rampRate = value;

                // With no material name or no instrument, MeltTemp keeps whatever value it already
                // has, which is 0 for a new instance.
                if (!string.IsNullOrEmpty(ReferenceMaterial))
                {
                    if (_dscInstrument != null)
			    {
                        if (!_dscInstrument.Standards.MaterialNamesIDs.Keys.Contains(ReferenceMaterial))
                        {
                            var error = string.Format(Resources.CalLimit_RampRate_Information_for__0__does_not_exist_, ReferenceMaterial);
				        MainAppNotify.NotifyNoDialog(
					        NotificationLevel.Information,
					        1158,
                            error);

                            // The message goes out through MainAppNotify and is then thrown.
                            // _rampRate already holds the new value at this point, but the limits
                            // keep their previous values.
                            throw new Exception(error);
                        }
                        // The name maps to an id, and the id selects the standard whose
                        // UserTemperature becomes the melt temperature.
                        var materialId = _dscInstrument.Standards.MaterialNamesIDs[ReferenceMaterial];
				    MeltTemp = _dscInstrument.Standards.StandardsDic[materialId].UserTemperature;
                    }
                }
                // Above 0.5 the window scales with the rate, 5 times the rate below the melt and 3
                // times above. For example, MeltTemp 156.6 at rate 10 gives 106.6 to 186.6.
                if (_rampRate > 0.5f)
                {
                LowerLimit = MeltTemp - (5.0f * _rampRate);
				UpperLimit = MeltTemp + (3.0f * _rampRate);
                }
                else
                {
                    // At a rate of 0.5 or below, a fixed window from 2.5 below to 1.5 above the
                    // melt is used.
                    LowerLimit = MeltTemp - 2.5f;
                    UpperLimit = MeltTemp + 1.5f;
                }
                // Rounds to the nearest multiple of 5, with halves going up. The cast applies to
                // the floor result before the multiplication, so 186.6 gives floor(37.82) = 37,
                // then 185, and 106.6 gives 105.
                UpperLimit = (int) Math.Floor((UpperLimit + 2.5)/5)*5;
                LowerLimit = (int) Math.Floor((LowerLimit + 2.5)/5)*5;
                // get cooler type and lid type 
                var limits = GetLimits(); 
                // the upper temperature is specified by lid type
                if (UpperLimit > limits[1]) UpperLimit = limits[1];
                // the lower termperature is specified by cooler type and lid temperature
                if (LowerLimit < limits[0]) LowerLimit = limits[0];
            }
        }

        /// <summary>
        /// Material name used as the key into the instrument's name-to-id table; the constructors
        /// set it before RampRate.
        /// </summary>
        public string ReferenceMaterial { get; set; }

        /// <summary>
        /// Melt temperature the limits are built around; it is overwritten from the standards table
        /// when a ramp rate is accepted and both a material and an instrument are present.
        /// </summary>
        public float MeltTemp { get; set; }

        /// <summary>
        /// Computed by the RampRate setter, but any later direct assignment replaces it without
        /// range checks or clamping.
        /// </summary>
        public float LowerLimit { get; set; }

        public float UpperLimit { get; set; }

        /// <summary>
        /// Gets or Sets the Reference material number of pans
        /// </summary>
        public int PanNumber
        {
            get
            {
                return _panNumber;
            }
            set
            {
                _panNumber = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Reference material sample size
        /// </summary>
        public float SampleSize
        {
            get
            {
                return _sampleSize;
            }
            set
            {
                _sampleSize = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Reference material pan mass
        /// </summary>
        public float PanMass
        {
            get
            {
                return _panMass;
            }
            set
            {
                _panMass = value;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CalLimit"/> class.
        /// </summary>
        /// <param name="materialId">The materialId.</param>
        /// <param name="rampRate">The ramp rate.</param>
        public CalLimit([Localizable(false)] string materialId, float rampRate)
        {
            // The instrument is looked up only to validate materialId. Without a DSC instrument no
            // check is made, so an unknown id still gets past this point.
            var instrumentHolder = MainApp.App as IHasInstrument;
            if (instrumentHolder != null)
            {
                _dscInstrument = instrumentHolder.Instrument as DSCInstrument;

                if (_dscInstrument != null && 
                    !_dscInstrument.Standards.StandardsDic.ContainsKey(materialId))
                {
                    throw new ArgumentException(string.Format(Resources.CalLimit_CalLimit_The_specified_material___0___does_not_exist, materialId), "materialId");
                }
            }

            // The name is stored before RampRate so that the setter can find the melt temperature
            // for it.
            ReferenceMaterial = iiAccessor.GetInstString(materialId);
            RampRate = rampRate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalLimit"/> class.
        /// </summary>
        /// <param name="materialId">The materialId.</param>
        /// <param name="rampRate">The ramp rate.</param>
        /// <param name="panNumber">The number of pans</param>
        /// <param name="sampleSize">The sample size</param>
        /// /// <param name="panMass">The mass of the pan</param>
        public CalLimit(string materialId, float rampRate, int panNumber, float sampleSize, float panMass)
        {
            var instrumentHolder = MainApp.App as IHasInstrument;
            if (instrumentHolder != null)
            {
                _dscInstrument = instrumentHolder.Instrument as DSCInstrument;

                if (_dscInstrument != null && !_dscInstrument.Standards.StandardsDic.ContainsKey(materialId))
                {
                    throw new ArgumentException(string.Format(Resources.CalLimit_CalLimit_The_specified_material___0___does_not_exist, materialId), "materialId");
                }
            }

            ReferenceMaterial = iiAccessor.GetInstString(materialId);
            RampRate = rampRate;
            PanNumber = panNumber;
            SampleSize = sampleSize;
            PanMass = panMass;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalLimit"/> class.
        /// </summary>
        /// <param name="materialId">The material Id.</param>
        /// <param name="rampRate">The ramp rate.</param>
        /// <param name="lowerLimit">The lower limit.</param>
        /// <param name="upperLimit">The upper limit.</param>
        /// <param name="panNumber">The number of pans</param>
        /// <param name="sampleSize">The sample size</param>
        /// /// <param name="panMass">The mass of the pan</param>
        public CalLimit(string materialId, float rampRate, float lowerLimit, float upperLimit, int panNumber, float sampleSize, float panMass)
        {
            var instrumentHolder = MainApp.App as IHasInstrument;
            if (instrumentHolder != null)
            {
                _dscInstrument = instrumentHolder.Instrument as DSCInstrument;

                if (_dscInstrument != null && !_dscInstrument.Standards.StandardsDic.ContainsKey(materialId))
                {
                    throw new ArgumentException(string.Format(Resources.CalLimit_CalLimit_The_specified_material___0___does_not_exist, materialId), "materialId");
                }
            }

            ReferenceMaterial = iiAccessor.GetInstString(materialId);
            RampRate = rampRate;
            // Explicit limits are assigned after RampRate, so they replace the computed and
            // clamped values.
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
            PanNumber = panNumber;
            SampleSize = sampleSize;
            PanMass = panMass;
        }
        #endregion // Constructors

        /// <summary>
        /// Returns the allowed temperature range as [lower, upper]. It starts from -90 and 400 and
        /// keeps those when either preference is missing or the cooler value matches no case.
        /// </summary>
        public static int[] GetLimits()
        {
            // default
            var res = new[] {-90, 400};

            var acc = iiAccessor.GetInstAccessor();
            var coolerType = iiAccessor.GetObjectField("CoolerType", acc.InstrumentPreferences) as TAListSet<string>;
            var lidType = iiAccessor.GetObjectField("SelectLidType", acc.InstrumentPreferences) as TAListSet<string>;

            if (coolerType != null && lidType != null)
            {
                // Only the first selected entry of each list set is used.
                var ct = coolerType.items[coolerType.selections[0]];
                var lt = lidType.items[lidType.selections[0]];

                switch (ct)
                {
                    // Only the RCS90, LNP and Finned coolers raise the upper bound for a high
                    // temperature lid; RCS40 and Quench always cap at 400.
                    case "DSC.CoolerType.RCS90Cooler":
                        res[0] = -90;
                            res[1] = lt == "DSC.LidType.HighTempLid" ? 550 : 400;
                    	break;
                    case "DSC.CoolerType.RCS40Cooler":
                        res[0] = -40;
                        res[1] = 400;
                        break;
                    case "DSC.CoolerType.LNPCooler":
                        res[0] = -180;
                        res[1] = lt == "DSC.LidType.HighTempLid" ? 550 : 400;
                        break;
                    case "DSC.CoolerType.QuenchCooler":
                        res[0] = -180;
                        res[1] = 400;
                        break;
                    case "DSC.CoolerType.FinnedCooler":
                        res[0] = 20;
                        res[1] = lt == "DSC.LidType.HighTempLid" ? 725 : 400;
                        break;
                }
            }

            return res;
        }

    }
}
