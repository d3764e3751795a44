/*
 * Base for the database tasks. It puts them in the database-tasks group, holds the chosen database
 * name, and lists the server's user databases over the owner's connection. GetDataBases reads the
 * "Databases" schema collection and keeps names whose dbid is above 4. On any error it shows the
 * message and returns what it has gathered so far, which may be empty.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Windows;
using DevExpress.Xpf.Core;

using MS_SQL_Tools.Tools;

namespace MS_SQL_Tools.Tools.DataBaseTasks
{
    public abstract class CustomTask : CustomTool
    {

        public CustomTask(ToolsManager aOwner)
            : base (aOwner)
        {
        }
        public override string GroupName
        {
            get
            {
                return CustomTool.Groups[(int)ToolsGroup.tgDataBaseTasks];
            }
        }

        public IEnumerable<string> GetDataBases()
        {
            List<string> result = new List<string>();
            try
            {
                using (SqlConnection cn = new SqlConnection(Owner.StringBuilder.ConnectionString))
                {
                    cn.Open();
                    DataTable aTable = cn.GetSchema("Databases");
                    foreach (DataRow row in aTable.Rows)
                    {
                        // Ids 1 to 4 are SQL Server's system databases (master, tempdb, model,
                        // msdb), so only user databases are offered.
                        if (row.Field<Int16>("dbid") > 4)
                        {
                            result.Add(row.Field<String>("database_name"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown rather than thrown, so callers such as combo-box popups still
                // get a list back.
                MessageBox.Show(Application.Current.MainWindow, ex.Message, Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return result;
        }

        private string dataBase;

        public virtual string DataBase
        {
            get { return dataBase; }
            set { dataBase = value; }
        }
    }
}
