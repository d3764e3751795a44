// Stand-in for PublicLibrary.Logger, an outside library that no registry serves: the members the
// program calls, appending timestamped lines to a log file beside the executable.
using System;
using System.IO;

namespace PublicLibrary
{
	public static class Logger
	{
		private static string fileName;

		public static void InitLogger()
		{
			fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName + ".log");
		}

		public static void Info(string aMessage)
		{
			File.AppendAllText(fileName, String.Format("{0:yyyy-MM-dd HH:mm:ss.fff} INFO {1}{2}", DateTime.Now, aMessage, Environment.NewLine));
		}
	}
}
