namespace Politics
{
	/// <summary>
	/// Game events. There is no analytics service: each event goes to the log.
	/// </summary>
	public static class _Analytics
	{
		internal static void Add(string name)
		{
			if (Main.analytics) Log.ENGINE("ANALYTICS " + name);
		}
	}
}
