/*
 * Base component that gives each piece of data an ID, name and lock flag.
 */
using UnityEngine;

namespace Politics
{
	public abstract class _Data : MonoBehaviour
	{
		public int ID;

		public bool Lock;

		public string Name;

		/// <summary>
		/// Approved is simply another name for Lock.
		/// </summary>
		public bool Approved => Lock;
	}
}
