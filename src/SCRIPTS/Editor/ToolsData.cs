/*
 * Stores editor task records in four lists: active, archived, deleted and trash. Each entry keeps
 * its creation date, and its completion date once Complete is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Editor
{
	public class ToolsData : MonoBehaviour
	{
		/// <summary>
		/// The lists are hidden from the default inspector, so they are edited only through code
		/// that reads this component.
		/// </summary>
		[HideInInspector]
		public List<ToolsElement> Active;
		[HideInInspector]
		public List<ToolsElement> Archived;
		[HideInInspector]
		public List<ToolsElement> Deleted;
		[HideInInspector]
		public List<ToolsElement> Trash;
	}

	[Serializable]
	public class ToolsElement
	{
		public enum _Type
		{
			Feature,
			Improvement,
			Bug,
			Idea,
			Roadmap,
			Goal,
			Link,
			History,
			Comment
		}

		public enum _Priority
		{
			Minor,
			Major,
			Critical,
			Blocker
		}

		public string Name;

		public string Description;

		public _Type Type;

		public _Priority Priority;

		public string Version;

		/// <summary>
		/// Dates are kept as short date strings in the current culture, so their text format
		/// depends on the machine's locale.
		/// </summary>
		public string dateCreate;

		public string dateComplete;

		public bool Week;

		public bool Lock;

		/// <summary>
		/// Only Name, Description, Type and creation date are set. Version, dateComplete, Week,
		/// Lock and Priority keep their defaults (null, false, Minor).
		/// </summary>
		public ToolsElement(_Type type)
		{
			Name = string.Empty;
			Description = string.Empty;
			Type = type;
			dateCreate = DateTime.Now.ToShortDateString();
		}

		public void Complete()
		{
			dateComplete = DateTime.Now.ToShortDateString();
		}
	}
}
