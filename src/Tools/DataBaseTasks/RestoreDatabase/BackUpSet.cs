/*
 * One backup set in a backup file, as listed by RESTORE HEADERONLY. The static Read clears the
 * destination and adds one set per result row, numbering them from 1 in row order. That number is
 * the FILE position that RESTORE FILELISTONLY and RESTORE DATABASE use to pick the set. Only the
 * name, finish date and description come from the row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace MS_SQL_Tools.Tools.DataBaseTasks.RestoreDatabase
{
    public class BackUpSet
    {
        //BackupName
        private String name;
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        //BackupFinishDate
        private DateTime date;
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        private Int32 size;
        public Int32 Size
        {
            get { return size; }
            set { size = value; }
        }

        //BackupDescription
        private String description;
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        private int fileNumber;
        public int FileNumber
        {
            get { return fileNumber; }
            set { fileNumber = value; }
        }

        public void Read(IDataReader aDataReader)
        {
            name = aDataReader["BackupName"].ToString();
            date = (DateTime)aDataReader["BackupFinishDate"];
            description = aDataReader["BackupDescription"].ToString();
        }
        public static void Read(SqlConnection aConnection, String aBackupFile, IList<BackUpSet> aDestination)
        {
            // The list is cleared before the query runs, so a failing read leaves it empty rather
            // than stale.
            aDestination.Clear();
            String strSQL = "RESTORE HEADERONLY FROM DISK = @backupFile";
            // FILE positions start at 1, matching the order in which the header rows come back.
            // Example: the third row becomes FileNumber 3.
            int iter = 1;
            using (SqlCommand cm = new SqlCommand(strSQL, aConnection))
            {
                cm.Parameters.AddWithValue("@backupFile", aBackupFile ?? String.Empty);
                using (IDataReader reader = cm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        BackUpSet aSet = new BackUpSet();
                        aSet.Read(reader);
                        aSet.FileNumber = iter;
                        aDestination.Add(aSet);
                        iter++;
                    }
                }
            }
        }


    }
}
