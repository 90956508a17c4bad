// Stand-in for the host program's instrument data types (CalroVex.XmlRpc.BaseInterface): the typed
// value sets that instrument objects, status values and remote calls carry, with change events.
using System;
using System.Collections.Generic;

namespace CalroVex.XmlRpc.BaseInterface
{
    public enum changTypes { all, value, items, selections, twoValuesExchanged }

    /// <summary>A named value of the instrument that raises <see cref="ValueChanged"/> when it changes.</summary>
    public partial class TADataSet<T>
    {
        public delegate void DataSetValueChangedHandler(object sender, DataSetValueChangedEventArgs e);

        public class DataSetValueChangedEventArgs : EventArgs
        {
            public DataSetValueChangedEventArgs(changTypes changeType, T newV, T oldV, TADataSet<T> dataSet)
            {
                ChangeType = changeType;
                NewValue = newV;
                OldValue = oldV;
                DataSet = dataSet;
            }

            public changTypes ChangeType { get; }
            public T NewValue { get; }
            public T OldValue { get; }
            public TADataSet<T> DataSet { get; }
        }

        protected T _value;

        public TADataSet()
        {
        }

        public TADataSet(T value)
        {
            _value = value;
        }

        public string Name { get; set; }

        public event DataSetValueChangedHandler ValueChanged;

        /// <summary>True for a real-time signal: the device reports each value it sets, changed or not.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Streamed { get; set; }

        /// <summary>The value; setting a different one (any one, when <see cref="Streamed"/>) raises <see cref="ValueChanged"/>.</summary>
        public T value
        {
            get { return _value; }
            set
            {
                T old = _value;
                _value = value;
                if (Streamed || !EqualityComparer<T>.Default.Equals(old, value))
                {
                    OnValueChanged(changTypes.all, value, old);
                }
            }
        }

        protected void OnValueChanged(changTypes changeType, T newValue, T oldValue)
        {
            ValueChanged?.Invoke(this, new DataSetValueChangedEventArgs(changeType, newValue, oldValue, this));
        }

        public override string ToString()
        {
            return Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public partial class TAIntSet : TADataSet<int>
    {
        public TAIntSet() { }
        public TAIntSet(int value) : base(value) { }
    }

    public partial class TADoubleSet : TADataSet<double>
    {
        public TADoubleSet() { }
        public TADoubleSet(double value) : base(value) { }
    }

    public partial class TAStringSet : TADataSet<string>
    {
        public TAStringSet() { }
        public TAStringSet(string value) : base(value) { }
    }

    public partial class TABoolSet : TADataSet<bool>
    {
        public TABoolSet() { }
        public TABoolSet(bool value) : base(value) { }
    }

    public partial class TADoubleArraySet : TADataSet<double[]>
    {
        public TADoubleArraySet() { }
        public TADoubleArraySet(double[] value) : base(value) { }
    }

    /// <summary>A list of items of which some are selected (by index).</summary>
    public partial class TAListSet<T> : TADataSet<T>
    {
        public TAListSet() { }

        public TAListSet(T[] items, params int[] selections)
        {
            this.items = items;
            this.selections = selections;
        }

        public T[] items = new T[0];

        public int[] selections = new int[0];
    }

    /// <summary>The kind of a remote call: read a value, write a value, run a method, configure.</summary>
    public enum TACommandType
    {
        Get,
        Set,
        TACommandType_SetMethod,
        TACommandType_Configuration,
        Read = Get,
        GetValue = Get,
        TACommandGet = Get,
        Write = Set,
        SetValue = Set,
        TACommandSet = Set,
    }

    /// <summary>The state of the instrument's procedure; the two spellings of a state are one value.</summary>
    public enum ProcedureState
    {
        Idle,
        Running,
        Paused,
        Calibrating,
        Stopped = Idle,
        STOPPED = Idle,
        TA_IDLE_STATE = Idle,
        TA_PAUSED_STATE = Paused,
    }

    public enum ProcedureButtonState { Disable, Enable }

    public class GUIDChangedEventArgs : EventArgs
    {
        public GUIDChangedEventArgs(string previousGuid, string currentGuid)
        {
            this.previousGuid = previousGuid;
            this.currentGuid = currentGuid;
        }

        public string previousGuid;
        public string currentGuid;
    }

    public class TAListSelectChangedEventArgs : EventArgs
    {
        public TAListSelectChangedEventArgs(int prevIndex, int curIndex)
        {
            this.prevIndex = prevIndex;
            this.curIndex = curIndex;
        }

        public int prevIndex;
        public int curIndex;
    }
}
