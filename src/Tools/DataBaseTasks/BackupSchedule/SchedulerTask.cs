using System;
using System.Data.SqlClient;

namespace MS_SQL_Tools.Tools.DataBaseTasks.BackupSchedule
{
	/// <summary>
	/// One scheduled backup as registered in the Windows Task Scheduler.
	/// </summary>
	public class SchedulerTask
	{
		public SchedulerTask()
		{
		}

		public SchedulerTask(SchedulerTask aSource)
		{
			Name = aSource.Name;
			ConnectionString = aSource.ConnectionString;
			BackupLocation = aSource.BackupLocation;
			StartFrom = aSource.StartFrom;
			RecureEvery = aSource.RecureEvery;
		}

		public string Name { get; set; }
		public string ConnectionString { get; set; }
		public string BackupLocation { get; set; }
		public DateTime StartFrom { get; set; }
		public int RecureEvery { get; set; }

		/// <summary>
		/// The Initial Catalog of ConnectionString: the registered action receives only the
		/// connection string, so the database travels inside it.
		/// </summary>
		public string DataBase
		{
			get { return new SqlConnectionStringBuilder(ConnectionString).InitialCatalog; }
			set
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
				builder.InitialCatalog = value;
				ConnectionString = builder.ConnectionString;
			}
		}
	}
}
