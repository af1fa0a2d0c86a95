namespace Politics
{
	/// <summary>
	/// Atlas numbers (indices into Lib.Icons) for UI.Sprite.
	/// </summary>
	public static class Atlas
	{
		internal static class _Icon
		{
			internal const int Icons = 18;
			internal const int Victory = 19;
			internal const int Menu = 20;
			internal const int Turn = 20;
		}
	}
}
