/*
 * Adds a cs command-line option that startup uses as the connection string.
 */
namespace MS_SQL_Tools
{
	public class CLSettings : PublicLibrary.CLSettings
	{
		public string cs { get; set; }
	}
}
