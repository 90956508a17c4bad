// Stand-in for the host program's store of an instrument's calibration standards
// (CalroVex.ThermalGeneral.SampleStandardsBase<T>): the standards by key, read from and written to
// the instrument's standards file (.std). The file is XML: the instrument type and each standard
// with its key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    /// <summary>The standards of one kind (melting point or heat capacity) of an instrument.</summary>
    public abstract class SampleStandardsBase<T> : IDisposable where T : class
    {
        public string InstrumentType { get; set; }

        /// <summary>The file the standards are kept in.</summary>
        public string StandardsFilePath { get; set; }

        /// <summary>True when the standards have changed since they were read or written.</summary>
        public bool Dirty { get; set; }

        /// <summary>The standards by key.</summary>
        public DictionarySr<string, T> StandardsDic { get; } = new DictionarySr<string, T>();

        /// <summary>Makes the built-in standards.</summary>
        public abstract void InitialStandards();

        /// <summary>The standard of that key, or null.</summary>
        public T GetStandard(string id)
        {
            T item;
            return id != null && StandardsDic.TryGetValue(id, out item) ? item : null;
        }

        /// <summary>The display name of each standard (its key as the instrument's strings show it) with its key.</summary>
        public Dictionary<string, string> MaterialNamesIDs
        {
            get
            {
                Dictionary<string, string> names = new Dictionary<string, string>();
                foreach (string key in StandardsDic.Keys)
                {
                    names[iiAccessor.GetInstString(key, null)] = key;
                }
                return names;
            }
        }

        /// <summary>
        /// Fills a combo box with the display names of the standards, in key order, and the entry
        /// that opens the standards options page (<see cref="Resources.SetupStandards"/>) last.
        /// </summary>
        public void FillStandardsComboBox(ComboBox box)
        {
            box.Items.Clear();
            foreach (string key in StandardsDic.Keys)
            {
                box.Items.Add(iiAccessor.GetInstString(key, null));
            }
            box.Items.Add(Resources.SetupStandards);
        }

        /// <summary>Reads the standards from <see cref="StandardsFilePath"/>; false when it is missing or can't be read.</summary>
        public bool LoadSampleStandards()
        {
            if (string.IsNullOrEmpty(StandardsFilePath) || !File.Exists(StandardsFilePath))
            {
                return false;
            }
            StandardsFile file;
            try
            {
                using (FileStream stream = File.OpenRead(StandardsFilePath))
                {
                    file = (StandardsFile)new XmlSerializer(typeof(StandardsFile)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            if (file?.Standards == null)
            {
                return false;
            }
            StandardsDic.Clear();
            foreach (StandardEntry entry in file.Standards)
            {
                StandardsDic[entry.Key] = entry.Standard;
            }
            Dirty = false;
            return true;
        }

        /// <summary>Writes the standards to a file.</summary>
        public void SaveSampleStandards(string fileName)
        {
            StandardsFile file = new StandardsFile { InstrumentType = InstrumentType };
            foreach (KeyValuePair<string, T> pair in StandardsDic)
            {
                file.Standards.Add(new StandardEntry { Key = pair.Key, Standard = pair.Value });
            }
            string folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            using (FileStream stream = File.Create(fileName))
            {
                new XmlSerializer(typeof(StandardsFile)).Serialize(stream, file);
            }
        }

        /// <summary>Writes the standards to <see cref="StandardsFilePath"/> when they have changed.</summary>
        public void FlushToFile()
        {
            if (Dirty)
            {
                SaveSampleStandards(StandardsFilePath);
                Dirty = false;
            }
        }

        /// <summary>Lets go of the standards; changes not flushed to the file are dropped.</summary>
        public void Dispose()
        {
            StandardsDic.Clear();
        }

        /// <summary>A standard with its key, as the file keeps it.</summary>
        public class StandardEntry
        {
            public string Key { get; set; }

            public T Standard { get; set; }
        }

        /// <summary>The content of a standards file.</summary>
        [XmlRoot("SampleStandards")]
        public class StandardsFile
        {
            public string InstrumentType { get; set; }

            public List<StandardEntry> Standards { get; set; } = new List<StandardEntry>();
        }
    }
}
