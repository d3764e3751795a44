/*
 * Base class for the tools in the tools window. The static constructor uses reflection to find
 * every non-abstract subclass in this assembly, so deriving from this class is enough to list a
 * tool; each subclass needs a constructor that takes a ToolsManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace MS_SQL_Tools.Tools
{
	public abstract class CustomTool
	{
		private UserControl editor = null;
		public static List<Type> Tools;
		public abstract Type EditorType { get; }
		public static string[] Groups;
		public abstract string GroupName { get; }
		public abstract string ImageSource { get; }
		static CustomTool()
		{
			Groups = new string[] { "Server", "Database Tasks" };
			Tools = Assembly.GetExecutingAssembly().GetTypes().Where(t => (t.IsSubclassOf(typeof(CustomTool)) && !t.IsAbstract)).ToList();
		}
		public CustomTool(ToolsManager aOwner)
		{
			Owner = aOwner;
		}
		public ToolsManager Owner { get; private set; }
		public UserControl Editor
		{
			get
			{
				if (editor == null)
				{
					// The editor is created once, on first access, from EditorType. A DataContext
					// the control already has is kept; otherwise the tool itself becomes the
					// binding source.
					editor = Activator.CreateInstance(EditorType) as UserControl;
					if (editor.DataContext == null)
						editor.DataContext = this;
				}
				return editor;
			}
        }
		public virtual void Execute() { }
	}
}
