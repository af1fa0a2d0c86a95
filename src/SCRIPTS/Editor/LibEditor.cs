/*
 * Holds editor-only asset references, assigned in the Unity inspector: one English text asset and
 * a set of icon textures. The class has no logic of its own. Any code that reads these fields gets
 * null for a slot left empty in the inspector, so each field must be filled on the scene object
 * before use.
 */
using UnityEngine;

namespace Editor
{
	public class LibEditor : MonoBehaviour
	{
		/// <summary>
		/// English text asset supplied through the inspector. Its format is defined by whatever
		/// code reads it, not here.
		/// </summary>
		public TextAsset English;
		/// <summary>
		/// Icon slots: each Texture2D is a separate inspector field, so adding or renaming one
		/// changes the serialized field set of the component.
		/// </summary>
		public Texture2D Warning;
		public Texture2D Refresh;
		public Texture2D Lock;
		public Texture2D Unlock;
		public Texture2D Party;
		public Texture2D Trash;
		public Texture2D Images;
		public Texture2D Screenshot;
		public Texture2D Settings;
		public Texture2D Newspaper;
		public Texture2D Radio;
		public Texture2D Television;
		public Texture2D SocialNetwork;
		public Texture2D Mission;
		public Texture2D Research;
		public Texture2D Event;
		public Texture2D Bank;
		public Texture2D Constitution;
		public Texture2D Amendment;
		public Texture2D Population;
		public Texture2D Happiness;
		public Texture2D Budget;
		public Texture2D Money;
		public Texture2D Black;
		public Texture2D Turn;
		public Texture2D Percentage;
		public Texture2D Poll;
		public Texture2D Points;
		public Texture2D Health;
		public Texture2D Freedom;
		public Texture2D Safety;
		public Texture2D Income;
		public Texture2D Sozialization;
		public Texture2D Pollution;
		public Texture2D Culture;
		public Texture2D Democracy;
		public Texture2D World;
		public Texture2D Laws;
		public Texture2D Law;
		public Texture2D Constitutional;
		public Texture2D Tax;
		public Texture2D Square;
		public Texture2D Folder;
		public Texture2D Language;
		public Texture2D Control;
		public Texture2D Performance;
		public Texture2D Print;
		public Texture2D Save;
		public Texture2D Tutorial;
		public Texture2D Hint;
		public Texture2D Icon;
		public Texture2D Lite;
		public Texture2D Premium;
		public Texture2D Windows;
		public Texture2D WindowsStore;
		public Texture2D Android;
		public Texture2D Ios;
		public Texture2D Linux;
		public Texture2D Tizen;
		public Texture2D Mac;
	}
}
