// Stand-in for the host program's options pages and helpers of thermal instruments
// (CalroVex.ThermalGeneral): the base panel that holds an embedded options form, the instrument
// information page, the instrument backup schedule (its panel and the store that keeps it).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CalroVex.Utils;

namespace CalroVex.ThermalGeneral
{
    /// <summary>The panel of an options page into which the page's form embeds itself.</summary>
    public class ThermalOptionBasePanel : Panel
    {
        public ThermalOptionBasePanel()
        {
            BackColor = SystemColors.Window;
        }

        /// <summary>The options form embedded in this panel, which saves the page.</summary>
        public IOptionsPanel DerivedOptionPanel { get; set; }
    }

    /// <summary>The information page: what the host knows of the connected instrument.</summary>
    public class OptionInformation : Form, IOptionsPanel
    {
        public static string panelName = "OptionInformation";

        private readonly ListView details = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };

        public OptionInformation(Control parent, ThermalInstrument instrument)
        {
            Name = panelName;
            BackColor = SystemColors.Window;
            details.Columns.Add("Name", 160);
            details.Columns.Add("Value", 260);
            Controls.Add(details);
            Size = new Size(440, 300);
            if (parent is ThermalOptionBasePanel basePanel)
            {
                basePanel.DerivedOptionPanel = this;
            }
            if (parent != null)
            {
                SetTopLevel(false);
                FormBorderStyle = FormBorderStyle.None;
                parent.Controls.Add(this);
            }
            InstStartupInfoRows(instrument?.Startup);
            Visible = true;
        }

        public string PanelName => panelName;

        public bool SaveDataChanges(bool allPanelsBeforeSucceeded)
        {
            return true;
        }

        private void InstStartupInfoRows(XmlRpc.BaseInterface.InstStartupInfo si)
        {
            if (si == null)
            {
                return;
            }
            AddRow("Name", si.InstName);
            AddRow("Type", si.InstType);
            AddRow("Serial number", si.InstSerial);
            AddRow("Cabinet serial number", si.CabinetSerialNumber);
            AddRow("Version", si.InstVersion);
            AddRow("Location", si.InstLocation);
            AddRow("Address", si.InstDotIP + ":" + si.InstPortNo.ToString(CultureInfo.InvariantCulture));
            AddRow("Offline", si.InstOffline.ToString());
        }

