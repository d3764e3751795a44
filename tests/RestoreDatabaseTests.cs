/*
 * Tests that BackUpSet and FileInfo take their properties from a single result row; Row builds
 * that row as a one-row DataTable and hands back a reader already positioned on it.
 */
using System;
using System.Data;
using MS_SQL_Tools.Tools.DataBaseTasks.RestoreDatabase;
using Xunit;

namespace MS_SQL_Tools.Tests
{
	/// <summary>
	/// The Restore job reads the server's RESTORE HEADERONLY and FILELISTONLY rows; a
	/// DataTableReader stands in for the server's result.
	/// </summary>
	public class RestoreDatabaseTests
	{
		/// <summary>
		/// Arguments alternate column name and value, so ("Type", "L") gives one string column;
		/// each column's type comes from its value, so values must be non-null, and an odd count
		/// drops the last name.
		/// </summary>
		private static IDataReader Row(params object[] aColumnsAndValues)
		{
			DataTable table = new DataTable();
			object[] values = new object[aColumnsAndValues.Length / 2];
			for (int i = 0; i < values.Length; i++)
			{
				table.Columns.Add((string)aColumnsAndValues[2 * i], aColumnsAndValues[2 * i + 1].GetType());
				values[i] = aColumnsAndValues[2 * i + 1];
			}
			table.Rows.Add(values);
			IDataReader reader = table.CreateDataReader();
			// Advancing onto the only row lets Read take its columns straight away.
			reader.Read();
			return reader;
		}

		[Fact]
		public void BackUpSetReadsHeaderRow()
		{
			BackUpSet set = new BackUpSet();
			set.Read(Row("BackupName", "Sales-Full", "BackupFinishDate", new DateTime(2026, 12, 1, 23, 5, 0), "BackupDescription", "Nightly", "BackupType", 1));
			Assert.Equal("Sales-Full", set.Name);
			Assert.Equal(new DateTime(2026, 12, 1, 23, 5, 0), set.Date);
			Assert.Equal("Nightly", set.Description);
		}

		[Fact]
		public void FileInfoReadsFileListRow()
		{
			FileInfo info = new FileInfo();
			info.Read(Row("LogicalName", "Sales_log", "PhysicalName", @"C:\Data\Sales_log.ldf", "Type", "L"));
			Assert.Equal("Sales_log", info.OriginalFileName);
			Assert.Equal("L", info.FileType);
			Assert.Null(info.RestoreAs);
		}
	}
}
