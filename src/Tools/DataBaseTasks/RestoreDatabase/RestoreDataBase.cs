/*
 * Restores a database from a backup file, reloading the dependent lists as its properties change.
 * Setting BackupFile reads the file's sets into BackUpSets and picks the set when there is only
 * one. Setting RestoreSet reads that set's files into FileSets. Setting DataBase looks up the
 * target's current data and log paths and writes them into each file's RestoreAs. Execute then
 * restores the chosen set with REPLACE, moving the first two listed files to their RestoreAs
 * paths. Each setter opens its own connection.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Data.SqlClient;
using System.ComponentModel;

namespace MS_SQL_Tools.Tools.DataBaseTasks.RestoreDatabase
{
    public class RestoreDataBase : CustomTask
    {
        public RestoreDataBase(ToolsManager aOwner)
            : base(aOwner)
        {
            // Both lists exist from construction, so the setters can fill them and bound controls
            // get change notifications.
            BackUpSets = new BindingList<BackUpSet>();
            FileSets = new BindingList<FileInfo>();
        }
        public override string ToString()
        {
            return "Restore";
        }
       
        public override string ImageSource
        {
            get
            {
                return "/MS-SQL-Tools;component/Images/DataBaseImport.png";
            }
        }
        public override Type EditorType
        {
            get { return typeof(Tools.RestoreDatabase.Editor); }
        }

        private string backupFile;

        public string BackupFile
        {
            get { return backupFile; }
            set 
            {
                // Setting the same path again skips the server query.
                if (BackupFile == value) return;

                backupFile = value;
                // The set chosen in an earlier file does not belong to this one.
                RestoreSet = null;
                using (SqlConnection cn = new SqlConnection(Owner.StringBuilder.ConnectionString))
                {
                    cn.Open();
                    BackUpSet.Read(cn, backupFile, BackUpSets);
                    // Tells bound views that the whole list changed, so they refresh in full.
                    BackUpSets.ResetBindings();
                }
                // Example: a file with three sets leaves RestoreSet null for the user to choose. A
                // file with one set selects it and loads its files at once.
                if (BackUpSets.Count == 1)
                    RestoreSet = BackUpSets.FirstOrDefault();
            }
        }
        
        private BackUpSet restoreSet;

        public BackUpSet RestoreSet
        {
            get { return restoreSet; }
            set 
            {
                // The comparison is by reference, so choosing the set already selected does not
                // reload its files.
                if (restoreSet == value) return;

                restoreSet = value;
                // The list is cleared first, so setting null leaves no files.
                FileSets.Clear();
                if (restoreSet != null)
                {
                    using (SqlConnection cn = new SqlConnection(Owner.StringBuilder.ConnectionString))
                    {
                        cn.Open();
                        FileInfo.Read(cn, BackupFile, restoreSet.FileNumber, FileSets);
                        // Uses the paths found by the last DataBase assignment. If the target was
                        // chosen before the set, RestoreAs is filled in here.
                        MatchFiles();
                    }
                }
            }
        }

        public BindingList<BackUpSet> BackUpSets { get; private set; }
        public BindingList<FileInfo> FileSets { get; private set; }

        //Для обновления колонки Restore As
        private String rowFile;
        /// <summary>
        /// rowFile and logFile hold the target database's current data and log file paths. They are
        /// filled when DataBase is set and copied into RestoreAs by MatchFiles.
        /// </summary>
        private String logFile;

        public override string DataBase
        {
            get
            {
                return base.DataBase;
            }
            set
            {
                if (DataBase == value) return;
                
                base.DataBase = value;
                // A null value also passes this check. It is sent as an empty name, finds no
                // database, and leaves both paths empty.
                if (DataBase != String.Empty)
                {
                    using (SqlConnection cn = new SqlConnection(Owner.StringBuilder.ConnectionString))
                    {
                        cn.Open();
                        using (SqlCommand cm = new SqlCommand("SELECT database_id from sys.databases where name = @name", cn))
                        {
                            cm.Parameters.AddWithValue("@name", DataBase ?? String.Empty);
                            // ExecuteScalar returns null when no database has this name yet, as
                            // when restoring to a new one. Id 0 then matches no files, and Restore
                            // As is left empty.
                            String dbID = (cm.ExecuteScalar() ?? 0).ToString();
                            // dbID is a number from the server or 0, so it is formatted in
                            // directly. ExecuteScalar keeps only the first row, so one path is
                            // taken even when there are several data files.
                            cm.CommandText = String.Format("SELECT physical_name from sys.master_files where database_id = {0} and type_desc = 'Rows'", dbID);
                            // Convert.ToString turns a null result into an empty string. Example:
                            // id 0 matches no row, so rowFile becomes "".
                            rowFile = Convert.ToString(cm.ExecuteScalar());
                            cm.CommandText = String.Format("SELECT physical_name from sys.master_files where database_id = {0} and type_desc = 'Log'", dbID);
                            logFile = Convert.ToString(cm.ExecuteScalar());
                            MatchFiles();
                            // FileInfo raises no change events of its own, so a reset is needed
                            // for the grid to show the new RestoreAs values.
                            FileSets.ResetBindings();
                        }
                    }
                }
            }
        }

        private void MatchFiles()
        {
            foreach (FileInfo info in FileSets)
            {
                // Only the codes "L" and "D" are handled; files of any other type keep their
                // current RestoreAs.
                if (info.FileType.Equals("L")) info.RestoreAs = logFile;
                if (info.FileType.Equals("D")) info.RestoreAs = rowFile;
            }
        }

        public override void Execute()
         {

            if (String.IsNullOrEmpty(DataBase))
            {
                MessageBox.Show(Application.Current.MainWindow, "Database is not selected!", Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (RestoreSet == null)
            {
                MessageBox.Show(Application.Current.MainWindow, "Restore set is not selected!", Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // The set number is formatted into the text, while names and paths stay parameters.
            // REPLACE lets the restore overwrite an existing database of that name. The two MOVE
            // clauses take the first two entries of FileSets, in the order the server listed them.
            string strSQL = "RESTORE DATABASE @dataBase FROM  DISK = @backupFile WITH  FILE = {0},  MOVE @fileName1 TO @restoreAs1,  MOVE @fileName2 TO @restoreAs2,  NOUNLOAD,  REPLACE,  STATS = 10";
            strSQL = String.Format(strSQL, RestoreSet.FileNumber);
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(Owner.StringBuilder.ConnectionString);
            // The async flag is set on a copy of the owner's connection string, as in the backup
            // task.
            connBuilder.AsynchronousProcessing = true;
            using (SqlConnection cn = new SqlConnection(connBuilder.ConnectionString))
            {
                cn.Open();
                using (SqlCommand cm = new SqlCommand(strSQL, cn))
                {
                    cm.Parameters.AddWithValue("@dataBase", DataBase ?? String.Empty);
                    cm.Parameters.AddWithValue("@backupFile", BackupFile ?? String.Empty);
                    cm.Parameters.AddWithValue("@fileName1", FileSets[0].OriginalFileName ?? String.Empty);
                    cm.Parameters.AddWithValue("@restoreAs1", FileSets[0].RestoreAs ?? String.Empty);
                    cm.Parameters.AddWithValue("@fileName2", FileSets[1].OriginalFileName ?? String.Empty);
                    cm.Parameters.AddWithValue("@restoreAs2", FileSets[1].RestoreAs ?? String.Empty);
                    wAsyncExecute.Execute("Database restoring", cm);
                }
            }
        }
    }
}
