/*
 * One database file inside a backup set, as listed by RESTORE FILELISTONLY: its logical name and
 * its type code, where "D" is data and "L" is log. RestoreAs is the target path, which the caller
 * fills in. The static Read clears the destination and adds one entry per row for the given set
 * number.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace MS_SQL_Tools.Tools.DataBaseTasks.RestoreDatabase
{
    public class FileInfo
    {
        public String OriginalFileName { get; set; }
        public String FileType { get; set; }
        public String RestoreAs { get; set; }

        public void Read(IDataReader aDataReader)
        {
            OriginalFileName = aDataReader["LogicalName"].ToString();
            FileType = aDataReader["Type"].ToString();
        }

        public static void Read(SqlConnection aConnection, String aBackupFile, int aFileNumber, IList<FileInfo> aDestination)
        {
            aDestination.Clear();

            // Only the int set number is formatted into the text; the file path stays a parameter.
            using (SqlCommand cm = new SqlCommand(String.Format("RESTORE FILELISTONLY FROM DISK = @backupFile WITH FILE = {0}", aFileNumber), aConnection))
            {
                cm.Parameters.AddWithValue("@backupFile", aBackupFile ?? String.Empty);
                using (IDataReader reader = cm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        FileInfo aInfo = new FileInfo();
                        aInfo.Read(reader);
                        aDestination.Add(aInfo);
                    }
                }
            }
        }
    }
}
