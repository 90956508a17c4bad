// Stand-in for the host program's melting-point standard (CalroVex.ThermalGeneral.SampleStandardItem):
// a material's reference melting temperature and heat of fusion, with the user's own values.
namespace CalroVex.ThermalGeneral
{
    public partial class SampleStandardItem
    {
        /// <summary>For the standards file.</summary>
        public SampleStandardItem()
        {
        }

        /// <summary>A standard with its reference values, which are also the user's values at first.</summary>
        public SampleStandardItem(string id, float meltTemperature, float heatOfFusion)
        {
            NameID = id;
            Temperature = UserTemperature = meltTemperature;
            Hf = UserHf = heatOfFusion;
        }

        /// <summary>The instrument string id of the material's name.</summary>
        public string NameID { get; set; }

        /// <summary>The reference melting temperature (°C).</summary>
        public float Temperature { get; set; }

        /// <summary>The reference heat of fusion (J/g).</summary>
        public float Hf { get; set; }

        /// <summary>The melting temperature the user calibrates with (°C).</summary>
        public float UserTemperature { get; set; }

        /// <summary>The heat of fusion the user calibrates with (J/g).</summary>
        public float UserHf { get; set; }
    }
}
