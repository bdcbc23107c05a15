/*
 * Coarse object categories, numbered from 0, with Other as catch-all.
 */
namespace ZalriLio.SharedSSMS.ObjectExplorer
{
	public enum GeneralSysObjectType
	{
		Table,
		View,
		Procedure,
		Constraint,
		Trigger,
		Function,
		Other,
	}
}