        private void AddRow(string name, string value)
        {
            details.Items.Add(new ListViewItem(new[] { name, value ?? string.Empty }));
        }
    }

    /// <summary>When the host backs up an instrument's data: the days and the time of day.</summary>
    [Serializable]
    public class InstBackupSchedule
    {
        public bool Enabled { get; set; }

        /// <summary>The days of the week on which the backup runs.</summary>
        public List<DayOfWeek> Days { get; set; } = new List<DayOfWeek>();

        /// <summary>The time of day, as hours and minutes ("HH:mm").</summary>
        public string Time { get; set; } = "02:00";
    }

    /// <summary>
    /// The host's store of instrument backup schedules, one per cabinet serial number, in an XML file
    /// of the host's data folder.
    /// </summary>
    public static class BackupSettings
    {
        public delegate void dResetCursor();

        /// <summary>True when this computer is set up not to back up instruments.</summary>
        public static bool NoBackupOnThisComputer { get; set; }

        /// <summary>The store's file.</summary>
        public static string SettingsFile => Path.Combine(iiAccessor.LocalMiscPath, "InstrumentBackup.xml");

        /// <summary>The schedule kept for that cabinet, or a disabled one.</summary>
        public static InstBackupSchedule GetBackupSettings(string cabinetSerialNumber)
        {
            InstBackupScheduleEntry entry = Load().Find(e => e.Cabinet == (cabinetSerialNumber ?? string.Empty));
            return entry != null ? entry.Schedule : new InstBackupSchedule();
        }

        /// <summary>Keeps the schedule of that cabinet; the computer-wide "no backup" choice is kept with it.</summary>
        public static void SetBackupSettings(string cabinetSerialNumber, InstBackupSchedule schedule, bool noBackupOnThisComputer)
        {
            List<InstBackupScheduleEntry> entries = Load();
            entries.RemoveAll(e => e.Cabinet == (cabinetSerialNumber ?? string.Empty));
            entries.Add(new InstBackupScheduleEntry { Cabinet = cabinetSerialNumber ?? string.Empty, Schedule = schedule });
            NoBackupOnThisComputer = noBackupOnThisComputer;
            using (FileStream stream = File.Create(SettingsFile))
            {
                new XmlSerializer(typeof(List<InstBackupScheduleEntry>)).Serialize(stream, entries);
            }
        }

        private static List<InstBackupScheduleEntry> Load()
        {
            if (!File.Exists(SettingsFile))
            {
                return new List<InstBackupScheduleEntry>();
            }
            using (FileStream stream = File.OpenRead(SettingsFile))
            {
                return (List<InstBackupScheduleEntry>)new XmlSerializer(typeof(List<InstBackupScheduleEntry>)).Deserialize(stream);
            }
        }
    }

    /// <summary>A cabinet's schedule, as the store keeps it.</summary>
    public class InstBackupScheduleEntry
    {
        public string Cabinet { get; set; }

        public InstBackupSchedule Schedule { get; set; }
    }

    /// <summary>Edits an instrument's backup schedule: on or off, the days of the week and the time.</summary>
    public class InstBackupPanel : UserControl
    {
        private readonly CheckBox enabledBox = new CheckBox { Text = "Back up the instrument automatically", AutoSize = true, Dock = DockStyle.Top };
        private readonly CheckedListBox daysBox = new CheckedListBox { CheckOnClick = true, Dock = DockStyle.Fill };
        private readonly DateTimePicker timeBox = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, Dock = DockStyle.Bottom };
        private bool loading;

        public InstBackupPanel()
        {
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                daysBox.Items.Add(day);
            }
            Controls.Add(daysBox);
            Controls.Add(timeBox);
            Controls.Add(enabledBox);
            enabledBox.CheckedChanged += (s, e) => Changed();
            daysBox.ItemCheck += (s, e) => Changed();
            timeBox.ValueChanged += (s, e) => Changed();
        }

        /// <summary>The cabinet whose schedule is shown; the connected instrument's when not set.</summary>
        public string CabinetSerialNumber { get; set; }

        public bool Modified { get; set; }

        /// <summary>Reads the schedule from the store into the panel.</summary>
        public void InitialBackupSettings()
        {
            InstBackupSchedule schedule = BackupSettings.GetBackupSettings(Cabinet);
            loading = true;
            enabledBox.Checked = schedule.Enabled;
            for (int i = 0; i < daysBox.Items.Count; i++)
            {
                daysBox.SetItemChecked(i, schedule.Days.Contains((DayOfWeek)daysBox.Items[i]));
            }
            DateTime time;
            if (DateTime.TryParseExact(schedule.Time, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                timeBox.Value = DateTime.Today + time.TimeOfDay;
            }
            loading = false;
        }

        /// <summary>Enables the day and time boxes only while the backup is on.</summary>
        public void UpdateDisplay()
        {
            daysBox.Enabled = timeBox.Enabled = enabledBox.Checked;
        }

        /// <summary>The schedule as the panel shows it.</summary>
        public InstBackupSchedule GetModifiedBackupSettings()
        {
            InstBackupSchedule schedule = new InstBackupSchedule
            {
                Enabled = enabledBox.Checked,
                Time = timeBox.Value.ToString("HH:mm", CultureInfo.InvariantCulture),
            };
            foreach (object day in daysBox.CheckedItems)
            {
                schedule.Days.Add((DayOfWeek)day);
            }
            return schedule;
        }

        private string Cabinet => CabinetSerialNumber ?? iiAccessor.GetInstAccessor()?.Startup?.CabinetSerialNumber;

        private void Changed()
        {
            if (!loading)
            {
                Modified = true;
                UpdateDisplay();
            }
        }
    }
}
