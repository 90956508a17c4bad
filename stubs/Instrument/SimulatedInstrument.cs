// Stand-in for the DSC instrument itself (a device): one in-process simulated instrument that keeps
// its named values (settings, preferences, status values, real-time signals), answers the named
// calls the plug-in makes and changes its state as each command says. Status values are the very
// objects handed out, so a change raises their ValueChanged events.
using System;
using System.Collections.Generic;
using System.Reflection;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.Instrument
{
    public partial class SimulatedInstrument
    {
        /// <summary>The start of the names of commands on one procedure of the running queue; the procedure's GUID follows.</summary>
        public const string ProcedureCommandPrefix = "Instrument.Sequences.ExperimentQueue.Procedures.";

        /// <summary>The start of the names by which a call reads a status value.</summary>
        public const string StatusValuePrefix = "Instrument.StatusBlock.StatusParameters.";

        private static SimulatedInstrument current;

        private ProcedureState procedureState = ProcedureState.Idle;

        /// <summary>Named values: instrument objects and settings, by their full name.</summary>
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        /// <summary>Status values, by status name (the objects the status bar and panels hook).</summary>
        public Dictionary<string, object> Status { get; } = new Dictionary<string, object>();

        /// <summary>Real-time signals, by signal name.</summary>
        public Dictionary<string, TADataSet<double>> Signals { get; } = new Dictionary<string, TADataSet<double>>();

        /// <summary>Commands by name; each gets the call's argument and gives its answer.</summary>
        public Dictionary<string, Func<object, object>> Commands { get; } = new Dictionary<string, Func<object, object>>();

        /// <summary>
        /// Commands on one procedure of the running queue, by the part of the name after the
        /// procedure's GUID ("Test.Segments.GoToNext"); each gets the GUID and the call's argument.
        /// </summary>
        public Dictionary<string, Func<string, object, object>> ProcedureCommands { get; } = new Dictionary<string, Func<string, object, object>>();

        /// <summary>What the instrument does after a named value is written, by the value's name.</summary>
        public Dictionary<string, Action> Written { get; } = new Dictionary<string, Action>();

        /// <summary>Every call made, in order, for the host's call recording.</summary>
        public List<string> CallLog { get; } = new List<string>();

        public bool LoggedIn { get; set; }

        /// <summary>False after the instrument was shut down: it then answers no call and its signals stand still.</summary>
        public bool PoweredOn { get; private set; } = true;

        /// <summary>The state of the procedure; a change updates the run status values.</summary>
        public ProcedureState ProcedureState
        {
            get { return procedureState; }
            set
            {
                if (procedureState != value)
                {
                    procedureState = value;
                    ProcedureStateChanged();
                }
            }
        }

        /// <summary>The one instrument of this process, made at first use.</summary>
        public static SimulatedInstrument Current
        {
            get { return current ?? (current = new SimulatedInstrument()); }
            set { current = value; }
        }

        public SimulatedInstrument()
        {
            Setup();
        }

        /// <summary>Fills the instrument's initial state and registers its commands.</summary>
        partial void Setup();

        /// <summary>Brings the status values in line with a new <see cref="ProcedureState"/>.</summary>
        partial void ProcedureStateChanged();

        /// <summary>
        /// Runs a named call: a registered command runs (also one on a procedure of the running
        /// queue); a status value's name gives that status value; otherwise a read gives the named
        /// value (made as a default of the asked type when new) and a write stores the value given
        /// and gives the value the instrument then holds. A shut-down instrument answers nothing.
        /// </summary>
        public object Call(string name, Type type, TACommandType commandType, object argument)
        {
            CallLog.Add(name);
            if (!PoweredOn)
            {
                return null;
            }
            Func<object, object> command;
            if (Commands.TryGetValue(name, out command))
            {
                return command(argument);
            }
            if (name.StartsWith(ProcedureCommandPrefix, StringComparison.Ordinal))
            {
                string rest = name.Substring(ProcedureCommandPrefix.Length);
                int dot = rest.IndexOf('.');
                Func<string, object, object> procedureCommand;
                if (dot > 0 && ProcedureCommands.TryGetValue(rest.Substring(dot + 1), out procedureCommand))
                {
                    return procedureCommand(rest.Substring(0, dot), argument);
                }
            }
            if (name.StartsWith(StatusValuePrefix, StringComparison.Ordinal))
            {
                // Status values are the instrument's own: a write to one is not taken.
                object status;
                return Status.TryGetValue(name.Substring(StatusValuePrefix.Length), out status) ? status : null;
            }
            if (commandType == TACommandType.Set)
            {
                SetValue(name, argument);
                object stored;
                return Values.TryGetValue(name, out stored) ? stored : null;
            }
            return GetValue(name, type);
        }

        /// <summary>The named value, made as a default instance of <paramref name="type"/> when it is new.</summary>
        public object GetValue(string name, Type type)
        {
            object value;
            if (!Values.TryGetValue(name, out value) && type != null && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                value = Activator.CreateInstance(type);
                Values[name] = value;
            }
            return value;
        }

        /// <summary>
        /// Writes a value. Where the instrument holds a set of the same type, the write goes into
        /// that set, so its events fire: its value and, for a list, its selection; its limits and
        /// unit stay the instrument's, and a value outside its limits (min below max) is refused.
        /// A new set is stored as a copy of the one given. Then the name's <see cref="Written"/>
        /// action runs. Gives false when the write was refused.
        /// </summary>
        public bool SetValue(string name, object value)
        {
            object old;
            if (Values.TryGetValue(name, out old) && old != null && value != null && old.GetType() == value.GetType())
            {
                if (!ReferenceEquals(old, value) && !WriteInto(value, old))
                {
                    return false;
                }
            }
            else
            {
                Values[name] = IsDataSet(value) ? CopyOf(value) : value;
            }
            Action written;
            if (Written.TryGetValue(name, out written))
            {
                written();
            }
            return true;
        }

        /// <summary>Sets the status value of that name, raising its change event.</summary>
        public void SetStatus<T>(string name, T value)
        {
            object set;
            if (Status.TryGetValue(name, out set) && set is TADataSet<T> typed)
            {
                typed.value = value;
            }
            else
            {
                Status[name] = new TADataSet<T>(value) { Name = name };
            }
        }

        public T GetStatus<T>(string name)
        {
            object set;
            return Status.TryGetValue(name, out set) && set is TADataSet<T> typed ? typed.value : default(T);
        }

        private static bool IsDataSet(object value)
        {
            for (Type type = value?.GetType(); type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(TADataSet<>))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>A new set of the same type with the same public fields and value, without the old one's event handlers.</summary>
        private static object CopyOf(object set)
        {
            if (set.GetType().GetConstructor(Type.EmptyTypes) == null)
            {
                return set;
            }
            object copy = Activator.CreateInstance(set.GetType());
            foreach (FieldInfo f in set.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                f.SetValue(copy, f.GetValue(set));
            }
            PropertyInfo valueProperty = set.GetType().GetProperty("value");
            if (valueProperty != null && valueProperty.CanWrite)
            {
                valueProperty.SetValue(copy, valueProperty.GetValue(set));
            }
            return copy;
        }

        /// <summary>Writes <paramref name="from"/> into the held object <paramref name="to"/> of the same type; false when out of limits.</summary>
        private static bool WriteInto(object from, object to)
        {
            if (!IsDataSet(to))
            {
                foreach (FieldInfo f in to.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    f.SetValue(to, f.GetValue(from));
                }
                foreach (PropertyInfo p in to.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    {
                        p.SetValue(to, p.GetValue(from));
                    }
                }
                return true;
            }
            if (to is TADataSet<double> d && d.min < d.max)
            {
                double v = ((TADataSet<double>)from).value;
                if (!(v >= d.min && v <= d.max))
                {
                    return false;
                }
            }
            if (to is TADataSet<int> i && i.min < i.max)
            {
                int v = ((TADataSet<int>)from).value;
                if (v < i.min || v > i.max)
                {
                    return false;
                }
            }
            FieldInfo selectionsField = to.GetType().GetField("selections");
            if (selectionsField != null)
            {
                int[] selections = selectionsField.GetValue(from) as int[];
                MethodInfo selectIndex = to.GetType().GetMethod("SelectIndex");
                if (selections != null && selections.Length == 1 && selectIndex != null)
                {
                    selectIndex.Invoke(to, new object[] { selections[0] });
                }
                else
                {
                    selectionsField.SetValue(to, selections == null ? new int[0] : (int[])selections.Clone());
                }
            }
            PropertyInfo valueProperty = to.GetType().GetProperty("value");
            if (valueProperty != null && valueProperty.CanWrite)
            {
                valueProperty.SetValue(to, valueProperty.GetValue(from));
            }
            return true;
        }
    }
}

namespace CalroVex.Instrument
{
    public partial class SimulatedInstrument
    {
        /// <summary>The instrument's string table: display texts by string id.</summary>
        public Dictionary<string, string> Strings { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The display text of a string id. An id not in the table (dotted words, "Common.Gas.Nitrogen")
        /// shows as its last part ("Nitrogen"); any other text is not an id and shows as it is.
        /// </summary>
        public string GetString(string id)
        {
            string text;
            if (id == null)
            {
                return null;
            }
            if (Strings.TryGetValue(id, out text))
            {
                return text;
            }
            if (!IsStringId(id))
            {
                return id;
            }
            return id.Substring(id.LastIndexOf('.') + 1);
        }

        /// <summary>True for two or more dot-separated words of letters, digits and '_', each starting with a letter or '_'.</summary>
        private static bool IsStringId(string text)
        {
            string[] parts = text.Split('.');
            if (parts.Length < 2)
            {
                return false;
            }
            foreach (string part in parts)
            {
                if (part.Length == 0 || !(char.IsLetter(part[0]) || part[0] == '_'))
                {
                    return false;
                }
                foreach (char c in part)
                {
                    if (!(char.IsLetterOrDigit(c) || c == '_'))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
