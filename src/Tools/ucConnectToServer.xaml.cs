/*
 * Fills the server combo box the first time its popup opens. Later openings find ItemsSource
 * already set and reuse that list.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Diagnostics;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace MS_SQL_Tools.Tools
{
	public partial class ucConnectToServer : UserControl
	{
		public ucConnectToServer()
		{
			InitializeComponent();
		}
		private void comboBoxEdit1_PopupOpening(object sender, OpenPopupEventArgs e)
		{
			if (comboBoxEdit1.ItemsSource == null)
			{
				DataTable results = SqlDataSourceEnumerator.Instance.GetDataSources();
				List<string> servers = new List<string>();
				try
				{
					// Local instances come from running SqlLocalDB.exe with argument i, reading
					// one instance name per output line. If the program is missing or fails, the
					// empty catch leaves only the network servers.
					using (Process process = new Process())
					{
						process.StartInfo.FileName = @"SqlLocalDB.exe";
						process.StartInfo.CreateNoWindow = true;
						process.StartInfo.Arguments = @"i";
						process.StartInfo.UseShellExecute = false;
						process.StartInfo.RedirectStandardOutput = true;
						process.StartInfo.RedirectStandardError = true;
						process.Start();
						while (!process.StandardOutput.EndOfStream)
							servers.Add(string.Format(@"(localdb)\{0}", process.StandardOutput.ReadLine()));
					}
				}
				catch { }
				foreach (DataRow row in results.Rows)
				{
					string serverName = row["ServerName"].ToString();
					string instanceName = row["InstanceName"].ToString();
					// Named instances become server\instance; for example, ServerName HOST with
					// InstanceName INST becomes HOST\INST, while an empty instance keeps just
					// HOST.
					if (instanceName != string.Empty && instanceName != null)
						serverName = string.Format(@"{0}\{1}", serverName, instanceName);
					servers.Add(serverName);
				}
				comboBoxEdit1.ItemsSource = servers;
			}
		}
	}
}
