// Stands in for the Unity player: it loads the scene, runs the frames, shows the screen as text and delivers
// the presses typed on standard input. It does Unity's part and no more.
//
// The scene: a GameObject "Engine" with Politics.Engine. Every serialized field (public or [SerializeField], not
// static, not [NonSerialized]) of a game component that is still null is filled: a component type takes the
// nearest object of that type up the parent chain, else a new child named after the field with that component,
// itself filled the same way; a GameObject, Transform or RectTransform field a new child; a Sprite, Texture2D,
// Font or AudioClip a blank placeholder; a TextAsset stays null. As Unity's serializer leaves them, arrays and
// lists are empty, text is "" and a [Serializable] class (RectOffset) is a new instance. A new Button, Toggle,
// Slider or InputField gets what Unity's UI menu gives it: an Image as its target graphic, and for an InputField
// a child Text that shows its text. The objects of Engine.Prefabs are templates kept out of the running scene
// (no messages; their copies are live). At start only the main menu is active among the windows (UIWindow); the
// overlays that the code opens itself, UIDebug and UIDesktop (UIDesktop.Set), are inactive; canvases stay active.
// What that rule cannot give is read off the code that uses the scene and listed in the Scene region below: the
// fields whose object the code copies with Instantiate (Unity's prefabs, kept out of the running scene too), the
// objects the code asks for one more component, the arrays the code indexes, with their length, and the lock
// overlays that the code only ever hides, the party list's Remove button that it only shows for a custom party and
// the law window's Confirm that it only shows with an action to confirm, and the other controls that it only shows
// where they apply (inactive, as the scene had them); the election's Buy and the fundraiser's Wash sit in a hidden
// box and start disabled; the calendar menu also holds buttons that no field holds (EventButton, InterviewButton,
// PollButton); a research slot (UICalendarResearch.ResearchesObject[i]) holds its research and vote and starts hidden;
// the law page's votes sit in its VoteObject; the event and interview pages' parts sit in the box named at their start
// (CostValue in Cost, PrepareSecond in Prepare), the event's selector in Prepare, its duration in PrepareSecond and the
// booked event in View; the HUD's research value sits in ResearchObject; a seat (UIChair) is a button whose graphic is
// its icon, off until a lawmaker takes the seat; a box of a calendar page's list (UIPersonElement, UILawBox, …) is its
// own Button; the end screen's Continue is its ResumeButton; a control holds its name (UIEnd.ViewName, UIMain.UnlockName,
// FullscreenName, UIGenuine.ResumeName, UICalendarLaw.WithdrawName, …). The game window sits in the game canvas
// (Lib._UI.GameCanvas), the other windows but the tutorial and UIBenchmarking in the menu canvas.
// The controls the scene wired to a method (onClick, a slider's onValueChanged) are in a table there: the menu's
// buttons to UICalendarWindow.PrepareLaw(0..2), PrepareReferendum(0, 1), PrepareEvent, PrepareInterview, PreparePoll,
// the law and research pages' Votes[i] to the page's Vote(i), and the event and interview pages' sliders to the page's
// RefreshSlider. A window kept as a template is of Type Multiple, so that its copies are destroyed on Close, as
// UIWindow's prefab copies are.
// The pause screen's toggles are wired to the settings' handlers, the start-year slider has its range and runs
// RefreshSlider, the feedback's text is an input field's, and the tutorial's page (Transform: its text, Continue,
// Pause) starts hidden and its choice (Selection, hidden until OpenChoice) holds its names, StartTutorial and
// SkipTutorial, as the scene had them. A method taking a Toggle is shown by that toggle. The custom party screen
// holds one colour button (UIColor) per colour of the content. The tabs of a panel (UICountry, UIParty, UIWorld: the
// elements that its Open(UIElement) shows one at a time) start hidden.
//
// The screen lists each active window and overlay (path and class), the texts showing in it, its inputs and its buttons.
// A button is a public void method of an active game component in the window (no parameter, or one int, float,
// bool, string or Toggle, or a component: the name of the field of the component that holds it, as a scene wires a
// tab to UICountry.Open), named Class.Method, or path:Class.Method when the short name is not unique (the path
// of the component's object below Engine, "[i]" numbering siblings of the same name); a method the scene wired to
// a control (or an override of it: UICalendarPerson.Vote) is pressed through that control only. A Button whose
// onClick has listeners (added in code, or the scene's wiring) is a button named Class.Field of the component that
// holds it (UICalendarMenu.WriteButton, Votes[1]:UIVote.Button), or Class.Object for a child of the component's
// object that no field holds (UICalendarMenu.EventButton). The control that shows a method is the Button or
// GameObject field named like it (Hint, HintButton, ButtonHint; else the only one whose name begins the other:
// Loadgame for ButtonLoad; for a calendar page's selectors the box that holds them, named in the Scene region:
// UICalendarLaw.OpenLaws by LawObject), else the Button on the component's own object: when that
// object is inactive, or that Button's graphic is disabled or takes no raycasts (nothing there to click), the button is not on the
// screen; when that Button is not interactable the button is listed
// "(disabled)" and cannot be pressed. A control below a canvas group that blocks no raycasts (UI.Navigation.Lock) is
// not on the screen. An element's button shows its first text ("-- text") to tell the elements
// of a list apart. Unity's messages (Awake, Start, Update, OnEnable, OnDisable, OnDestroy) are not buttons.
//
// A press is one line:
//   UIMain.Newgame                        press a button
//   UIStandard.SetDifficulty 2            with its argument (int, float, bool as on/off/true/false, string)
//   UICountry.Open Budget                 a component argument: the field of UICountry that holds it
//   UISettings.Hint on                    a Toggle argument: the component's Toggle field named like the method
//                                         (HintToggle) is set on/off (flipped when no argument) and passed
//   UIStandard.TimeSlider = 1990          set an input: a Slider's value, an InputField's text (it takes the
//                                         focus), a Toggle's state; what Unity's scene wired to the control is
//                                         then pressed as its own button (e.g. UIStandard.RefreshSlider)
// A suffix of the full name also works (Country(Clone)[1]:UICountriesElement.Button); a line that names a button
// whole is taken whole, spaces and all (PlenaryDirectory/Row 1/Seat(Clone)[2]:UIChair.Open). UIMain.Exit
// (Application.Quit) or the end of the input ends the program. A name that is no button prints why and waits.
//
// API for tests (one scene at a time, in the same process):
//   Player.Load()                  destroys any scene, resets the frame loop and Time, loads the scene, settles
//   Player.Settle(int cap = 2000)  runs frames (at least one) until no coroutine or destroy is pending (a download
//                                  is waited for in real time); returns the frames run
//   Player.Frames(int n)           runs n frames
//   Player.Press(string line)      delivers a press as typed (above), then settles; throws ArgumentException
//                                  when the line names no button or input, or more than one, or a disabled one
//   Player.Buttons()               the names a press can use now (buttons and inputs)
//   Player.Screen()                the screen as text
//   Player.Errors                  the exceptions and errors logged since Load (Unity logs them and goes on)
//   Player.Quit                    true once Application.Quit was called
//   Player.Engine                  the scene's Politics.Engine
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Politics;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
	static GameObject root;
	static InputField focused;

	public static Engine Engine { get; private set; }

	public static IReadOnlyList<string> Errors => Loop.errors;

	public static bool Quit => Loop.quit;

	public static int Main(string[] args)
	{
		Load();
		Console.WriteLine(Screen());
		while (!Quit)
		{
			if (!Console.IsInputRedirected) Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) break;
			if (line.Trim().Length == 0) continue;
			try { Press(line); }
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
				continue;
			}
			if (!Quit) Console.WriteLine(Screen());
		}
		return 0;
	}

	#region Scene
	public static void Load()
	{
		foreach (GameObject g in Loop.objects.ToList())
			if (!g.destroyed && g.transform.parentT == null) Loop.DestroyNow(g);
		Loop.Reset();
		UnityEngine.Screen.SetResolution(600, 800, false);
		focused = null;

		Loop.loading = true;
		root = new GameObject("Engine");
		Engine = root.AddComponent<Engine>();
		Fill(Engine, 0);
		Engine.Prefabs.gameObject.template = true;
		foreach (GameObject g in Loop.objects)
			if (!g.InScene)
				foreach (UIWindow w in g.components.OfType<UIWindow>()) w.Type = UIWindow._Type.Multiple;
		foreach (GameObject g in Loop.objects)
			if (g.InScene && g.components.Any(c => c is UIWindow || c is UIDebug || c is UIDesktop) && g != Engine.Windows.Main.gameObject)
				g.activeSelf = false;
		// The tabs of a panel (the elements its Open(UIElement) shows one at a time) start hidden.
		foreach (GameObject g in Loop.objects.ToList())
			if (g.InScene)
				foreach (Component c in g.components.Where(c => c.GetType().GetMethod("Open", new[] { typeof(UIElement) }) != null).ToList())
					foreach (FieldInfo f in Object.SerializedFields(c.GetType()).Where(f => typeof(UIElement).IsAssignableFrom(f.FieldType)))
						((Component)f.GetValue(c)).gameObject.activeSelf = false;
		// The pause screen's toggles, which the scene wired to the settings' handlers.
		UIPause pause = Engine.Windows.Pause;
		UISettings settings = Engine.Windows.Settings;
		pause.HintToggle.onValueChanged.AddListener(x => settings.Hint(pause.HintToggle));
		pause.QualityToggle.onValueChanged.AddListener(x => settings.HighQuality(pause.QualityToggle));
		pause.SoundToggle.onValueChanged.AddListener(x => settings.Sound(pause.SoundToggle));
		pause.VibrationToggle.onValueChanged.AddListener(x => settings.Vibration(pause.VibrationToggle));
		pause.FullscreenToggle.onValueChanged.AddListener(x => settings.Fullscreen(pause.FullscreenToggle));
		// The start-year slider has the range the scene gave it, and moving it runs RefreshSlider, as the scene wired it.
		Engine.Windows.Standard.TimeSlider.minValue = Instance.minYear;
		Engine.Windows.Standard.TimeSlider.maxValue = Instance.maxYear;
		Engine.Windows.Standard.TimeSlider.onValueChanged.AddListener(x => Engine.Windows.Standard.RefreshSlider());
		// The feedback's text is the text of an input field. The tutorial's page (text and arrow) is its Transform,
		// hidden until a step opens, and its choice (the two names) is Selection, hidden until offered.
		UIFeedback feedback = Engine.Windows.Feedback;
		feedback.InputText.gameObject.AddComponent<InputField>().textComponent = feedback.InputText;
		UITutorial tutorial = Engine.Windows.Tutorial;
		foreach (Component x in new Component[] { tutorial.Format, tutorial.Button }) x.transform.SetParentQuiet(tutorial.Transform);
		foreach (Component x in new Component[] { tutorial.StartName, tutorial.ResumeName }) x.transform.SetParentQuiet(tutorial.Selection.transform);
		tutorial.Transform.gameObject.activeSelf = false;
		tutorial.Selection.activeSelf = false;
		// The election's Buy and the fundraiser's Wash sit in a box that the code shows (Buy.transform.parent) for a coming
		// week, and are enabled by the code only when affordable.
		UICalendarWindow week = Engine.Prefabs.CalendarWindow;
		foreach (Button b in new[] { week.Prefabs[1].GetComponent<UICalendarElection>().Buy, week.Prefabs[9].GetComponent<UICalendarFundraise>().Wash })
		{
			GameObject box = Child(b.transform.parentT.gameObject, b.gameObject.name + "Box");
			box.activeSelf = false;
			b.transform.SetParentQuiet(box.transform);
			b.interactable = false;
		}
		// The menu's buttons for an event, an interview and a poll (no script field holds them); the research page's
		// slots each hold their research and vote and start hidden; the law page's votes sit in its VoteObject.
		foreach (string n in new[] { "EventButton", "InterviewButton", "PollButton" }) Setup(Child(week.Menu.gameObject, n).AddComponent<Button>(), 1);
		UICalendarResearch research = week.Prefabs[5].GetComponent<UICalendarResearch>();
		for (int i = 0; i < research.ResearchesObject.Length; i++)
		{
			research.Researches[i].transform.SetParentQuiet(research.ResearchesObject[i].transform);
			research.Votes[i].transform.SetParentQuiet(research.ResearchesObject[i].transform);
			research.ResearchesObject[i].activeSelf = false;
		}
		UICalendarLaw law = week.Prefabs[3].GetComponent<UICalendarLaw>();
		foreach (UIVote v in law.Votes) v.transform.SetParentQuiet(law.VoteObject.transform);
		// A plenary or government seat is a button whose graphic is the lawmaker's icon, off until a lawmaker takes it.
		Engine.Windows.Game.Seat.gameObject.AddComponent<Button>().targetGraphic = Engine.Windows.Game.Seat.Icon;
		Engine.Windows.Game.Seat.Icon.enabled = false;
		// A control holds its name (and a calendar page's button its cost): the end screen's View and Resume, the main menu's
		// Unlock, the settings' and pause screen's Fullscreen, the Genuine screen's Back and Resume, the law page's Withdraw,
		// the event page's Donate, Fix and Steal. The event page's prepare box holds its selector and its second box the
		// duration (hidden on a booked or due event), its view box the booked event; the interview's Person box holds the member.
		UIEnd end = Engine.Windows.End;
		UIGenuine genuine = Engine.Windows.Genuine;
		UICalendarEvent happening = week.Prefabs[2].GetComponent<UICalendarEvent>();
		UICalendarInterview interview = week.Prefabs[6].GetComponent<UICalendarInterview>();
		Transform Part(object x) => x is GameObject o ? o.transform : ((Component)x).transform;
		foreach ((object x, object box) in new (object, object)[] { (end.ViewName, end.ViewButton), (end.ResumeName, end.ResumeButton),
			(Engine.Windows.Main.UnlockName, Engine.Windows.Main.Unlock), (settings.FullscreenName, settings.FullscreenToggle), (pause.FullscreenName, pause.FullscreenToggle),
			(genuine.BackName, genuine.Back), (genuine.ResumeName, genuine.Resume), (law.WithdrawName, law.Withdraw), (law.WithdrawValue, law.Withdraw),
			(happening.DonateName, happening.DonateButton), (happening.DonateValue, happening.DonateButton), (happening.FixName, happening.FixButton), (happening.FixValue, happening.FixButton),
			(happening.StealName, happening.StealButton), (happening.StealValue, happening.StealButton), (happening.StealValue2, happening.StealButton),
			(happening.NewEventName, happening.Prepare), (happening.EventName, happening.Prepare), (happening.Box, happening.Prepare),
			(happening.DurationName, happening.PrepareSecond), (happening.DurationValue, happening.PrepareSecond), (happening.DurationSlider, happening.PrepareSecond), (happening.Name, happening.View),
			(happening.ChangesName, happening.View), (happening.DurationName2, happening.View), (happening.DurationValue2, happening.View), (happening.Party, happening.View),
			(interview.MemberName, interview.Person), (interview.MemberBox, interview.Person) })
			Part(x).SetParentQuiet(Part(box));
		// The HUD's research value, icon and balance sit in its ResearchObject (hidden when nothing is researched).
		UIGame hud = Engine.Windows.Game;
		foreach (Component x in new Component[] { hud.ResearchValue, hud.ResearchIcon, hud.ResearchArrow, hud.ResearchBalance }) x.transform.SetParentQuiet(hud.ResearchObject.transform);
		// The event and interview pages' other parts sit in the box named at their start (CostValue in Cost, ViewMediaIcon in
		// ViewMedia, PrepareSecond in Prepare).
		foreach (Component page in new Component[] { happening, interview })
		{
			List<FieldInfo> parts = Object.SerializedFields(page.GetType()).Where(f => f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)).ToList();
			foreach (FieldInfo f in parts)
			{
				FieldInfo box = parts.Where(b => b.FieldType == typeof(GameObject) && b != f && f.Name.StartsWith(b.Name)).OrderBy(b => b.Name.Length).LastOrDefault();
				if (box != null) Part(f.GetValue(page)).SetParentQuiet(Part(box.GetValue(page)));
			}
		}
		// A box of a calendar page's list is its own button (its Button field), which the code greys and disables for a busy
		// lawmaker, and which takes no raycasts once the box is picked.
		Lib._Prefab prefabs = Engine.Prefabs;
		foreach (Component box in new Component[] { prefabs.PersonBox, prefabs.LawBox, prefabs.AmendmentBox, prefabs.EventBox, prefabs.PollBox, prefabs.MediaBox, prefabs.MissionBox, prefabs.PartyBox, prefabs.IdeologyBox })
		{
			FieldInfo field = box.GetType().GetField("Button");
			Loop.DestroyNow(((Button)field.GetValue(box)).gameObject);
			Button own = box.gameObject.AddComponent<Button>();
			Setup(own, 1);
			field.SetValue(box, own);
		}
		// The game window sits in the game canvas, the other windows in the menu canvas, but for the tutorial and the benchmark's
		// progress, drawn above them and out of the navigation lock (UI.Navigation.Lock: the canvases block no raycasts).
		Lib._UI ui = Engine.Windows;
		foreach (FieldInfo f in typeof(Lib._UI).GetFields().Where(f => typeof(UIWindow).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(UITutorial) && f.FieldType != typeof(UIBenchmarking)))
			((Component)f.GetValue(ui)).transform.SetParentQuiet((f.FieldType == typeof(UIGame) ? ui.GameCanvas : ui.MenuCanvas).transform);
		ui.Tutorial.transform.SetAsLastSibling();
		ui.Benchmarking.transform.SetAsLastSibling();
		Loop.loading = false;
		Loop.Refresh(root);
		// The custom party's colour buttons, one per colour of the content (read by the engine's Awake).
		UICustomParty custom = Engine.Windows.CustomParty;
		custom.Colors = Lib.Colors.Select((d, i) => { UIColor c = Child(custom.gameObject, "Colors[" + i + "]").AddComponent<UIColor>(); c.Data = d; Setup(c, 1); return c; }).ToArray();
		Settle();
	}

	// What the rule cannot give, read off the code that uses the scene.
	// The fields whose object the code copies with Instantiate (Unity's prefabs): kept out of the running scene.
	static readonly HashSet<string> templates = new HashSet<string>
	{
		"UIAlerts.Element", "UICalendarElection.ElementPrefab", "UICalendarFundraise.ElementPrefab", "UICalendarPerson.PersonElement",
		"UICalendarPoll.ElementPrefab", "UICalendarSimple.Element", "UICalendarWindow.Prefabs", "UICountries.Country",
		"UICountryBudget.Model2", "UICountryHappiness.Element", "UICountryHappiness.Model2", "UICountryPopulation.Element",
		"UICountryResearch.Model2", "UICustomParty.Ideology", "UIDesktop.Background", "UIFormat.Image", "UIFormat.Line",
		"UIFormat.Text", "UIGame.Panel", "UIGame.Seat", "UILanguages.Language", "UILaw.UILawVote", "UILoadgame.Savegame",
		"UIMissions.Mission", "UINews.Added", "UINews.Changed", "UINews.Fixed", "UINews.Image", "UINews.Link", "UINews.Message",
		"UINews.Version", "UIParties.Party", "UIPartyMoney.Model2", "UIPartyRelations.Element", "UIWorldHappiness.Element",
		"UIWorldPopulation.Element", "UIWorldRank.Element"
	};

	// The lock overlays that the code only ever hides, the Remove button it only shows for a custom party, the Confirm
	// it only shows with an action and the controls it only shows where they apply (a proposal's Accept and Decline, a
	// dead person's Commemorate, a rival's proposal's Withdraw, a due law vote's votes, a disaster's Donate, Fix and Steal, a calendar page's selectors that it shows step by step): inactive.
	static readonly HashSet<string> hidden = new HashSet<string> { "UICountriesElement.Lock", "UIPartiesElement.Lock", "UIColor.Lock", "UIPartiesElement.RemoveButton", "UILaw.ConfirmObject",
		"UIMission.AcceptObject", "UIMission.DeclineObject", "UIPerson.Commemorate", "UICalendarLaw.Withdraw", "UICalendarLaw.VoteObject",
		"UICalendarEvent.DonateButton", "UICalendarEvent.FixButton", "UICalendarEvent.StealButton", "UICalendarLaw.LawObject", "UICalendarLaw.Amendment",
		"UICalendarReferendum.LawObject", "UICalendarEvent.PrepareSecond", "UICalendarInterview.Media", "UICalendarInterview.Mission", "UICalendarInterview.Party",
		"UICalendarInterview.Ideology", "UICalendarInterview.Slider", "UICalendarWindow.HelpObject", "UICalendarInterview.Cost", "UICalendarInterview.Followers",
		"UICalendarInterview.ViewPerson", "UICalendarInterview.ViewMedia", "UICalendarInterview.ViewMission", "UICalendarEvent.Party" };

	// The controls the scene wired to a method (onClick): the control (Class.Field, [i] for an array element, a UIVote
	// for its Button; a child of that name where no field holds it), the component up its parent chain whose method
	// it calls, and the argument (-1: none). A method wired here, or an override of it, is not a button of its own.
	static readonly (string control, Type owner, string method, int arg)[] wired = new[]
	{
		("UICalendarMenu.WriteButton", typeof(UICalendarWindow), "PrepareLaw", 0), ("UICalendarMenu.RemoveButton", typeof(UICalendarWindow), "PrepareLaw", 1),
		("UICalendarMenu.ConstitutionButton", typeof(UICalendarWindow), "PrepareLaw", 2), ("UICalendarMenu.Propositive", typeof(UICalendarWindow), "PrepareReferendum", 0),
		("UICalendarMenu.Abrogative", typeof(UICalendarWindow), "PrepareReferendum", 1), ("UICalendarMenu.EventButton", typeof(UICalendarWindow), "PrepareEvent", -1),
		("UICalendarMenu.InterviewButton", typeof(UICalendarWindow), "PrepareInterview", -1), ("UICalendarMenu.PollButton", typeof(UICalendarWindow), "PreparePoll", -1),
		("UICalendarEvent.DurationSlider", typeof(UICalendarEvent), "RefreshSlider", -1), ("UICalendarInterview.SliderSettings", typeof(UICalendarInterview), "RefreshSlider", -1),
	}.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { ("UICalendarLaw.Votes[" + i + "]", typeof(UICalendarLaw), "Vote", i), ("UICalendarResearch.Votes[" + i + "]", typeof(UICalendarResearch), "Vote", i) })).ToArray();

	static readonly HashSet<string> wiredMethods = wired.Select(w => Base(w.owner.GetMethod(w.method))).ToHashSet();

	static string Base(MethodInfo m) { return m.GetBaseDefinition().DeclaringType.Name + "." + m.Name; }

	// The methods that a calendar page shows by another control than their name gives (the field of the page): the
	// prepare box or the selector that holds them; the end screen's Continue is its Resume button.
	static readonly Dictionary<string, string> shows = new Dictionary<string, string>
	{
		{ "UICalendarLaw.OpenPersons", "Prepare" }, { "UICalendarLaw.OpenLaws", "LawObject" }, { "UICalendarLaw.OpenAmendments", "Amendment" },
		{ "UICalendarPoll.OpenPolls", "Prepare" }, { "UICalendarEvent.OpenEvents", "Prepare" },
		{ "UICalendarReferendum.OpenLaws", "LawObject" }, { "UICalendarInterview.OpenPersons", "Person" }, { "UICalendarInterview.OpenMedia", "Media" },
		{ "UICalendarInterview.OpenMissions", "Mission" }, { "UICalendarInterview.OpenParties", "Party" }, { "UICalendarInterview.OpenIdeologies", "Ideology" },
		{ "UIEnd.Continue", "ResumeButton" }
	};

	/// <summary>Adds to each control of c that the scene wired (once, as every copy of a prefab carries its wiring) the listener that calls its method.</summary>
	static void Wire(Component c)
	{
		foreach ((string control, Type owner, string method, int arg) in wired.Where(w => w.control.StartsWith(c.GetType().Name + ".")))
		{
			string[] name = control.Substring(c.GetType().Name.Length + 1).Split('[', ']');
			object v = c.GetType().GetField(name[0])?.GetValue(c) ?? c.transform.children.FirstOrDefault(t => t.gameObject.name == name[0])?.gameObject.GetComponent<Button>();
			if (v is Array a) v = a.GetValue(int.Parse(name[1]));
			Button b = v as Button ?? (v as UIVote)?.Button;
			Component target = null;
			for (Transform p = c.transform; p != null && target == null; p = p.parentT) target = p.gameObject.components.FirstOrDefault(owner.IsInstanceOfType);
			MethodInfo m = owner.GetMethod(method);
			if (v is Slider s && target != null && s.onValueChanged.Count == 0) s.onValueChanged.AddListener(x => m.Invoke(target, new object[0]));
			if (b == null || target == null || b.onClick.Count > 0) continue;
			b.onClick.AddListener(() => m.Invoke(target, arg < 0 ? new object[0] : new object[] { arg }));
		}
	}

	// The objects the code asks for one more component (GetComponent): one type for all, or one by index of an array.
	static readonly Dictionary<string, Type[]> carries = new Dictionary<string, Type[]>
	{
		{ "UICalendarSimple.Element", new[] { typeof(Button) } },
		{ "UICalendar.Elements", new[] { typeof(Button) } },
		{ "UIGame.Seat", new[] { typeof(Image) } },
		{ "UICountries.Country", new[] { typeof(UICountriesElement) } },
		{ "UIMissions.Mission", new[] { typeof(UIMissionsElement) } },
		{ "UIFormat.Line", new[] { typeof(HorizontalLayoutGroup) } },
		{ "UIFormat.Text", new[] { typeof(Text) } },
		{ "UIFormat.Image", new[] { typeof(Image) } },
		// the calendar pages by their uiID (UICalendarWindow.Open); 0 is the menu
		{ "UICalendarWindow.Prefabs", new[] { null, typeof(UICalendarElection), typeof(UICalendarEvent), typeof(UICalendarLaw), typeof(UICalendarPerson),
			typeof(UICalendarResearch), typeof(UICalendarInterview), typeof(UICalendarPoll), typeof(UICalendarReferendum), typeof(UICalendarFundraise) } },
	};

	// The arrays the code indexes: their length.
	static Dictionary<string, int> sizes;

	static Dictionary<string, int> Sizes() => sizes ??= new Dictionary<string, int>
	{
		{ "UIStandard.DifficultyImages", Enum.GetValues(typeof(_Difficulty._Main)).Length },
		{ "UIStandard.DifficultyValues", Enum.GetValues(typeof(_Difficulty._Main)).Length },
		{ "UICalendar.Elements", (int)typeof(_Year).GetField("WeekNumber", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) },
		{ "UICalendarLaw.Votes", 3 },
		{ "UICalendarResearch.Votes", 3 },
		{ "UICalendarResearch.Researches", 3 },
		{ "UICalendarResearch.ResearchesObject", 3 },
		{ "UICalendarPollElement.Values", 4 },
		{ "UICalendarPollElement.Sprites", 4 },
		{ "UICustomParty.IdeologyObjects", 2 },
		{ "UICustomParty.IdeologyValue", 2 },
		{ "UICustomParty.IdeologyIcon", 2 },
		{ "UIPartyMain.ideologyIcon", 2 },
		{ "UIRelationElement.Ideology", 2 },
	};

	static void Fill(Component c, int depth)
	{
		if (depth > 30) throw new InvalidOperationException("The scene nests deeper than 30 objects at " + Path(c.gameObject));
		foreach (FieldInfo f in Object.SerializedFields(c.GetType()))
		{
			Type t = f.FieldType;
			object v = f.GetValue(c);
			string key = f.DeclaringType.Name + "." + f.Name;
			carries.TryGetValue(key, out Type[] carry);
			if (t == typeof(string)) { if (v == null) f.SetValue(c, ""); continue; }
			if (t.IsArray)
			{
				if (v != null && ((Array)v).Length > 0) continue;
				int n = Sizes().TryGetValue(key, out int size) ? size : carry != null ? carry.Length : 0;
				Array a = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++)
					a.SetValue(New(c, t.GetElementType(), f.Name + "[" + i + "]", carry == null ? null : carry[carry.Length == 1 ? 0 : i], templates.Contains(key), depth), i);
				f.SetValue(c, a);
				continue;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(c, Activator.CreateInstance(t)); continue; }
			if (v == null && t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)) f.SetValue(c, Activator.CreateInstance(t, true));
			if (!typeof(Object).IsAssignableFrom(t) || (Object)v != null) continue;

			if (t == typeof(Sprite)) f.SetValue(c, new Sprite(f.Name));
			else if (t == typeof(Texture2D)) f.SetValue(c, new Texture2D(f.Name, null));
			else if (t == typeof(Font)) f.SetValue(c, new Font(f.Name));
			else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name));
			else if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && t != typeof(RectTransform))
			{
				Component found = null;
				for (Transform p = c.transform.parentT; p != null && found == null; p = p.parentT)
					found = p.gameObject.components.FirstOrDefault(x => t.IsInstanceOfType(x));
				f.SetValue(c, found ?? (t.IsAbstract ? null : New(c, t, f.Name, carry?[0], templates.Contains(key), depth)));
			}
			else if (t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform))
				f.SetValue(c, New(c, t, f.Name, carry?[0], templates.Contains(key), depth));
			if (hidden.Contains(key)) (f.GetValue(c) as GameObject ?? ((Component)f.GetValue(c)).gameObject).activeSelf = false;
		}
	}

	/// <summary>A new child of c named name, as a value of type t (GameObject, Transform or component), carrying a component.</summary>
	static object New(Component c, Type t, string name, Type carry, bool template, int depth)
	{
		GameObject g = Child(c.gameObject, name);
		g.template = template;
		if (carry != null) Setup(g.AddComponent(carry), depth + 1);
		if (t == typeof(GameObject)) return g;
		if (t == typeof(Transform) || t == typeof(RectTransform)) return g.transform;
		Component made = g.AddComponent(t);
		Setup(made, depth + 1);
		return made;
	}

	/// <summary>A component the scene creates: a game component is filled, a UI control set up as Unity's UI menu does.</summary>
	static void Setup(Component c, int depth)
	{
		if (c is Selectable s) s.targetGraphic = c.gameObject.AddComponent<Image>();
		if (c is InputField i) i.textComponent = Child(c.gameObject, "Text").AddComponent<Text>();
		if (c.GetType().Assembly == typeof(Engine).Assembly) Fill(c, depth);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name, true);
		g.transform.SetParentQuiet(parent.transform);
		RectTransform r = (RectTransform)g.transform;
		r.anchorMin = new Vector2(0F, 0F);
		r.anchorMax = new Vector2(1F, 1F);
		r.sizeDelta = new Vector2(0F, 0F);
		return g;
	}
	#endregion

	#region Frames
	public static int Settle(int cap = 2000)
	{
		int n = 0;
		do
		{
			// A download takes real time: while one is awaited, frames take real time too.
			if (Loop.routines.Any(r => !r.done && r.waitFor is WWW w && !w.isDone)) System.Threading.Thread.Sleep(5);
			Loop.Frame();
			n++;
		}
		while (n < cap && !Loop.quit && (Loop.routines.Count > 0 || Loop.pendingDestroy.Count > 0 || Loop.pendingStart.Count > 0));
		return n;
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Loop.quit; i++) Loop.Frame();
	}
	#endregion

	#region Screen
	/// <summary>The path of an object below Engine, "[i]" numbering siblings of the same name.</summary>
	static string Path(GameObject g)
	{
		List<string> parts = new List<string>();
		for (Transform t = g.transform; t != null && t.parentT != null; t = t.parentT)
		{
			string part = t.gameObject.name;
			List<Transform> same = t.parentT.children.Where(x => x.gameObject.name == part).ToList();
			if (same.Count > 1) part += "[" + same.IndexOf(t) + "]";
			parts.Insert(0, part);
		}
		return string.Join("/", parts);
	}

	static bool Live(GameObject g) { return !g.destroyed && g.activeInHierarchy && g.InScene; }

	static bool Game(Component c) { return c.GetType().Assembly == typeof(Engine).Assembly; }

	/// <summary>Whether g is below a canvas group that blocks no raycasts: nothing there can be clicked.</summary>
	static bool Blocked(GameObject g) { return g.GetComponent<CanvasGroup>()?.blocksRaycasts == false || (g.transform.parentT != null && Blocked(g.transform.parentT.gameObject)); }

	/// <summary>The active windows and overlays (UIDebug, UIDesktop) in scene order, each with the objects it shows (not those of windows inside it).</summary>
	static List<(MonoBehaviour window, List<GameObject> objects)> Windows()
	{
		List<(MonoBehaviour, List<GameObject>)> list = new List<(MonoBehaviour, List<GameObject>)>();
		void Walk(GameObject g, List<GameObject> current)
		{
			if (!Live(g)) return;
			MonoBehaviour w = (MonoBehaviour)g.GetComponent<UIWindow>() ?? (MonoBehaviour)g.GetComponent<UIDebug>() ?? g.GetComponent<UIDesktop>();
			if (w != null)
			{
				current = new List<GameObject>();
				list.Add((w, current));
			}
			current?.Add(g);
			foreach (Transform t in g.transform.children.ToList()) Walk(t.gameObject, current);
		}
		if (root != null) Walk(root, null);
		return list;
	}

	class Control
	{
		internal string Short, Full, Hint;
		internal Component Owner;
		internal MethodInfo Method;
		internal FieldInfo Field;
		internal Button Button;
		internal bool Input, Disabled;
	}

	static readonly HashSet<string> messages = new HashSet<string> { "Awake", "Start", "Update", "OnEnable", "OnDisable", "OnDestroy" };
	static readonly Type[] arguments = { typeof(int), typeof(float), typeof(bool), typeof(string), typeof(Toggle) };

	static List<Control> Controls(List<GameObject> objects)
	{
		List<Control> list = new List<Control>();
		foreach (GameObject g in objects)
			foreach (Component c in g.components.ToList())
			{
				if (!Game(c) || (c is Behaviour b && !b.enabled) || Blocked(g)) continue;
				Wire(c);
				string hint = g.GetComponent<UIWindow>() == null ? Texts(new List<GameObject> { g }.Concat(Below(g)).ToList()).FirstOrDefault() : null;
				HashSet<string> seen = new HashSet<string>();
				for (Type t = c.GetType(); t != null && t.Assembly == typeof(Engine).Assembly; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] p = m.GetParameters();
						if (m.IsSpecialName || m.IsGenericMethod || m.ReturnType != typeof(void) || messages.Contains(m.Name) || p.Length > 1) continue;
						if (p.Length == 1 && !arguments.Contains(p[0].ParameterType) && !typeof(Component).IsAssignableFrom(p[0].ParameterType)) continue;
						if (!seen.Add(m.Name) || wiredMethods.Contains(Base(m))) continue;
						Object gate = Gate(c, m);
						if (gate is GameObject o ? !Live(o) : gate is Selectable gb && (!Live(gb.gameObject) || !gb.enabled || gb.targetGraphic?.enabled == false || gb.targetGraphic?.raycastTarget == false)) continue;
						list.Add(new Control { Owner = c, Method = m, Short = c.GetType().Name + "." + m.Name, Hint = hint, Disabled = gate is Selectable d && !d.interactable });
					}
				foreach (FieldInfo f in Object.SerializedFields(c.GetType()))
				{
					Object v = Target(c, f);
					if (v == null || !(v is Selectable s) || !Live(s.gameObject) || !s.enabled) continue;
					if (v is Button button && button.onClick.Count > 0)
						list.Add(new Control { Owner = c, Button = button, Short = c.GetType().Name + "." + f.Name, Hint = hint, Disabled = !button.interactable });
					else if (v is Toggle || v is Slider || v is InputField)
						list.Add(new Control { Owner = c, Field = f, Short = c.GetType().Name + "." + f.Name, Input = true });
				}
				foreach (Transform t in g.transform.children)
					if (t.gameObject.GetComponent<Button>() is Button own && Live(t.gameObject) && own.enabled && own.onClick.Count > 0 && !Object.SerializedFields(c.GetType()).Any(f => ReferenceEquals(f.GetValue(c), own)))
						list.Add(new Control { Owner = c, Button = own, Short = c.GetType().Name + "." + t.gameObject.name, Hint = hint, Disabled = !own.interactable });
			}
		return list;
	}

	/// <summary>The Button or GameObject field of c that shows the button of method m: the same name but for
	/// "Button" (Hint, HintButton, ButtonHint), else the only field whose name begins the other (Loadgame, ButtonLoad;
	/// ButtonObject for Button), else the Button on c's own object. A method taking a Toggle is shown by its toggle;
	/// the tutorial's buttons by the page or the choice that holds them.</summary>
	static Object Gate(Component c, MethodInfo m)
	{
		if (c is UITutorial t) return m.Name == "StartTutorial" || m.Name == "SkipTutorial" ? t.Selection : t.Transform.gameObject;
		if (shows.TryGetValue(c.GetType().Name + "." + m.Name, out string shown)) return c.GetType().GetField(shown).GetValue(c) as Object;
		if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(Toggle)) return ToggleFor(c, m);
		string Bare(string n) { return n.Replace("Button", "").ToLowerInvariant(); }
		string name = Bare(m.Name);
		List<FieldInfo> fields = Object.SerializedFields(c.GetType()).Where(f => f.FieldType == typeof(Button) || f.FieldType == typeof(GameObject)).ToList();
		List<FieldInfo> found = name.Length == 0 ? fields.Where(f => f.Name.StartsWith(m.Name)).ToList() : fields.Where(f => Bare(f.Name) == name).ToList();
		if (found.Count == 0 && name.Length > 0) found = fields.Where(f => Bare(f.Name).Length > 0 && (Bare(f.Name).StartsWith(name) || name.StartsWith(Bare(f.Name)))).ToList();
		return found.Count == 1 ? found[0].GetValue(c) as Object : c.GetComponent<Button>();
	}

	static IEnumerable<GameObject> Below(GameObject g)
	{
		foreach (Transform t in g.transform.children)
			if (Live(t.gameObject))
			{
				yield return t.gameObject;
				foreach (GameObject x in Below(t.gameObject)) yield return x;
			}
	}

	static IEnumerable<string> Texts(List<GameObject> objects)
	{
		foreach (GameObject g in objects)
			if (Live(g))
				foreach (Component c in g.components)
					if (c is Text t && t.enabled && t.text.Trim().Length > 0) yield return t.text.Trim().Replace("\r", "").Replace("\n", " / ");
	}

	static List<Control> AllControls()
	{
		List<Control> all = Windows().SelectMany(w => Controls(w.objects)).ToList();
		foreach (Control c in all)
			c.Full = all.Count(x => x.Short == c.Short) > 1 ? Path(c.Owner.gameObject) + ":" + c.Short : c.Short;
		return all;
	}

	public static IReadOnlyList<string> Buttons()
	{
		return AllControls().Select(x => x.Full).ToList();
	}

	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		List<Control> all = AllControls();
		foreach ((MonoBehaviour window, List<GameObject> objects) in Windows())
		{
			s.AppendLine("== " + Path(window.gameObject) + " (" + window.GetType().Name + ")");
			foreach (string t in Texts(objects)) s.AppendLine("  \"" + t + "\"");
			foreach (Control c in all.Where(x => objects.Contains(x.Owner.gameObject)))
			{
				if (c.Input) s.AppendLine("  [" + c.Full + " = " + Value(c) + "]");
				else s.AppendLine("  > " + c.Full + Parameter(c) + (c.Disabled ? " (disabled)" : "") + (c.Hint != null ? "   -- " + c.Hint : ""));
			}
		}
		return s.ToString();
	}

	static string Parameter(Control c)
	{
		if (c.Method == null || c.Method.GetParameters().Length == 0) return "";
		ParameterInfo p = c.Method.GetParameters()[0];
		return " <" + (p.ParameterType == typeof(Toggle) ? "on|off" : p.ParameterType.Name.ToLowerInvariant()) + ">";
	}

	/// <summary>The value of field f of c; for a Text that an input field shows, that input field.</summary>
	static Object Target(Component c, FieldInfo f)
	{
		Object v = f.GetValue(c) as Object;
		return v is Text t && t.GetComponent<InputField>() != null ? t.GetComponent<InputField>() : v;
	}

	static string Value(Control c)
	{
		switch (Target(c.Owner, c.Field))
		{
			case Toggle t: return t.isOn ? "on" : "off";
			case Slider s: return s.value.ToString(CultureInfo.InvariantCulture) + " (" + s.minValue.ToString(CultureInfo.InvariantCulture) + ".." + s.maxValue.ToString(CultureInfo.InvariantCulture) + ")";
			case InputField i: return "\"" + i.text + "\"";
		}
		return "";
	}
	#endregion

	#region Press
	public static void Press(string line)
	{
		line = line.Trim();
		List<Control> all = AllControls();
		int eq = line.IndexOf('=');
		Control input = eq > 0 ? Find(all.Where(x => x.Input), line.Substring(0, eq).Trim(), false) : null;
		if (input != null)
		{
			Set(input, line.Substring(eq + 1).Trim());
		}
		else
		{
			int space = line.IndexOfAny(new[] { ' ', '\t' });
			if (Find(all.Where(x => !x.Input), line, false) != null) space = -1;
			string name = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? null : line.Substring(space + 1).Trim();
			Control c = Find(all.Where(x => !x.Input), name, true);
			if (c.Disabled) throw new ArgumentException(c.Full + " is disabled.");
			try
			{
				if (c.Button != null) c.Button.onClick.Invoke();
				else c.Method.Invoke(c.Owner, Arguments(c, arg));
			}
			catch (Exception e) when (!(e is ArgumentException)) { Loop.Exception(e); }
		}
		Settle();
	}

	static Control Find(IEnumerable<Control> controls, string name, bool required)
	{
		List<Control> found = controls.Where(x => x.Full == name).ToList();
		if (found.Count == 0) found = controls.Where(x => x.Short == name).ToList();
		if (found.Count == 0) found = controls.Where(x => x.Full.EndsWith(name) && name.Contains(':')).ToList();
		if (found.Count == 1) return found[0];
		if (!required && found.Count == 0) return null;
		if (found.Count == 0) throw new ArgumentException("No button " + name + " on the screen.");
		throw new ArgumentException("Button " + name + " is ambiguous: " + string.Join(", ", found.Select(x => x.Full)));
	}

	static object[] Arguments(Control c, string arg)
	{
		ParameterInfo[] p = c.Method.GetParameters();
		if (p.Length == 0) return new object[0];
		Type t = p[0].ParameterType;
		if (t == typeof(Toggle))
		{
			Toggle toggle = ToggleFor(c.Owner, c.Method);
			if (toggle == null) throw new ArgumentException(c.Full + ": no toggle of " + c.Owner.GetType().Name + " matches.");
			toggle.isOn = arg == null ? !toggle.isOn : Bool(arg);
			return new object[] { toggle };
		}
		if (arg == null) throw new ArgumentException(c.Full + " takes a " + t.Name.ToLowerInvariant() + ".");
		if (typeof(Component).IsAssignableFrom(t))
		{
			FieldInfo f = Object.SerializedFields(c.Owner.GetType()).FirstOrDefault(x => x.Name == arg && t.IsAssignableFrom(x.FieldType));
			if (f == null) throw new ArgumentException(c.Full + " takes the name of a " + t.Name + " field of " + c.Owner.GetType().Name + ", not " + arg + ".");
			return new object[] { f.GetValue(c.Owner) };
		}
		try
		{
			if (t == typeof(int)) return new object[] { int.Parse(arg, CultureInfo.InvariantCulture) };
			if (t == typeof(float)) return new object[] { float.Parse(arg, CultureInfo.InvariantCulture) };
			if (t == typeof(bool)) return new object[] { Bool(arg) };
		}
		catch (FormatException) { throw new ArgumentException(c.Full + " takes a " + t.Name.ToLowerInvariant() + ", not " + arg + "."); }
		return new object[] { arg };
	}

	static bool Bool(string arg)
	{
		switch (arg.ToLowerInvariant())
		{
			case "on": case "true": return true;
			case "off": case "false": return false;
		}
		throw new ArgumentException("Expected on or off, not " + arg + ".");
	}

	/// <summary>The component's Toggle field named like the method (HintToggle for Hint), else its only Toggle.</summary>
	static Toggle ToggleFor(Component owner, MethodInfo method)
	{
		List<FieldInfo> toggles = Object.SerializedFields(owner.GetType()).Where(f => f.FieldType == typeof(Toggle) && (Toggle)f.GetValue(owner) != null).ToList();
		FieldInfo named = toggles.FirstOrDefault(f =>
		{
			string n = f.Name.EndsWith("Toggle") ? f.Name.Substring(0, f.Name.Length - 6) : f.Name;
			return n.Length > 0 && (method.Name.Contains(n) || n.Contains(method.Name));
		});
		if (named == null && toggles.Count == 1) named = toggles[0];
		return (Toggle)named?.GetValue(owner);
	}

	static void Set(Control c, string value)
	{
		switch (Target(c.Owner, c.Field))
		{
			case Toggle t: t.isOn = Bool(value); break;
			case Slider s:
				if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) throw new ArgumentException(c.Full + " takes a number, not " + value + ".");
				s.value = f;
				break;
			case InputField i:
				if (focused != null) focused.focused = false;
				focused = i;
				i.focused = true;
				i.text = value;
				break;
		}
	}
	#endregion
}
