/*
 * Backs up the selected database to a file on disk. Execute stops with an error box when no
 * database or no target file is set. Otherwise it builds a parameterized BACKUP DATABASE command
 * on its own connection and hands it to wAsyncExecute. The editor given by EditorType is where the
 * user picks the database and file; the set name and description are optional.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Windows;
using MS_SQL_Tools.Tools.DataBaseTasks;

namespace MS_SQL_Tools.Tools.BackUp
{
    public class BackUpDataBase : CustomTask
    {
        public BackUpDataBase(ToolsManager aOwner)
            : base(aOwner)
        {
        }

        public override string ToString()
        {
            return "Back Up";
        }
        public override string ImageSource
        {
            get
            {
                return "/MS-SQL-Tools;component/Images/DataBaseExport.png";
            }
        }
        public override Type EditorType
        {
            get { return typeof(DataBaseTasks.BackUp.Editor); }
        }

        private string backupFile;

        public string BackupFile
        {
            get { return backupFile; }
            set { backupFile = value; }
        }

        public string BackUpSetName { get; set; }

        public string Description { get; set; }
        
        public override void Execute()
        {
            if (String.IsNullOrEmpty(DataBase))
            {
                MessageBox.Show(Application.Current.MainWindow, "Database is not selected!", Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (String.IsNullOrEmpty(BackupFile))
            {
                MessageBox.Show(Application.Current.MainWindow, "File to back up is not selected!", Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // STATS = 10 makes the server report progress in 10 percent steps. A null set name or
            // description is sent as an empty string.
            string strSQL = "BACKUP DATABASE @dataBase TO DISK = @backupFile WITH NAME = @backUpSetName, DESCRIPTION = @description, STATS = 10";
            // The owner's connection string is copied into a new builder, so switching on
            // asynchronous processing does not change the owner's settings.
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(Owner.StringBuilder.ConnectionString);
            connBuilder.AsynchronousProcessing = true;
            using(SqlConnection cn = new SqlConnection(connBuilder.ConnectionString))
            {
                cn.Open();
                using (SqlCommand cm = new SqlCommand(strSQL, cn))
                {
                    // DataBase was already checked above, so the null fallback is never used here.
                    cm.Parameters.AddWithValue("@dataBase", DataBase ?? String.Empty);
                    cm.Parameters.AddWithValue("@backupFile", BackupFile);
                    cm.Parameters.AddWithValue("@backUpSetName", BackUpSetName ?? String.Empty);
                    cm.Parameters.AddWithValue("@description", Description ?? String.Empty);
                    // The connection is opened before the command is handed over, and both are
                    // disposed when this using block ends.
                    wAsyncExecute.Execute("Back up database processing", cm);
                }
            }
        }
    }
}
