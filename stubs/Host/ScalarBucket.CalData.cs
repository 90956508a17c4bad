// Stand-in for the host program's scalar values (CalroVex.CommonComponents.General): a bucket of named
// values (numbers or texts) by scalar id, as a results file's scalar pool holds them, the part the
// calibration results views and the calibration record factory read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace CalroVex.CommonComponents.General
{
    /// <summary>A value that reads as text or as a number.</summary>
    public class SuperValue
    {
        public SuperValue(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        /// <summary>The value as text; a number in the invariant culture.</summary>
        public string GetString()
        {
            return Value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(Value, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        /// <summary>The value as a number; NaN when it is no number.</summary>
        public double GetDouble()
        {
            if (Value is string s)
            {
                double d;
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
            }
            return Value == null ? double.NaN : Convert.ToDouble(Value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A scalar of a results file: its id and value.</summary>
    public class Scalar : SuperValue
    {
        public Scalar(Guid id, object value) : base(value)
        {
            Id = id;
        }

        public Guid Id { get; }

        public double GetNumericValue()
        {
            return GetDouble();
        }

        public override string ToString()
        {
            return Id + " = " + GetString();
        }
    }

    public partial class ScalarBucket : IEnumerable<Scalar>
    {
        private readonly List<Scalar> scalars = new List<Scalar>();

        /// <summary>Raised when a scalar is set.</summary>
        public event EventHandler ScalarChanged;

        public int Count => scalars.Count;

        public bool Contains(Guid id)
        {
            return scalars.Exists(s => s.Id == id);
        }

        /// <summary>The scalar of that id; KeyNotFoundException when there is none.</summary>
        public Scalar this[Guid id]
        {
            get
            {
                Scalar s = scalars.Find(x => x.Id == id);
                if (s == null)
                {
                    throw new KeyNotFoundException("No scalar " + id);
                }
                return s;
            }
        }

        /// <summary>Sets the scalar of that id, adding it when new.</summary>
        public void Set(Guid id, object value)
        {
            Scalar s = scalars.Find(x => x.Id == id);
            if (s == null)
            {
                scalars.Add(new Scalar(id, value));
            }
            else
            {
                s.Value = value;
            }
            ScalarChanged?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<Scalar> GetEnumerator()
        {
            return scalars.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
