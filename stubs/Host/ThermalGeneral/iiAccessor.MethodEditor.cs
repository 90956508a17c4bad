// Stand-in for the host program's instrument accessor (CalroVex.ThermalGeneral.iiAccessor), the part the
// procedure template window and the sample-info panel use: procedure templates read from and written
// to files, the sequences of the instrument (in the simulated instrument) and of the offline design
// view (in the accessor), the selected sequence and procedure with their change event, the running
// queue, the reference pan table and the options dialog request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using CalroVex.Instrument;
using CalroVex.ThermalGeneral.TAMethodEditor;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral
{
    public partial class iiAccessor
    {
        /// <summary>The simulated instrument's name of its sequences.</summary>
        public const string SequencesName = "Instrument.Sequences";

        /// <summary>The simulated instrument's name of its reference pan table.</summary>
        public const string ReferenceSettingsName = "Instrument.ReferenceSettings";

        public delegate void CurSelProcedureChanged(object sender, GUIDChangedEventArgs e);

        private SequenceList designSequences;
        private string selectedSequenceGuid;
        private string selectedProcedureGuid = string.Empty;

        /// <summary>Raised when <see cref="SelectedProcedureGuid"/> changes; the sender is this accessor.</summary>
        public event CurSelProcedureChanged SelectedProcedureChanged;

        /// <summary>Raised when a form tells the accessor a procedure's content changed.</summary>
        public event EventHandler<ProcedureContentChangedEventArgs> ProcedureContentChanged;

        /// <summary>Raised when a form asks for the options dialog on a page; the argument is the page name.</summary>
        public static event EventHandler<string> OptionsDialogRequested;

        /// <summary>Where the templates shipped with the plug-in are found (the "Templates" folder beside the program).</summary>
        public static string ShippedTemplatePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");

        public static bool NoExperimentViewUpdate { get; set; }

        /// <summary>Set when a procedure was just inserted at the front of a sequence.</summary>
        public static bool JustInsertProcedure { get; set; }

        /// <summary>Whether the instrument's status block has been read.</summary>
        public static bool IsStatusBlockInitialized => StatusBlock != null;

        /// <summary>The table view that shows this accessor's sequence.</summary>
        public TATableViewForm LinkedTableView { get; set; }

        /// <summary>The data file this accessor reads (data-file accessors only).</summary>
        public NGDataFileInfo AttachedDataFileInfo { get; set; }

        /// <summary>Whether the instrument's autosampler is enabled (its "AutoSamplerDeviceEnable" status).</summary>
        public bool IsASEnabled => Convert.ToBoolean(GetActualStatusValue("AutoSamplerDeviceEnable") ?? false);

        /// <summary>Whether the instrument has a pressure cell accessory (its "PCAInstalled" status).</summary>
        public bool IsPCAInstalled => Convert.ToBoolean(GetActualStatusValue("PCAInstalled") ?? false);

        #region Sequences and procedures

        /// <summary>The sequences: the simulated instrument's (its running queue and incomplete runs first) for the instrument accessor, the accessor's own for the design view.</summary>
        public SequenceList Sequences
        {
            get
            {
                if (IsInstAccessor())
                {
                    SequenceList list = (SequenceList)SimulatedInstrument.Current.GetValue(SequencesName, typeof(SequenceList));
                    if (list.Find(SequenceList.RunningQueueGuid) == null)
                    {
                        list.Sequences.Insert(0, new Sequence { SequenceGuid = SequenceList.RunningQueueGuid, Name = "Running queue", Procedures = SimulatedInstrument.Current.RunningQueue });
                    }
                    if (list.Find(SequenceList.IncompleteViewGuid) == null)
                    {
                        list.Sequences.Insert(1, new Sequence { SequenceGuid = SequenceList.IncompleteViewGuid, Name = "Incomplete runs", Procedures = SimulatedInstrument.Current.IncompleteRuns });
                    }
                    return list;
                }
                if (designSequences == null)
                {
                    designSequences = new SequenceList();
                    designSequences.Sequences.Add(new Sequence { Name = "Design" });
                }
                return designSequences;
            }
        }

        public string[] sequenceGUIDs => Sequences.Sequences.Select(s => s.SequenceGuid).ToArray();

        /// <summary>The GUIDs of the procedures of the selected sequence, in order.</summary>
        public string[] procedureGUIDs => CurrentSequence == null ? new string[0] : CurrentSequence.Procedures.OfType<Procedure>().Select(p => p.ProcedureGuid).ToArray();

        /// <summary>The selected sequence; the first one until another is chosen.</summary>
        public string SelectedSequenceGuid
        {
            get { return selectedSequenceGuid ?? Sequences.Sequences.FirstOrDefault()?.SequenceGuid; }
            set { selectedSequenceGuid = value; }
        }

        /// <summary>The selected procedure; a change raises <see cref="SelectedProcedureChanged"/>.</summary>
        public string SelectedProcedureGuid
        {
            get { return selectedProcedureGuid; }
            set
            {
                string previous = selectedProcedureGuid;
                selectedProcedureGuid = value ?? string.Empty;
                if (previous != selectedProcedureGuid)
                {
                    SelectedProcedureChanged?.Invoke(this, new GUIDChangedEventArgs(previous, selectedProcedureGuid));
                }
            }
        }

        public Sequence CurrentSequence => Sequences.Find(SelectedSequenceGuid);

        public Procedure CurrentProcedure => CurrentSequence?.Find(SelectedProcedureGuid);

        public SampleInfo CurrentSampleInfo => CurrentProcedure?.SampleInfo;

        public TestInfo CurrentTestInfo => CurrentProcedure?.TestInfo;

        /// <summary>The procedure of that GUID in the sequence (a Sequence, or null for the selected one).</summary>
        public Procedure GetProcedure(string procedureGuid, object sequence, bool refresh)
        {
            Sequence seq = sequence as Sequence ?? CurrentSequence;
            return seq?.Find(procedureGuid);
        }

        /// <summary>Adds a procedure (given a new GUID) at the end of a sequence; false when there is no such sequence.</summary>
        public bool AddProcedureUnderSequenceGuid(string sequenceGuid, object procedure)
        {
            Sequence seq = Sequences.Find(sequenceGuid);
            Procedure proc = procedure as Procedure;
            if (seq == null || proc == null)
            {
                return false;
            }
            proc.ProcedureGuid = Guid.NewGuid().ToString();
            seq.Procedures.Add(proc);
            return true;
        }

        /// <summary>Re-reads the design view's procedure GUIDs; this stand-in reads them live from the sequence.</summary>
        public void refreshOfflineProcedureGuid()
        {
        }

        /// <summary>Marks a procedure of the running queue as the next to run.</summary>
        public void SetScheduledProcedure(string procedureGuid)
        {
            SimulatedInstrument.Current.SetValue("Instrument.Sequences.ScheduledProcedure", new TAStringSet(procedureGuid));
        }

        /// <summary>Starts the running queue at the scheduled procedure: the instrument runs it.</summary>
        public bool StartRunSequence(InstStartupInfo startup)
        {
            return SimulatedInstrument.Current.Start();
        }

        /// <summary>Whether the form shows read-only values: a data file, no procedure selected, or the running procedure.</summary>
        public bool ShouldFormReadOnly()
        {
            if (IsDataFileAccessor())
            {
                return AttachedDataFileInfo == null || AttachedDataFileInfo.IsClosed;
            }
            if (string.IsNullOrEmpty(SelectedProcedureGuid) || CurrentProcedure == null)
            {
                return true;
            }
            return IsInstAccessor() && SimulatedInstrument.Current.RunningProcedure == CurrentProcedure;
        }

        /// <summary>Tells the accessor's listeners that a procedure's content changed.</summary>
        public void InformProcedureContentChanged(object sender, string methodName, string sequenceGuid, string procedureGuid, object newData)
        {
            ProcedureContentChanged?.Invoke(sender, new ProcedureContentChangedEventArgs(procedureGuid, methodName, newData));
        }

        /// <summary>
        /// Puts copies of procedures (each given a new GUID) into the instrument's running queue, at its end or
        /// (with <paramref name="append"/> false) at its front, and selects the queue; false when no
        /// instrument is connected or there is nothing to send.
        /// </summary>
        public static bool SendProceduresToRunningQueue(List<object> procedures, bool append = true)
        {
            iiAccessor accessor = GetInstAccessor();
            if (accessor == null || accessor.Startup.InstOffline)
            {
                return false;
            }
            Sequence queue = accessor.Sequences.Find(SequenceList.RunningQueueGuid);
            List<object> added = new List<object>();
            foreach (Procedure proc in procedures.OfType<Procedure>())
            {
                // The instrument keeps what it was sent: a copy, which later changes to the sender's object leave alone.
                Procedure copy = new Procedure(true, proc) { ProcedureGuid = Guid.NewGuid().ToString() };
                added.Add(copy);
            }
            // Added at the front, they still come after a procedure that is running (the queue's head).
            int at = append ? queue.Procedures.Count : SimulatedInstrument.Current.RunningProcedure != null ? 1 : 0;
            queue.Procedures.InsertRange(at, added);
            JustInsertProcedure = !append && added.Count > 0;
            accessor.SelectedSequenceGuid = SequenceList.RunningQueueGuid;
            return added.Count > 0;
        }

        /// <summary>Selects a procedure of a sequence, as the experiment view does when it goes to it.</summary>
        public static void GotoProcedureInExperimentView(string sequenceGuid, string procedureGuid, iiAccessor accessor)
        {
            accessor.SelectedSequenceGuid = sequenceGuid;
            accessor.SelectedProcedureGuid = procedureGuid;
        }

        /// <summary>The run number of a procedure: its place in its sequence, from 1; 0 when it is not there.</summary>
        public static object GetRunNoByProcGuid(iiAccessor accessor, string procedureGuid)
        {
            return GetIndexFromStringArray(accessor.procedureGUIDs, procedureGuid) + 1;
        }

        #endregion

        #region Templates and procedure files

        /// <summary>
        /// Reads a procedure template (or procedure file). A template missing from one of the host's
        /// template folders (calibration, standard, modulated) that ships with the plug-in (same file
        /// name) is first copied there. Null when there is none.
        /// </summary>
        public static object OpenTemplateFile(string fileName)
        {
            string path = LocalPath(fileName);
            if (!File.Exists(path))
            {
                string folder = Path.GetFullPath(Path.GetDirectoryName(Path.GetFullPath(path)));
                bool templateFolder = new[] { LocalCalTemplatePath, LocalStdTemplatePath, LocalModTemplatePath }.Any(f => Path.GetFullPath(f) == folder);
                string shipped = Path.Combine(ShippedTemplatePath, Path.GetFileName(path));
                if (!templateFolder || !File.Exists(shipped))
                {
                    return null;
                }
                File.Copy(shipped, path);
            }
            using (XmlReader reader = XmlReader.Create(path))
            {
                reader.MoveToContent();
                if (reader.LocalName == nameof(ProcedureInfo))
                {
                    return ((ProcedureInfo)new XmlSerializer(typeof(ProcedureInfo)).Deserialize(reader)).Procedure;
                }
                return new XmlSerializer(typeof(Procedure)).Deserialize(reader);
            }
        }

        /// <summary>Writes a procedure (or a procedure info object) to a file as XML.</summary>
        public static void SaveProcedureToXmlDoc(string fileName, object procedure, string instType)
        {
            string path = LocalPath(fileName);
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(procedure.GetType()).Serialize(stream, procedure);
            }
        }

        /// <summary>A procedure file's content: the procedure with the instrument it is for.</summary>
        public static object CreateProcedureInfoObject(object procedure, bool calibration, iiAccessor accessor)
        {
            return new ProcedureInfo
            {
                InstType = accessor?.Startup?.InstType,
                InstSerial = accessor?.Startup?.InstSerial,
                Calibration = calibration,
                Procedure = new Procedure(true, procedure)
            };
        }

        /// <summary>The template folder of an instrument mode: calibration, modulated or standard.</summary>
        public static string GetTemplateFilePathByModeId(string modeId, string culture)
        {
            if (modeId != null && modeId.EndsWith(".InstrumentMode.Calibration", StringComparison.Ordinal))
            {
                return LocalCalTemplatePath;
            }
            if (modeId != null && modeId.EndsWith(".InstrumentMode.Modulated", StringComparison.Ordinal))
            {
                return LocalModTemplatePath;
            }
            return LocalStdTemplatePath;
        }

        /// <summary>The type of the field <paramref name="name"/> of an instrument object.</summary>
        public static Type GetInstObjecTypeByName(string name, object instrumentObject)
        {
            return FindField(instrumentObject.GetType(), name)?.FieldType;
        }

        /// <summary>An object of that type read from its XML.</summary>
        public static object DeserializeXmlStringToObject(Type type, string xml, string instType, bool dataFile)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary>A host path (with '\' separators) as a path of this system.</summary>
        private static string LocalPath(string fileName)
        {
            return Path.DirectorySeparatorChar == '\\' ? fileName : fileName.Replace('\\', Path.DirectorySeparatorChar);
        }

        #endregion

        #region Reference pans

        /// <summary>The instrument's reference pan table.</summary>
        public static ReferenceSettings GetReferenceSettings(iiAccessor accessor)
        {
            return (ReferenceSettings)SimulatedInstrument.Current.GetValue(ReferenceSettingsName, typeof(ReferenceSettings));
        }

        /// <summary>Writes the instrument's reference pan table.</summary>
        public static void SetReferenceSettings(ReferenceSettings settings, iiAccessor accessor)
        {
            SimulatedInstrument.Current.Values[ReferenceSettingsName] = settings;
        }

        /// <summary>The reference pans of the instrument, in pan-number order.</summary>
        public static ReferenceData[] GetReferncePanInfoArray(iiAccessor accessor)
        {
            return GetReferenceSettings(accessor).Array;
        }

        /// <summary>Gives every procedure of the sequence that uses that reference pan the pan's size, mass and type.</summary>
        public static void setPanRefToAllProcedures(ReferenceData reference, iiAccessor accessor, string sequenceGuid)
        {
            Sequence seq = accessor.Sequences.Find(sequenceGuid);
            if (seq == null)
            {
                return;
            }
            foreach (Procedure proc in seq.Procedures.OfType<Procedure>().Where(p => p.SampleInfo._ReferencePanNumber == reference.ReferencePanNumber))
            {
                proc.SampleInfo.ReferenceSize.value = reference.ReferenceSize;
                proc.SampleInfo.ReferencePanMass.value = reference.ReferencePanMass;
                int panType = Array.IndexOf(proc.SampleInfo.PanType.items, reference.PanType);
                if (panType >= 0)
                {
                    proc.SampleInfo.PanType.selections = new[] { panType };
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>The index of <paramref name="value"/> in the array, or -1.</summary>
        public static int GetIndexFromStringArray(string[] array, string value)
        {
            return array == null ? -1 : Array.IndexOf(array, value);
        }

        /// <summary>Sets a field from a single value (the form without an argument array).</summary>
        public static void SetObjectField(string name, object obj, object value)
        {
            SetObjectField(name, obj, new[] { value });
        }

        /// <summary>Sets a property from a single value (the form without an argument array).</summary>
        public static void SetObjectProperty(string name, object obj, object value)
        {
            SetObjectProperty(name, obj, new[] { value });
        }

        /// <summary>Asks the host for its options dialog on a page (e.g. "OptionDSCStandards").</summary>
        public static void ShowOptionsDialog(string pageName)
        {
            OptionsDialogRequested?.Invoke(null, pageName);
        }

        #endregion
    }
}
