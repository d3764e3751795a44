using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace MS_SQL_Tools.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
	internal sealed partial class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("")]
		public string ConnectionString
		{
			get { return (string)this["ConnectionString"]; }
			set { this["ConnectionString"] = value; }
		}
	}
}
