using System.IO;

namespace Politics
{
	public static class ExtensionMethods
	{
		/// <summary>
		/// Copy of the whole [Serializable] object graph, through the game's formatter.
		/// </summary>
		internal static T DeepClone<T>(this T obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				Engine.Formatter.Serialize(stream, obj);
				stream.Position = 0;
				return (T)Engine.Formatter.Deserialize(stream);
			}
		}
		internal static string ToNumberString(this int value) => value.ToString("N0");
		internal static string ToNumberString(this long value) => value.ToString("N0");
	}
}
