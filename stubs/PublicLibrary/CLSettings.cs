// Stand-in for PublicLibrary.CLSettings, an outside library that no registry serves: reads
// command-line arguments of the form name=value or name="value" into the public string
// properties of a settings class and keeps the result in Current.
using System;
using System.Reflection;

namespace PublicLibrary
{
	public class CLSettings
	{
		public static CLSettings Current { get; private set; }

		public static void Read<T>(string[] args) where T : CLSettings, new()
		{
			T settings = new T();
			foreach (string arg in args)
			{
				int pos = arg.IndexOf('=');
				if (pos <= 0)
					continue;
				PropertyInfo property = typeof(T).GetProperty(arg.Substring(0, pos));
				if (property != null && property.PropertyType == typeof(string))
					property.SetValue(settings, arg.Substring(pos + 1).Trim('"'));
			}
			Current = settings;
		}
	}
}
