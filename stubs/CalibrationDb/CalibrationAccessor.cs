// Stand-in for the host program's calibration history and the instrument's calibration set
// (CalroVex.ThermalGeneral.ExperimentHistory.CalibrationAccessor): calibration records saved, listed by
// type (with their TZero link and the user's filter), read back as their own class and deleted, in
// the PostgreSQL table dsccalibration (made when missing); the five-slot calibration set read from and
// written to the (simulated) instrument. The connection string comes from CALROVEX_CAL_DB; the
// PostgreSQL client is the NuGet package Npgsql, used through its ADO.NET provider factory.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CalroVex.Instrument;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;

namespace CalroVex.ThermalGeneral.ExperimentHistory
{
    public static class CalibrationAccessor
    {
        /// <summary>The connection used when CALROVEX_CAL_DB is not set: the PostgreSQL server of this machine.</summary>
        public const string DefaultConnectionString = "Host=localhost;Username=postgres;Password=postgres;Database=calrovex_cal";

        /// <summary>The calibration set marker of a slot that follows the latest calibration.</summary>
        public const string CalGuidLatest = "Common.Strings.CalGuidLatest";

        /// <summary>The calibration set marker of an empty slot.</summary>
        public const string CalGuidNone = "Common.Strings.CalGuidNone";

        private const string Columns = "calibrationguid, serialnumber, calibrationtype, tzeroguid, name, description, datetime, objecttype, data";

        /// <summary>The calibration types of the five slots of a DSC calibration set, in slot order.</summary>
        private static readonly string[] SetTypes =
        {
            "DSC.CalibrationTypes.TZero",
            "DSC.CalibrationTypes.Temperature",
            "DSC.CalibrationTypes.StdHeatCapacity",
            "DSC.ModulatedTypes.RevHeatCapacity",
            "DSC.CalibrationTypes.KCell",
        };

        /// <summary>The record classes of the five slots, by class name, in slot order.</summary>
        private static readonly string[] SetClasses = { "dbTZeroCalData", "dbTempCalData", "dbStdHCCalData", "dbRevHCCalData", "dbKCellCalData" };

        /// <summary>The ADO.NET provider factory of the Npgsql package.</summary>
        private const string ProviderFactoryType = "Npgsql.NpgsqlFactory, Npgsql";

        /// <summary>The connection string of the database whose table is known to exist.</summary>
        private static string tableReadyFor;

        private static DbProviderFactory provider;

        public delegate void NewCalSetSaved(object sender, EventArgs e);

        /// <summary>Raised after a calibration record was saved to the history.</summary>
        public static event NewCalSetSaved newCalSetSaved;

        /// <summary>
        /// Set by the temperature and cell constant commit before it saves its records: true when it
        /// saves both.
        /// </summary>
        public static bool tempAndKcell;

