using System;

namespace Politics
{
	/// <summary>
	/// Work handed off by the game. It runs at once on the calling (main) thread, so the game's statics and
	/// Unity objects are never touched from two threads, and the continuation runs after it on the same thread.
	/// </summary>
	public static class _Thread
	{
		internal static void Run(Action work)
		{
			work();
		}
		internal static void Run(Action work, Action done)
		{
			work();
			done();
		}
	}
}
