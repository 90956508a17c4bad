// Stand-in for the host program's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), the part the
// automation interface uses: experiment objects made by type name, and sequences added and loaded from
// sequence files (a Sequence written with XmlSerializer).
using System.IO;
using System.Linq;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        /// <summary>
        /// Makes an experiment object of the named type: a new Sequence, or for an instrument object
        /// (e.g. "Preferences") a copy of the object given after the offline flag.
        /// </summary>
        public object CreateTypedExperimentObject(string typeName, params object[] arguments)
        {
            if (typeName == "Sequence")
            {
                return new Sequence();
            }
            object source = arguments != null && arguments.Length > 1 ? arguments[1] : null;
            return source == null ? null : Helpers.CloneObjectBin(source);
        }

        public void AddSequence(object sequence)
        {
            Sequences.Sequences.Add((Sequence)sequence);
        }

        /// <summary>Selects the first sequence when none is selected.</summary>
        public void refreshOfflineSequenceGuid()
        {
            if (CurrentSequence == null && sequenceGUIDs.Length > 0)
            {
                SelectedSequenceGuid = sequenceGUIDs[0];
            }
        }

        /// <summary>Adds the procedures of a sequence file to a sequence; gives their guids, or null when the file can't be read.</summary>
        public string[] LoadFromASequenceFile(string fileName, string sequenceGuid, bool append)
        {
            Sequence target = Sequences.Find(sequenceGuid);
            Sequence loaded;
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    loaded = (Sequence)Sequence.FileSerializer.Deserialize(stream);
                }
            }
            catch (System.Exception e) when (e is IOException || e is System.InvalidOperationException)
            {
                return null;
            }
            if (!append)
            {
                target.Procedures.Clear();
            }
            target.Procedures.AddRange(loaded.Procedures);
            return loaded.Procedures.OfType<Procedure>().Select(p => p.ProcedureGuid).ToArray();
        }
    }
}
