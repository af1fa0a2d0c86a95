/*
 * Shared WaitForSeconds instances that coroutines can yield repeatedly, so they do not allocate a
 * new wait object each time they pause for these fixed delays.
 */
using UnityEngine;

namespace Politics
{
	public static class _Routine
	{
		//CACHED WAITS
		internal static readonly WaitForSeconds Wait005 = new WaitForSeconds(0.05f);
		internal static readonly WaitForSeconds Wait01 = new WaitForSeconds(0.1f);
		internal static readonly WaitForSeconds Wait02 = new WaitForSeconds(0.2f);
		internal static readonly WaitForSeconds Wait03 = new WaitForSeconds(0.3f);
		internal static readonly WaitForSeconds Wait04 = new WaitForSeconds(0.4f);
		internal static readonly WaitForSeconds Wait05 = new WaitForSeconds(0.5f);
		internal static readonly WaitForSeconds Wait2 = new WaitForSeconds(2f);
	}
}
