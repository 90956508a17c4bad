// Stand-in for the host program's file helpers (CalroVex.Utils.FileUtils): cleaning text for use in a path.
using System.IO;
using System.Linq;

namespace CalroVex.Utils
{
    public static class FileUtils
    {
        /// <summary>The text without the characters a path (or, when <paramref name="pathAllowed"/> is false, a file name) may not hold.</summary>
        public static string RemoveInvalidPathChars(string text, bool pathAllowed)
        {
            char[] invalid = pathAllowed ? Path.GetInvalidPathChars() : Path.GetInvalidFileNameChars();
            return new string(text.Where(c => !invalid.Contains(c)).ToArray());
        }
    }
}
