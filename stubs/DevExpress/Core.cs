// Stand-in for the DevExpress theme settings and MVVM command, which no registry here serves: the
// theme values are only kept, as the stand-in controls draw with the stock WPF look, and
// DelegateCommand runs its action.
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
