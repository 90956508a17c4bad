// Stand-in for the host program's error codes (CalroVex.Misc.TAError): the codes notifications carry.
namespace CalroVex.Misc
{
    public static class TAError
    {
        /// <summary>Codes of failed calls to the instrument.</summary>
        public enum NetworkOperationErrorCode : ushort
        {
            NetworkConnectTimeout = 0x1001,
        }

        /// <summary>General codes.</summary>
        public enum ErrorCodes : ushort
        {
            DebugNotifyNoErrorCode = 0,
        }
    }
}