        /// <summary>The connection string: CALROVEX_CAL_DB, or <see cref="DefaultConnectionString"/>.</summary>
        public static string ConnectionString
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("CALROVEX_CAL_DB");
                return string.IsNullOrEmpty(s) ? DefaultConnectionString : s;
            }
        }

        #region History

        /// <summary>
        /// Saves a calibration record (a new one, or again under its guid). A record without a date
        /// gets the time of saving, a record without a guid a new one. When <paramref name="makeActive"/>
        /// is set, the record also becomes its type's slot of the instrument's calibration set.
        /// </summary>
        /// <returns>The record's calibration guid.</returns>
        public static string SaveCalibrationResultsToHistory(string serial, object cal, bool makeActive)
        {
            FieldInfo guidField = Field(cal, "calibrationGuid");
            FieldInfo dateField = Field(cal, "datetime");
            Guid parsed;
            if (!Guid.TryParse(guidField.GetValue(cal) as string, out parsed))
            {
                guidField.SetValue(cal, Guid.NewGuid().ToString());
            }
            if ((DateTime)dateField.GetValue(cal) == DateTime.MinValue)
            {
                dateField.SetValue(cal, TruncateToMicroseconds(DateTime.Now));
            }
            string guid = (string)guidField.GetValue(cal);
            string calType = (string)Field(cal, "calibrationType").GetValue(cal);
            using (DbConnection connection = Open())
            using (DbCommand command = Command(connection, 
                "insert into dsccalibration (" + Columns + ") values (@guid, @serial, @type, @tzero, @name, @description, @datetime, @objecttype, @data) " +
                "on conflict (calibrationguid) do update set serialnumber = excluded.serialnumber, calibrationtype = excluded.calibrationtype, " +
                "tzeroguid = excluded.tzeroguid, name = excluded.name, description = excluded.description, datetime = excluded.datetime, " +
                "objecttype = excluded.objecttype, data = excluded.data"))
            {
                Add(command, "guid", guid);
                Add(command, "serial", serial ?? string.Empty);
                Add(command, "type", calType ?? string.Empty);
                Add(command, "tzero", (object)(Field(cal, "tzeroguid").GetValue(cal) as string) ?? DBNull.Value);
                Add(command, "name", (object)(Field(cal, "name").GetValue(cal) as string) ?? DBNull.Value);
                Add(command, "description", (object)(Field(cal, "description").GetValue(cal) as string) ?? DBNull.Value);
                Add(command, "datetime", (DateTime)dateField.GetValue(cal));
                Add(command, "objecttype", cal.GetType().AssemblyQualifiedName);
                Add(command, "data", CalibrationRecordXml.Write(cal));
                command.ExecuteNonQuery();
            }
            if (makeActive)
            {
                int slot = Array.IndexOf(SetTypes, calType);
                if (slot >= 0)
                {
                    string[] set = GetCalibrationSetFromInstrument();
                    set[slot] = guid;
                    SetCalibrationSetToInstrument(set);
                }
            }
            newCalSetSaved?.Invoke(null, EventArgs.Empty);
            return guid;
        }

        /// <summary>The record of that guid as an object of its own class, or null when there is none.</summary>
        public static object GetCalibrationResultsFromHistory(string serial, string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return null;
            }
            using (DbConnection connection = Open())
            using (DbCommand command = Command(connection, "select objecttype, data, datetime from dsccalibration where serialnumber = @serial and calibrationguid = @guid"))
            {
                Add(command, "serial", serial ?? string.Empty);
                Add(command, "guid", guid);
                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return null;
                    }
                    Type type = Type.GetType(reader.GetString(0), true);
                    object record = CalibrationRecordXml.Read(type, reader.GetString(1));
                    Field(record, "datetime").SetValue(record, reader.GetDateTime(2));
                    return record;
                }
            }
        }

        public static T GetCalibrationResultsFromHistory<T>(string serial, string guid) where T : class
        {
            return GetCalibrationResultsFromHistory(serial, guid) as T;
        }

        /// <summary>
        /// The records of a type, latest first: per row the guid, the date and time, and the name.
        /// The third argument is either the TZero calibration the records must be linked to (a guid)
        /// or the user's filter (see <see cref="CalibrationFilter"/>); empty means neither.
        /// </summary>
        public static string[,] GetCalibrationGuidsByType(string serial, string calType, string tzeroGuidOrFilter)
        {
            Guid g;
            bool isLink = Guid.TryParse(tzeroGuidOrFilter, out g) || tzeroGuidOrFilter == CalGuidNone || tzeroGuidOrFilter == CalGuidLatest;
            return GetCalibrationGuidsByType(serial, calType, isLink ? tzeroGuidOrFilter : string.Empty, isLink ? string.Empty : tzeroGuidOrFilter);
        }

        /// <summary>
        /// The records of a type, latest first: per row the guid, the date and time, and the name;
        /// only those linked to <paramref name="tzeroGuid"/> (when not empty) and passing the filter.
        /// </summary>
        public static string[,] GetCalibrationGuidsByType(string serial, string calType, string tzeroGuid, string filter)
        {
            List<string[]> rows = new List<string[]>();
            using (DbConnection connection = Open())
            using (DbCommand command = Command(connection, null))
            {
                string sql = "select calibrationguid, datetime, name from dsccalibration where serialnumber = @serial and calibrationtype = @type";
                Add(command, "serial", serial ?? string.Empty);
                Add(command, "type", calType ?? string.Empty);
                if (!string.IsNullOrEmpty(tzeroGuid) && calType != SetTypes[0])
                {
                    sql += " and tzeroguid = @tzero";
                    Add(command, "tzero", tzeroGuid);
                }
                sql += CalibrationFilter.Parse(filter).ToSql(command);
                command.CommandText = sql + " order by datetime desc, calibrationguid";
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(new[]
                        {
                            reader.GetString(0),
                            reader.GetDateTime(1).ToString(CultureInfo.CurrentCulture),
                            reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        });
                    }
                }
            }
            string[,] result = new string[rows.Count, 3];
            for (int i = 0; i < rows.Count; i++)
            {
                for (int c = 0; c < 3; c++)
                {
                    result[i, c] = rows[i][c];
                }
            }
            return result;
        }

        /// <summary>The guid of the latest TZero calibration of the instrument, or null.</summary>
        public static string GetLatestTZeroGuid(string serial)
        {
            string[,] rows = GetCalibrationGuidsByType(serial, SetTypes[0], string.Empty, string.Empty);
            return rows.GetLength(0) > 0 ? rows[0, 0] : null;
        }

        /// <summary>The guid of the latest calibration of a type linked to that TZero calibration, or null.</summary>
        public static string GetLatestTZeroLinkedCalGuid(string serial, string calType, string linkedTZeroGuid)
        {
            string[,] rows = GetCalibrationGuidsByType(serial, calType, linkedTZeroGuid ?? string.Empty, string.Empty);
            return rows.GetLength(0) > 0 ? rows[0, 0] : null;
        }

        /// <summary>
        /// The latest record of each type of the calibration set: the latest TZero calibration (or the
        /// one of <paramref name="tzeroGuid"/>) and the latest of each other type linked to it.
        /// </summary>
        public static object[] GetCalibrationSetObjectsFromHistory(string serial, string tzeroGuid, bool latest)
        {
            string tzero = string.IsNullOrEmpty(tzeroGuid) ? GetLatestTZeroGuid(serial) : tzeroGuid;
            List<object> objects = new List<object>();
            if (tzero == null)
            {
                return objects.ToArray();
            }
            objects.Add(GetCalibrationResultsFromHistory(serial, tzero));
            for (int slot = 1; slot < SetTypes.Length; slot++)
            {
                objects.Add(GetCalibrationResultsFromHistory(serial, GetLatestTZeroLinkedCalGuid(serial, SetTypes[slot], tzero)));
            }
            return objects.Where(o => o != null).ToArray();
        }

        /// <summary>Runs a delete statement on the history, as given.</summary>
        public static void DeleteCalibrationRecord(string sql)
        {
            using (DbConnection connection = Open())
            using (DbCommand command = Command(connection, sql))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The slot of the calibration set that records of that class (full name) go into; -1 for none.</summary>
        public static int GetIndexByCalType(string calDataTypeName, string instType)
        {
            string className = calDataTypeName.Substring(calDataTypeName.LastIndexOf('.') + 1);
            return Array.IndexOf(SetClasses, className);
        }

        #endregion

        #region Instrument calibration set

        /// <summary>The instrument's calibration set: five guids (or markers), in slot order.</summary>
        public static string[] GetCalibrationSetFromInstrument()
        {
            SimulatedInstrument.Current.SetupCalibration();
            string[] set = TAXmlRpcProxyBase.CallRemoteMethod(SimulatedInstrument.GetCalibrationSetCommand, typeof(string[]), null, TACommandType.Get) as string[];
            return set == null ? null : (string[])set.Clone();
        }

        /// <summary>Sends a calibration set to the instrument; gives the set the instrument then holds.</summary>
        public static string[] SetCalibrationSetToInstrument(string[] setGuids)
        {
            SimulatedInstrument.Current.SetupCalibration();
            string[] set = TAXmlRpcProxyBase.CallRemoteMethod(SimulatedInstrument.SetCalibrationSetCommand, typeof(string[]), null, TACommandType.Set, setGuids) as string[];
            return set == null ? null : (string[])set.Clone();
        }

        #endregion

        #region Database

        /// <summary>The Npgsql provider factory (loaded once).</summary>
        private static DbProviderFactory Provider
        {
            get
            {
                if (provider == null)
                {
                    Type type = Type.GetType(ProviderFactoryType, true);
                    provider = (DbProviderFactory)type.GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                }
                return provider;
            }
        }

        /// <summary>An open connection to the history; makes its database and table when missing.</summary>
        private static DbConnection Open()
        {
            DbConnectionStringBuilder builder = Provider.CreateConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            DbConnection connection = Connect(builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch (DbException e) when (SqlState(e) == "3D000")
            {
                // The database does not exist yet: make it through the server's maintenance database.
                connection.Dispose();
                string database = Convert.ToString(builder["Database"], CultureInfo.InvariantCulture);
                DbConnectionStringBuilder server = Provider.CreateConnectionStringBuilder();
                server.ConnectionString = builder.ConnectionString;
                server["Database"] = "postgres";
                using (DbConnection admin = Connect(server.ConnectionString))
                {
                    admin.Open();
                    using (DbCommand create = Command(admin, "create database \"" + database.Replace("\"", "\"\"") + "\""))
                    {
                        create.ExecuteNonQuery();
                    }
                }
                connection = Connect(builder.ConnectionString);
                connection.Open();
            }
            if (tableReadyFor != builder.ConnectionString)
            {
                using (DbCommand command = Command(connection,
                    "create table if not exists dsccalibration (calibrationguid text primary key, serialnumber text not null, " +
                    "calibrationtype text not null, tzeroguid text, name text, description text, datetime timestamp not null, " +
                    "objecttype text not null, data text not null)"))
                {
                    command.ExecuteNonQuery();
                }
                tableReadyFor = builder.ConnectionString;
            }
            return connection;
        }

        private static DbConnection Connect(string connectionString)
        {
            DbConnection connection = Provider.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        /// <summary>A command on the connection with that SQL (or none yet).</summary>
        internal static DbCommand Command(DbConnection connection, string sql)
        {
            DbCommand command = connection.CreateCommand();
            if (sql != null)
            {
                command.CommandText = sql;
            }
            return command;
        }

        /// <summary>Adds a parameter (@name in the SQL) with its value.</summary>
        internal static void Add(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>The server's error code (SQLSTATE) of a database error, or null.</summary>
        private static string SqlState(Exception e)
        {
            return e.GetType().GetProperty("SqlState")?.GetValue(e) as string;
        }

        private static FieldInfo Field(object record, string name)
        {
            return CalibrationRecordXml.Fields(record.GetType()).First(f => f.Name == name);
        }

        /// <summary>PostgreSQL keeps times to the microsecond; the record keeps what the table keeps.</summary>
        private static DateTime TruncateToMicroseconds(DateTime t)
        {
            return new DateTime(t.Ticks - t.Ticks % 10, t.Kind);
        }

        #endregion
    }
}
