// Stand-in for the DevExpress theme settings, which no registry here serves: the values are kept,
// and the stand-in controls draw with the stock WPF look whatever the theme.
using System.Windows.Input;
using System;

namespace DevExpress.Xpf.Core
{
	public static class ApplicationThemeHelper
	{
		public static bool UseLegacyDefaultTheme { get; set; }
	}

	public static class ThemeManager
	{
		public static string ApplicationThemeName { get; set; }
	}
}

namespace DevExpress.Mvvm
{
	public class DelegateCommand<T> : ICommand
	{
		private readonly Action<T> execute;

		public DelegateCommand(Action<T> aExecute)
		{
			execute = aExecute;
		}

		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			execute((T)parameter);
		}
	}
}
