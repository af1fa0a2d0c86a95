/*
 * Writes each message as one line on standard error: the channel name, then the values joined by "
 * | ", with collections shown as bracketed comma lists and null as "null". EDITOR lines appear
 * only in the editor, and Start and Stop time one span on a shared stopwatch.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

namespace Politics
{
	public static class Log
	{
		//REFERENCES
		private static readonly Stopwatch Watch = new Stopwatch();
		//INTERNAL
		internal static void A(params object[] values) => Write("A", values);
		internal static void B(params object[] values) => Write("B", values);
		internal static void WARNING(string text) => Write("WARNING", text);
		internal static void ERROR(string text) => Write("ERROR", text);
		internal static void ENGINE(string text) => Write("ENGINE", text);
		internal static void EDITOR(string text)
		{
			if (Application.isEditor) Write("EDITOR", text);
		}
		internal static void Start()
		{
			Watch.Restart();
		}
		internal static TimeSpan Stop()
		{
			Watch.Stop();
			return Watch.Elapsed;
		}
		//PRIVATE
		private static void Write(string channel, params object[] values)
		{
			Console.Error.WriteLine(channel + " | " + string.Join(" | ", values.Select(Text)));
		}
		private static string Text(object value)
		{
			// Strings are excluded because a string is itself an enumerable of characters.
			if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>()) + "]";
			return value?.ToString() ?? "null";
		}
	}
}
