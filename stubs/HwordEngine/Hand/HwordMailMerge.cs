// Stand-in for the engine's mail-merge data source: a document's recipient list, read from a delimited text file (.csv, .txt: the columns from its first row, the records from the rest), which the mail-merge actions connect, move through and sort and the Mailings dialogs and updaters read; spreadsheets and databases are not read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic.FileIO;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordMarkerProxy
    {
        /// <summary>
        /// The mail-merge sets: a recipient list's connection (OpenAnExistingListDlgActor's action
        /// 41263) and the data link dialog's, each naming the file in item 512; the record to show
        /// (MoveRecordActor's action 41253, its index in 512); Edit Recipient List's.
        /// </summary>
        internal const int ConnectSet = 163;
        internal const int DataLinkSet = 367;
        internal const int MoveRecordSet = 168;
        internal const int RecipientListSet = 333;

        private string[] mailMergeColumns = new string[0];
        private List<string[]> mailMergeRecords = new List<string[]>();
        private int mailMergeActiveRecord;
        private string mailMergeQuery = string.Empty;
        private readonly string[] mailMergeOrder = new string[3];
        private readonly bool[] mailMergeAscending = new bool[3];
        private TalretecParameterSet mailMergeConnection = new TalretecParameterSet(ConnectSet);

        /// <summary>
        /// What a mail-merge set that runs changes: a connection's or a data link's file becomes the
        /// document's recipient list, a move makes the record it names the one shown.
        /// </summary>
        internal void ApplyMailMerge(int setId, TalretecParameterSet set)
        {
            if (set == null || !set.ItemExist(512))
            {
                return;
            }
            if (setId == ConnectSet || setId == DataLinkSet)
            {
                OpenMailMergeList(set.GetString(512));
            }
            else if (setId == MoveRecordSet && set.GetInt(512) >= 0 && set.GetInt(512) < mailMergeRecords.Count)
            {
                mailMergeActiveRecord = set.GetInt(512);
            }
        }

        /// <summary>
        /// Connects the list in the file: its first row names the columns, each other row is a
        /// record of as many fields, read with the table named after the file. The connection's
        /// status (521) is 1 for a list read, which has no sheets to pick, 0 for a file that gives
        /// none; 522 is the file connected.
        /// </summary>
        private void OpenMailMergeList(string path)
        {
            CloseMailMergeRecordDatabase();
            List<string[]> rows = ReadDelimitedList(path);
            if (rows.Count > 0)
            {
                mailMergeColumns = rows[0];
                mailMergeRecords = rows.Skip(1).Select(row => Enumerable.Range(0, mailMergeColumns.Length).Select(i => i < row.Length ? row[i] : string.Empty).ToArray()).ToList();
                mailMergeQuery = "SELECT * FROM `" + Path.GetFileName(path) + "`";
            }
            mailMergeConnection.SetInt(521, rows.Count > 0 ? 1 : 0);
            mailMergeConnection.SetString(522, rows.Count > 0 ? path : string.Empty);
        }

        /// <summary>
        /// The rows of a .csv or .txt file, its fields split at the tab where the first row holds
        /// one, else at the comma, a quoted field kept whole; none for another kind of file or one
        /// that can't be read.
        /// </summary>
        internal static List<string[]> ReadDelimitedList(string path)
        {
            List<string[]> rows = new List<string[]>();
            string extension = Path.GetExtension(path ?? string.Empty).ToLowerInvariant();
            if ((extension != ".csv" && extension != ".txt") || !File.Exists(path))
            {
                return rows;
            }
            try
            {
                string first = File.ReadLines(path).FirstOrDefault() ?? string.Empty;
                using (TextFieldParser parser = new TextFieldParser(path))
                {
                    parser.SetDelimiters(first.Contains("\t") ? "\t" : ",");
                    while (!parser.EndOfData)
                    {
                        rows.Add(parser.ReadFields());
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is MalformedLineException || e is UnauthorizedAccessException)
            {
                rows.Clear();
            }
            return rows;
        }

        /// <summary>
        /// Edit Recipient List's set: the list's columns (512), its records (513, an array of
        /// fields each) and the query it is read with (515); with no list the set stays as it is.
        /// </summary>
        internal bool GetRecipientListDefault(TalretecParameterSet set)
        {
            if (set == null)
            {
                return false;
            }
            if (mailMergeColumns.Length == 0)
            {
                return true;
            }
            TalretecParameterArray records = new TalretecParameterArray(mailMergeRecords.Count);
            for (int i = 0; i < mailMergeRecords.Count; i++)
            {
                records.SetItemArray(i, Texts(mailMergeRecords[i]));
            }
            set.SetItemArray(512, Texts(mailMergeColumns));
            set.SetItemArray(513, records);
            set.SetString(515, mailMergeQuery);
            return true;
        }

        private static TalretecParameterArray Texts(string[] values)
        {
            TalretecParameterArray array = new TalretecParameterArray(values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                array.SetString(i, values[i] ?? string.Empty);
            }
            return array;
        }

        public string[] GetAllMailMergeColumnNames()
        {
            return (string[])mailMergeColumns.Clone();
        }

        /// <summary>
        /// The columns as the list names them (no field is renamed here).
        /// </summary>
        public string[] GetAllMailMergeRealColumnNames()
        {
            return GetAllMailMergeColumnNames();
        }

        public uint GetMailMergeRecordCount()
        {
            return (uint)mailMergeRecords.Count;
        }

        public int GetMailMergeActiveRecordIndex()
        {
            return mailMergeActiveRecord;
        }

        /// <summary>
        /// The last connection's status and file (521, 522); empty before any.
        /// </summary>
        public TalretecParameterSet GetMailMergeConnectionInfo()
        {
            return mailMergeConnection;
        }

        /// <summary>
        /// Lets the recipient list go: no columns, no records, no connection.
        /// </summary>
        public void CloseMailMergeRecordDatabase()
        {
            mailMergeColumns = new string[0];
            mailMergeRecords = new List<string[]>();
            mailMergeActiveRecord = 0;
            mailMergeQuery = string.Empty;
            mailMergeConnection = new TalretecParameterSet(ConnectSet);
        }

        /// <summary>
        /// Sort key <paramref name="key"/> (0 to 2) of the records: a column's name and its order.
        /// </summary>
        public void SetMailMergeOrderInfo(string column, bool ascending, int key)
        {
            if (key >= 0 && key < mailMergeOrder.Length)
            {
                mailMergeOrder[key] = column;
                mailMergeAscending[key] = ascending;
            }
        }

        public void SetMailMergeQuery(string query)
        {
            mailMergeQuery = query ?? string.Empty;
        }

        /// <summary>
        /// Sorts the records by the sort keys, the first deciding first; a key that names no column
        /// is passed over, and records that tie keep their order.
        /// </summary>
        public void SortMailMergeRecords()
        {
            IOrderedEnumerable<string[]> sorted = mailMergeRecords.OrderBy(record => 0);
            for (int key = 0; key < mailMergeOrder.Length; key++)
            {
                int column = Array.IndexOf(mailMergeColumns, mailMergeOrder[key]);
                if (column >= 0)
                {
                    sorted = mailMergeAscending[key] ? sorted.ThenBy(record => record[column], StringComparer.CurrentCulture) : sorted.ThenByDescending(record => record[column], StringComparer.CurrentCulture);
                }
            }
            mailMergeRecords = sorted.ToList();
        }
    }

    public partial class HwordUIHelper
    {
        /// <summary>
        /// Tests a data source for the data link dialog: a delimited text list gives its one table,
        /// named after the file, as the list of tables ("name;"); another file gives none.
        /// </summary>
        public void DBConnectorOpen(string path, ref string tables)
        {
            if (HwordMarkerProxy.ReadDelimitedList(path).Count > 0)
            {
                tables = Path.GetFileName(path) + ";";
            }
        }
    }
}
