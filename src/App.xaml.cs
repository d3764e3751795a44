/*
 * Starts the WPF application: it sets the theme, sets up logging, parses the command-line
 * arguments into CLSettings, and lets a non-empty cs argument replace the stored connection
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;

namespace MS_SQL_Tools
{
	public partial class App : Application
	{
		public App()
		{
			ApplicationThemeHelper.UseLegacyDefaultTheme = true;
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			ThemeManager.ApplicationThemeName = "Office2007Silver";
			List<string> args = Environment.GetCommandLineArgs().ToList();
			// GetCommandLineArgs puts the executable path first, so it is removed to leave only
			// the user's arguments.
			args.RemoveAt(0);
			PublicLibrary.Logger.InitLogger();
			PublicLibrary.Logger.Info("----");
			PublicLibrary.CLSettings.Read<CLSettings>(args.ToArray());
			CLSettings settings = PublicLibrary.CLSettings.Current as CLSettings;
			if (!string.IsNullOrEmpty(settings.cs))
			{
				MS_SQL_Tools.Properties.Settings.Default.ConnectionString = settings.cs;
				PublicLibrary.Logger.Info("Set connection string passed in command line");
			}
			base.OnStartup(e);
		}
	}
}
