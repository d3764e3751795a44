/*
 * Provides the Connect To Server tool, which edits and tests the connection string shared through
 * its ToolsManager. AuthenticationType pairs a display name with an IntegratedSecurity flag, and
 * the static Authentications array holds the two choices. UserID and Password read and write
 * straight through to the owner's SqlConnectionStringBuilder, so edits made in the
 * ucConnectToServer editor change the builder that every tool sees. Execute opens a connection
 * only as a test and reports the outcome in a message box.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Windows;
namespace MS_SQL_Tools.Tools
{
	public class AuthenticationType
	{
		public bool IntegratedSecurity { get; set; }
		public string Name { get; set; }
	}

	public class ConnectToServer : CustomTool
	{
		
		public ConnectToServer(ToolsManager aOwner)
			: base(aOwner)
		{
        }
		public override string GroupName { get { return CustomTool.Groups[(int)ToolsGroup.tgServer]; } }
		public override string ImageSource { get { return "/MS-SQL-Tools;component/Images/Connection.png"; } }
		public override string ToString()
		{ 
			return "Connect To Server"; 
		}
		public override Type EditorType { get { return typeof(ucConnectToServer); } }

		public static AuthenticationType[] Authentications = new AuthenticationType[] 
		{
			new AuthenticationType() 
			{
				IntegratedSecurity = true, 
				Name = "Use Windows Authentication"
			},
			new AuthenticationType() 
			{
				IntegratedSecurity = false, 
				Name = "Use SQL Server Authentication"
			}
		};
		public string UserID { get { return StringBuilder.UserID; } set { StringBuilder.UserID = value; } }
		public string Password { get { return StringBuilder.Password; } set { StringBuilder.Password = value; } }
		public SqlConnectionStringBuilder StringBuilder { get { return Owner.StringBuilder; } }
        public override void Execute()
		{
			// A missing server name is reported before any connection attempt; nothing is thrown.
			if (StringBuilder.DataSource == String.Empty || StringBuilder.DataSource == null)
				MessageBox.Show(Application.Current.MainWindow, "This connection cannot be tested because no server name has been specified!",
                    Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Error);
			else
			{
				try
				{
					// The using block closes the connection as soon as it opens, and any failure
					// while opening goes to the catch, which shows the exception message.
					using (SqlConnection connection = new SqlConnection(StringBuilder.ConnectionString))
						connection.Open();
					MessageBox.Show(Application.Current.MainWindow, "Test connection succeeded!",
                        Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Information);
				}
				catch (Exception exc)
				{
					MessageBox.Show(Application.Current.MainWindow, exc.Message, Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
		}
	}
}
