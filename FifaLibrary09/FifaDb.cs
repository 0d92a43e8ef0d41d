/*
 * Loads and saves the game database as tab-separated text tables, one file for each name in
 * TI.Names, and maps records to objects by reflection. FifaDb opens every table in index order, so
 * Table[TI.x] is the table named Names[x]. Each FifaTable keeps its two header lines in a
 * TableDescriptor and its rows as string arrays. LoadObject and SaveObject copy a record column by
 * column into and out of an object's m_<column> fields, using Parse and Format so that bools,
 * dates and ints go through the text. Save writes the same layout back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace FifaLibrary09
{
    // The indexes of the tables in FifaDb.Table; Names gives their file names.
    public static class TI
    {
        /// <summary>
        /// Each constant must equal the position of its name in Names, because both are used to
        /// index Table.
        /// </summary>
        public const int players = 0, teams = 1, teamplayerlinks = 2, teamkits = 3, nations = 4, leagues = 5,
            leagueteamlinks = 6, stadiums = 7, formations = 8, teamwrite = 9, language = 10, colors = 11;

        public static readonly string[] Names =
        {
            "players", "teams", "teamplayerlinks", "teamkits", "nations", "leagues",
            "leagueteamlinks", "stadiums", "formations", "teamwrite", "language", "colors"
        };
    }

    // The field names of a table and each field's max value (a text field's max length).
    public class TableDescriptor
    {
        public string[] FieldNames;
        public int[] MaxValues;

        public int GetFieldIndex(string fieldName)
        {
            // Case-sensitive; returns -1 when the table has no such field.
            return Array.IndexOf(FieldNames, fieldName);
        }
    }

    // One table: its descriptor and its records, one string per field.
    public class FifaTable
    {
        public string Name;
        public TableDescriptor TableDescriptor = new TableDescriptor();
        public List<string[]> Records = new List<string[]>();

        #region Text file
        // Line 1 holds the field names, line 2 the max values, then one record a line.
        public void Load(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            TableDescriptor.FieldNames = lines[0].Split('\t');
            // Parsed with the invariant culture so the numbers read the same under any system
            // locale; a non-numeric entry throws.
            TableDescriptor.MaxValues = Array.ConvertAll(lines[1].Split('\t'), s => int.Parse(s, CultureInfo.InvariantCulture));
            Records.Clear();
            for (int i = 2; i < lines.Length; i++)
            {
                // Empty lines are skipped; a line with fewer fields than the header is kept as it
                // is.
                if (lines[i].Length > 0)
                {
                    Records.Add(lines[i].Split('\t'));
                }
            }
        }

        public void Save(string fileName)
        {
            List<string> lines = new List<string>();
            lines.Add(string.Join("\t", TableDescriptor.FieldNames));
            lines.Add(string.Join("\t", Array.ConvertAll(TableDescriptor.MaxValues, v => v.ToString(CultureInfo.InvariantCulture))));
            foreach (string[] record in Records)
            {
                lines.Add(string.Join("\t", record));
            }
            // Overwrites the file and writes the records in list order.
            File.WriteAllLines(fileName, lines.ToArray());
        }
        #endregion

        #region Objects
        // The field m_<name> of the object holds the column <name>; a first column without one is the Id.
        private FieldInfo GetField(object obj, int column)
        {
            // Looks up a public or private instance field by exact name; for example, the column
            // teamid maps to m_teamid.
            return obj.GetType().GetField("m_" + TableDescriptor.FieldNames[column], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public void LoadObject(object obj, string[] record)
        {
            for (int i = 0; i < TableDescriptor.FieldNames.Length; i++)
            {
                FieldInfo field = GetField(obj, i);
                if (field != null)
                {
                    // Parse picks the conversion from the field's type; the record needs at least
                    // as many fields as the header, or record[i] throws.
                    field.SetValue(obj, Parse(field.FieldType, record[i]));
                }
                else if (i == 0 && obj is IdObject)
                {
                    ((IdObject)obj).Id = int.Parse(record[i], CultureInfo.InvariantCulture);
                }
            }
        }

        public string[] SaveObject(object obj)
        {
            string[] record = new string[TableDescriptor.FieldNames.Length];
            for (int i = 0; i < record.Length; i++)
            {
                FieldInfo field = GetField(obj, i);
                if (field != null)
                {
                    // Values of any type without a special case are written as their
                    // invariant-culture text.
                    record[i] = Format(field.GetValue(obj));
                }
                else if (i == 0 && obj is IdObject)
                {
                    record[i] = ((IdObject)obj).Id.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    // Columns the object has no field for are written as "0", so whatever was
                    // loaded for them is not kept.
                    record[i] = "0";
                }
            }
            return record;
        }

        // Dates are stored as yyyymmdd, traits as 0/1.
        private static object Parse(Type type, string text)
        {
            if (type == typeof(string))
            {
                return text;
            }
            // Every non-string column must hold an integer, whatever the field's type.
            int value = int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(bool))
            {
                return value != 0;
            }
            if (type == typeof(DateTime))
            {
                // The value divided by 10000 gives the year, the hundreds the month and the last
                // two digits the day; a zero month or day makes the DateTime constructor throw.
                return new DateTime(value / 10000, value / 100 % 100, value % 100);
            }
            return value;
        }

        private static string Format(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                // The inverse of Parse: Year * 10000 + Month * 100 + Day.
                value = date.Year * 10000 + date.Month * 100 + date.Day;
            }
            // A null string gives "".
            return Convert.ToString(value, CultureInfo.InvariantCulture).Replace('\t', ' ');
        }
        #endregion
    }

    // The game database: one tab-separated text file per table in the game folder.
    public class FifaDb
    {
        /// <summary>
        /// Indexed by the TI constants.
        /// </summary>
        public FifaTable[] Table = new FifaTable[TI.Names.Length];

        public FifaDb(string folder)
        {
            for (int t = 0; t < TI.Names.Length; t++)
            {
                Table[t] = new FifaTable();
                Table[t].Name = TI.Names[t];
                // Every table file must exist; a missing one makes ReadAllLines throw
                // FileNotFoundException and the constructor fails.
                Table[t].Load(Path.Combine(folder, TI.Names[t] + ".txt"));
            }
        }

        public void Save(string folder)
        {
            foreach (FifaTable table in Table)
            {
                // Files are named from each table's Name, so saving to another folder writes a
                // full copy of the database.
                table.Save(Path.Combine(folder, table.Name + ".txt"));
            }
        }
    }
}
