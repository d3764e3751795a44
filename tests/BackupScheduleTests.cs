using MS_SQL_Tools.Tools.DataBaseTasks.BackupSchedule;
using System.Data.SqlClient;
using Xunit;

namespace MS_SQL_Tools.Tests
{
	public class BackupScheduleTests
	{
		/// <summary>
		/// The registered action receives only the connection string, so the chosen database must
		/// travel inside it, and survive the copy that the editor works on.
		/// </summary>
		[Fact]
		public void DataBaseTravelsInConnectionString()
		{
			SchedulerTask task = new SchedulerTask() { ConnectionString = "Data Source=srv01;Integrated Security=True" };
			task.DataBase = "Sales";

			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(task.ConnectionString);
			Assert.Equal("Sales", builder.InitialCatalog);
			Assert.Equal("srv01", builder.DataSource);
			Assert.True(builder.IntegratedSecurity);
			Assert.Equal("Sales", new SchedulerTask(task).DataBase);
		}
	}
}
