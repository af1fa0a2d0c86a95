/*
 * Holds the scene's component groups (windows, prefab templates, sprites, audio) and the static
 * content tables built from Resources/Content.xml. Load copies the Engine's groups, then turns
 * each top-level XML element into an object of the Politics type of the same name through Create.
 * Create fills public fields from attributes and child elements and recurses. A reference to other
 * content by ID is queued as a link and resolved only after every object exists, because Parse
 * finds it in Content. Finally, reflection fills every static table whose item type derives from
 * _Data with the objects of exactly that type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using UnityEngine;

namespace Politics
{
    /// <summary>
    /// Scene references and game content.
    /// </summary>
    public static class Lib
    {
        /// <summary>
        /// Windows and canvases of the scene.
        /// </summary>
        public class _UI : MonoBehaviour
        {
            public UIMain Main;
            public UINewgame Newgame;
            public UIStandard Standard;
            public UIAdvanced Advanced;
            public UICountries Countries;
            public UICountryInfo CountryInfo;
            public UIParties Parties;
            public UICustomParty CustomParty;
            public UIMissions Missions;
            public UILoadgame Loadgame;
            public UISettings Settings;
            public UILanguages Languages;
            public UIStatistics Statistics;
            public UIAbout About;
            public UIContributors Contributors;
            public UIFeedback Feedback;
            public UINews News;
            public UIUnlock Unlock;
            public UIGenuine Genuine;
            public UIRate Rate;
            public UIGame Game;
            public UIPause Pause;
            public UIEnd End;
            public UITutorial Tutorial;
            public UIBenchmark Benchmark;
            public UIBenchmarking Benchmarking;
            public UIDebug Debug;
            public UIDesktop Desktop;
            public CanvasGroup MenuCanvas;
            public CanvasGroup GameCanvas;
            public RectTransform CanvasTransform;
        }

        /// <summary>
        /// Templates instantiated during the game.
        /// </summary>
        public class _Prefab : MonoBehaviour
        {
            public UIAmendmentBox AmendmentBox;
            public UIBankElement BankElement;
            public UICalendarWindow CalendarWindow;
            public UIEvent Event;
            public UIEventBox EventBox;
            public UIHint Hint;
            public UIIdeologyBox IdeologyBox;
            public UILaw Law;
            public UILawBox LawBox;
            public UIList List;
            public UIMediaBox MediaBox;
            public UIMessage Message;
            public UIMessageBox MessageBox;
            public UIMission Mission;
            public UIMissionBox MissionBox;
            public UIModel1 Model1;
            public UIPartyBox PartyBox;
            public UIPerson Person;
            public UIPersonElement PersonBox;
            public UIPollBox PollBox;
            public UIResearch Research;
            public UIResearchElement ResearchBox;
            public UIYearbookBox YearBookBox;
            public UIYearbook Yearbook;
        }

        public class _Sprite : MonoBehaviour
        {
            public UnityEngine.Sprite Bottom;
            public UnityEngine.Sprite Exit;
            public UnityEngine.Sprite ExitMenu;
            public UnityEngine.Sprite Forward;
            public UnityEngine.Sprite Hint;
        }

        public class _Audio : MonoBehaviour
        {
            public AudioSource Source;
            public AudioClip Turn;
        }

        internal static _UI UI;
        internal static _Prefab Prefab;
        internal static _Sprite Sprite;
        internal static _Audio Audio;

        #region Content
        internal static Dictionary<int, _CountryData> Countries;
        internal static Dictionary<int, _LawData> Laws;
        internal static Dictionary<int, _ResearchData> Researches;
        internal static Dictionary<int, _MissionData> Missions;

        internal static _LanguageData[] Languages;
        internal static _IdeologyData[] Ideologies;
        internal static _ParameterData[] Parameters;
        internal static _PartyData[] Parties;
        internal static _AmendmentData[] Amendments;
        internal static _EventData[] Events;
        internal static _PollData[] Polls;
        internal static _BankData[] Banks;
        internal static _MediaData[] Media;
        internal static _OrganisationData[] Organizations;
        internal static _ColorData[] Colors;
        internal static _HintData[] Hints;
        internal static _TutorialData[] Tutorials;
        internal static _IconData[] Icons;

        /// <summary>
        /// Every content object, in file order.
        /// </summary>
        static List<_Data> Content;
        #endregion

        /// <summary>
        /// Take the scene references and read the content file.
        /// </summary>
        internal static void Load(Engine engine)
        {
            UI = engine.Windows;
            Prefab = engine.Prefabs;
            Sprite = engine.Sprites;
            Audio = engine.Sounds;

            // Content objects are components, kept on an inactive object out of the scene.
            Transform root = new GameObject("Content").transform;
            // An inactive root keeps the content components created below it from getting Unity
            // messages such as Awake or Update.
            root.gameObject.SetActive(false);

            Content = new List<_Data>();
            List<Action> links = new List<Action>();
            // The type is looked up with throwOnError, so an element name with no matching
            // Politics type stops the load; the cast likewise fails for a type not derived from
            // _Data.
            foreach (XElement e in XDocument.Parse(Read("Content.xml")).Root.Elements())
                Content.Add((_Data)Create(e, typeof(Lib).Assembly.GetType(typeof(Lib).Namespace + "." + e.Name.LocalName, true), root, links));

            // References by ID are set when every object exists.
            foreach (Action link in links) link();

            // Internal and private statics count as NonPublic for reflection; UI, Prefab, Sprite
            // and Audio are neither arrays nor generic, so the type test skips them.
            foreach (FieldInfo f in typeof(Lib).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                // For an array this is the element type; for Dictionary<int, X> it is the last
                // generic argument, X.
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments().Last() : null;
                if (type == null || !typeof(_Data).IsAssignableFrom(type) || f.Name == nameof(Content)) continue;

                // The match is by exact type, so an object of a subclass lands in no table of its
                // base type.
                List<object> items = Content.Where(x => x.GetType() == type).Cast<object>().ToList();
                if (f.FieldType.IsArray)
                    f.SetValue(null, Collection(f.FieldType, items));
                else
                {
                    IDictionary d = (IDictionary)Activator.CreateInstance(f.FieldType);
                    // Dictionary.Add throws on a second object with the same ID, so duplicate IDs
                    // of one type stop the load.
                    foreach (_Data x in items) d.Add(x.ID, x);
                    f.SetValue(null, d);
                }
            }

            // The Engine's Changelog is replaced with a TextAsset built from
            // Resources/Changelog.txt.
            engine.Changelog = new TextAsset(Read("Changelog.txt"));
        }

        static string Read(string name)
        {
            // Content files are read from a Resources folder under the program's base directory; a
            // missing file throws.
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name));
        }

        /// <summary>
        /// Element name is the class, attributes and child elements are its fields.
        /// </summary>
        static object Create(XElement e, Type type, Transform parent, List<Action> links)
        {
            // Non-component types use a parameterless constructor when there is one, else an
            // uninitialized object on which no constructor or field initializer runs.
            object o;
            Transform directory = parent;
            // A component gets its own GameObject, named by its Name attribute or else the element
            // name, and its children are created beneath it, so the hierarchy follows the XML
            // nesting.
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject((string)e.Attribute("Name") ?? e.Name.LocalName);
                go.transform.parent = parent;
                directory = go.transform;
                o = typeof(GameObject).GetMethod(nameof(GameObject.AddComponent), Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
            }
            else
                o = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);

            // Only public instance fields are read, each from an attribute of its name first and
            // else from a child element of its name.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                XAttribute a = e.Attribute(f.Name);
                XElement child = e.Element(f.Name);
                // An attribute naming content by ID, or a list of such IDs, is deferred: Parse
                // searches Content, which at this point holds only the top-level objects already
                // created.
                if (a != null && typeof(_Data).IsAssignableFrom(Item(f.FieldType) ?? f.FieldType))
                    links.Add(() => f.SetValue(o, Parse(a.Value, f.FieldType)));
                else if (a != null)
                    f.SetValue(o, Parse(a.Value, f.FieldType));
                else if (child != null)
                    f.SetValue(o, Item(f.FieldType) != null
                        ? Collection(f.FieldType, child.Elements().Select(x => Create(x, Item(f.FieldType), directory, links)).ToList())
                        : Create(child, f.FieldType, directory, links));
                // As Unity's serializer: no null text or list.
                else if (f.GetValue(o) == null && (f.FieldType == typeof(string) || Item(f.FieldType) != null))
                    f.SetValue(o, f.FieldType == typeof(string) ? string.Empty : Collection(f.FieldType, new List<object>()));
            }
            return o;
        }

        static object Parse(string s, Type type)
        {
            // Text is taken as-is, enums by member name, and primitives with the invariant
            // culture, so "0.5" reads the same on any locale.
            if (type == typeof(string)) return s;
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type.IsPrimitive) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);

            // An empty string yields no values, where Split would give one empty entry.
            string[] values = s.Length > 0 ? s.Split(',') : new string[0];
            if (type == typeof(Color))
            {
                // A 1 is appended as alpha: "1,0,0" becomes (1, 0, 0, 1); when four values are
                // given, the appended 1 goes unused.
                float[] c = values.Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new[] { 1F }).ToArray();
                return new Color(c[0], c[1], c[2], c[3]);
            }
            // The value is the file name of a text file in the Resources folder.
            if (type == typeof(TextAsset)) return new TextAsset(Read(s));
            // Content is matched by ID among objects that are instances of the type, subclasses
            // included; First throws when none matches.
            if (typeof(_Data).IsAssignableFrom(type)) return Content.First(x => type.IsInstanceOfType(x) && x.ID == int.Parse(s));
            // Other Unity objects are not built from content and stay null.
            if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return null;

            Type item = Item(type);
            if (item != null)
            {
                // A list of (ID, Number) pairs is written as the Numbers of IDs 1..N.
                FieldInfo number = item.GetField("Number"), id = item.GetField("ID");
                // If the item type has a Number field, "5,0,3" gives the items (ID 1, Number 5),
                // (ID 2, Number 0) and (ID 3, Number 3); otherwise each value is parsed as one
                // item.
                return Collection(type, values.Select((x, i) => number == null ? Parse(x, item) : Pair(item, id, i + 1, number, int.Parse(x))).ToList());
            }

            // A class is written as its field values in order.
            object o = RuntimeHelpers.GetUninitializedObject(type);
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            // Values go to the public fields in the order reflection returns them. Fewer values
            // leave the rest at their zero defaults, since no constructor ran, and more values
            // than fields throw.
            for (int i = 0; i < values.Length; i++) fields[i].SetValue(o, Parse(values[i], fields[i].FieldType));
            return o;
        }

        static object Pair(Type type, FieldInfo id, int idValue, FieldInfo number, int numberValue)
        {
            // The object is built without a constructor, and both fields are set by reflection
            // from ints, so they must be int-typed.
            object o = RuntimeHelpers.GetUninitializedObject(type);
            id.SetValue(o, idValue);
            number.SetValue(o, numberValue);
            return o;
        }

        /// <value>Element type of an array or list, else null.</value>
        static Type Item(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            // Only List<> counts as a collection here; a dictionary or any other generic type
            // gives null.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return type.GetGenericArguments()[0];
            return null;
        }

        static object Collection(Type type, List<object> items)
        {
            // Arrays are sized to the item count; any other collection type is created empty and
            // filled through IList.
            if (type.IsArray)
            {
                Array a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }

            IList l = (IList)Activator.CreateInstance(type);
            foreach (object x in items) l.Add(x);
            return l;
        }
    }
}
