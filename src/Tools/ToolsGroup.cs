namespace MS_SQL_Tools.Tools
{
	/// <summary>
	/// Positions of the groups in CustomTool.Groups.
	/// </summary>
	public enum ToolsGroup
	{
		tgServer,
		tgDataBaseTasks
	}
}
