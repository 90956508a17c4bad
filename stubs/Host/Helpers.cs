// Stand-in for the host program's object helpers (CalroVex.XmlRpc.BaseInterface.Helpers): deep copies
// of instrument values and their comparison. The class is in CalroVex.XmlRpc.BaseInterface because
// GeneralCalibrationTab.cs:637 names it CalroVex.XmlRpc.BaseInterface.Helpers and dbTZeroCalData.cs
// sees only CalroVex.Utils and CalroVex.XmlRpc.BaseInterface; every other user imports that
// namespace too. So no namespace CalroVex.XmlRpc.BaseInterface.Helpers can exist (CS0101/CS0138):
// SampleInfoForm.cs's `using CalroVex.XmlRpc.BaseInterface.Helpers;` has to go.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CalroVex.XmlRpc.BaseInterface
{
    public static partial class Helpers
    {
        /// <summary>A deep copy made through binary serialization; null for null.</summary>
        public static object CloneObjectBin(object source)
        {
            if (source == null)
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Whether two values are equal, element by element for arrays and lists; when they are not,
        /// <paramref name="errorLocation"/> tells where they first differ.
        /// </summary>
        public static bool IfObjectValueEqual(object a, object b, out string errorLocation)
        {
            errorLocation = string.Empty;
            if (a is IList la && b is IList lb)
            {
                if (la.Count != lb.Count)
                {
                    errorLocation = string.Format("length {0} <> {1}", la.Count, lb.Count);
                    return false;
                }
                for (int i = 0; i < la.Count; i++)
                {
                    string inner;
                    if (!IfObjectValueEqual(la[i], lb[i], out inner))
                    {
                        errorLocation = string.Format("[{0}] {1}", i, inner);
                        return false;
                    }
                }
                return true;
            }
            if (!Equals(a, b))
            {
                errorLocation = string.Format("{0} <> {1}", a, b);
                return false;
            }
            return true;
        }
    }
}
