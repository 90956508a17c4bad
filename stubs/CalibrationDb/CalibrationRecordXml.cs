// Stand-in for the host program's calibration history storage format (part of
// CalroVex.ThermalGeneral.ExperimentHistory.CalibrationAccessor): a calibration record's fields (of
// every class of its chain) written as XML and read back into a new object of the record's class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace CalroVex.ThermalGeneral.ExperimentHistory
{
    /// <summary>Writes and reads the instance fields of a calibration record as XML.</summary>
    internal static class CalibrationRecordXml
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The record as XML: one element per field with a value (user interface links left out).</summary>
        public static string Write(object record)
        {
            return WriteObject("record", record).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>A new object of <paramref name="type"/> with the fields the XML holds.</summary>
        public static object Read(Type type, string xml)
        {
            object record = Activator.CreateInstance(type, true);
            ReadObject(XElement.Parse(xml), record);
            return record;
        }

        /// <summary>The instance fields of the type and its base classes.</summary>
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (!typeof(System.ComponentModel.Component).IsAssignableFrom(f.FieldType) && !f.IsLiteral)
                    {
                        yield return f;
                    }
                }
            }
        }

        private static XElement WriteObject(string name, object obj)
        {
            XElement e = new XElement(name);
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object value = f.GetValue(obj);
                if (value != null)
                {
                    e.Add(WriteValue(f.Name, value));
                }
            }
            return e;
        }

        private static XElement WriteValue(string name, object value)
        {
            Array array = value as Array;
            if (array != null)
            {
                XElement a = new XElement(name, new XAttribute("dims", string.Join(",", Enumerable.Range(0, array.Rank).Select(array.GetLength))));
                foreach (object item in array)
                {
                    a.Add(item == null ? new XElement("v", new XAttribute("null", true)) : new XElement("v", Text(item)));
                }
                return a;
            }
            if (IsSimple(value.GetType()))
            {
                return new XElement(name, Text(value));
            }
            return WriteObject(name, value);
        }

        private static void ReadObject(XElement e, object obj)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                XElement v = e.Element(f.Name);
                if (v != null)
                {
                    f.SetValue(obj, ReadValue(v, f.FieldType));
                }
            }
        }

        private static object ReadValue(XElement e, Type type)
        {
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                int[] dims = e.Attribute("dims").Value.Split(',').Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                Array array = Array.CreateInstance(element, dims);
                int[] index = new int[dims.Length];
                foreach (XElement item in e.Elements("v"))
                {
                    array.SetValue(item.Attribute("null") != null ? null : Parse(item.Value, element), index);
                    for (int d = dims.Length - 1; d >= 0; d--)
                    {
                        if (++index[d] < dims[d])
                        {
                            break;
                        }
                        index[d] = 0;
                    }
                }
                return array;
            }
            if (IsSimple(type))
            {
                return Parse(e.Value, type);
            }
            object obj = Activator.CreateInstance(type, true);
            ReadObject(e, obj);
            return obj;
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(decimal);
        }

        private static string Text(object value)
        {
            if (value is DateTime dt)
            {
                return dt.ToString("o", CultureInfo.InvariantCulture);
            }
            if (value is float f)
            {
                return f.ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is double d)
            {
                return d.ToString("R", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(DateTime))
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            if (type == typeof(Guid))
            {
                return new Guid(text);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
