/*
 * Naming schemes for non-root log files: fixed name, per day, or per hour.
 */
namespace LibLog {
	public enum eFileMode
	{
		ByName = -1,
		ByDay,
		ByHour
    }
}
