// Stand-in for the host program's instrument connection (CalroVex.XmlRpc.TAXmlRpcProxyBase), the part the
// sample-info panel uses: the fields of the instrument's procedure objects by their instrument names.
using System.Collections.Generic;
using System.Reflection;
using CalroVex.ThermalGeneral.TAMethodEditor;

namespace CalroVex.XmlRpc
{
    public static partial class TAXmlRpcProxyBase
    {
        /// <summary>
        /// The public fields of the procedure's sample and test information, by instrument name
        /// ("Instrument.Sequences.Procedures.SampleInfo.Name"); the same for every instrument type and for data files.
        /// </summary>
        public static Dictionary<string, FieldInfo> GetInterfaceFieldInfoDic(string instType, bool dataFile)
        {
            Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
            foreach (System.Type type in new[] { typeof(SampleInfo), typeof(TestInfo) })
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    fields["Instrument.Sequences.Procedures." + type.Name + "." + field.Name] = field;
                }
            }
            return fields;
        }
    }
}
