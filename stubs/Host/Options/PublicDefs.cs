// Stand-in for the host program's public definitions of instrument values (CalroVex.EnumStructs.PublicDefs):
// the photocalorimeter (PCA) status values.
namespace CalroVex.EnumStructs
{
    public static class PublicDefs
    {
        /// <summary>
        /// The photocalorimeter status: none fitted, or the shutter state the shutter command acts
        /// from (1: the shutter can be opened, 2: it can be closed).
        /// </summary>
        public enum PCAStatusEnum
        {
            PCADisabled = 0,
            PCAOpened = 1,
            PCAClosed = 2,
        }
    }
}
