using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace MS_SQL_Tools.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	public class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("MS_SQL_Tools.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		public static string LogonOnTheServer
		{
			get { return ResourceManager.GetString("LogonOnTheServer", resourceCulture); }
		}

		public static string Password
		{
			get { return ResourceManager.GetString("Password", resourceCulture); }
		}

		public static string SaveMePassword
		{
			get { return ResourceManager.GetString("SaveMePassword", resourceCulture); }
		}

		public static string ServerName
		{
			get { return ResourceManager.GetString("ServerName", resourceCulture); }
		}

		public static string UserName
		{
			get { return ResourceManager.GetString("UserName", resourceCulture); }
		}
	}
}
