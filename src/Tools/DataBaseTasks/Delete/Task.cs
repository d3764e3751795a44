/*
 * Drops the selected database. Execute rejects an empty name and asks for confirmation. It then
 * runs DROP DATABASE on the owner's connection and reports success or the server's error in a
 * message box.
 */
using System;
using System.Text;
using System.Windows;
using System.Data.SqlClient;

namespace MS_SQL_Tools.Tools.DataBaseTasks.Delete
{
    public class Task : CustomTask
    {
        public Task(ToolsManager aOwner)
            : base(aOwner)
        {
        }

        public override Type EditorType 
        {
            get { return typeof(ucEditor); }
        }
        public override string ImageSource
        {
            get
            {
                return "/MS-SQL-Tools;component/Images/DataBaseDelete.png";
            }
        }
        public override void Execute()
        {
            if (String.IsNullOrEmpty(DataBase))
            {
                MessageBox.Show(Application.Current.MainWindow, "The database name must be entered!", Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Only an explicit No stops here; Yes goes on to the drop.
            if(MessageBox.Show(Application.Current.MainWindow, String.Format("Do you really want to delete the database '{0}'?", DataBase), Application.ResourceAssembly.GetName().Name, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;

            using (SqlConnection cn = new SqlConnection(Owner.StringBuilder.ConnectionString))
            {
                cn.Open();
                // DROP DATABASE cannot take the name as a parameter, so the name goes into
                // brackets with each ] doubled. Example: sales]x becomes [sales]]x].
                using (SqlCommand cm = new SqlCommand(String.Format("DROP DATABASE [{0}]", (DataBase ?? String.Empty).Replace("]", "]]")), cn))
                {
                    try
                    {
                        cm.ExecuteNonQuery();
                        // The success message is shown only when ExecuteNonQuery returns without
                        // an exception.
                        MessageBox.Show(Application.Current.MainWindow, String.Format("The database {0} was deleted successfully!", DataBase), Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Application.Current.MainWindow, String.Format("Error when deleting a database: {0}!", ex.Message), Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }
        public override string ToString()
        {
            return "Delete";
        }
    }
}
