// Stand-in for the host program's instrument string helper (CalroVex.ThermalGeneral): the display
// text of an instrument string id, as an extension of the id.
namespace CalroVex.ThermalGeneral
{
    public static class InstStringExtensions
    {
        /// <summary>The display text of the string id, as the instrument's string table gives it.</summary>
        public static string GetInstString(this string id)
        {
            return iiAccessor.GetInstString(id, null);
        }
    }
}
