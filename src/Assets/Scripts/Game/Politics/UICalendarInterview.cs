/*
 * A calendar page for interviews whose behaviour depends on its page ID. Page 1 lets the player
 * pick a party member and a media outlet, shows the price, and Confirm books and pays for the
 * interview. Page 2 shows a booked interview, lets the player pick a mission plus a party,
 * ideology or slider value depending on the mission, and ConfirmMission applies it. Pages 3 and 4
 * only display the interview's member, media and, on page 4, its mission. The Open methods spawn
 * list windows whose element callbacks store the pick in a prepare field, move the element into
 * its box and call Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

namespace Politics
{
	public class UICalendarInterview : UICalendarPage
	{
		/// <summary>
		/// Selections made on this page. They are kept out of Unity serialization, so they start as
		/// null on every new instance.
		/// </summary>
		[NonSerialized]
		internal _Interview Interview = null;
		[NonSerialized]
		internal _MediaData prepareMedia = null;
		[NonSerialized]
		internal _Person preparePerson = null;
		[NonSerialized]
		internal _Mission prepareMission = null;
		[NonSerialized]
		internal _Party prepareParty = null;
		[NonSerialized]
		internal _Ideology prepareIdeology = null;
		/// <summary>
		/// Scene references wired in the inspector. Each Box transform holds the chosen element as
		/// its first child, which is what the selection callbacks destroy when a choice is
		/// replaced.
		/// </summary>
		public Text Title;
		public Text MemberName;
		public Transform MemberBox;
		public Text MediaName;
		public Transform MediaBox;
		public Text MissionName;
		public Transform MissionBox;
		public Text PartyName;
		public Transform PartyBox;
		public Text IdeologyName;
		public Transform IdeologyBox;
		public GameObject Person;
		public GameObject Media;
		public GameObject Cost;
		public GameObject Followers;
		public GameObject Mission;
		public GameObject Party;
		public GameObject Ideology;
		public GameObject Slider;
		public Slider SliderSettings;
		public Text SliderName;
		public Text SliderValue;
		public Image SliderIcon;
		public Text FollowersName;
		public Text FollowersValue;
		public GameObject ViewPerson;
		public Text ViewPersonName;
		public Image ViewPersonIcon;
		public GameObject ViewMedia;
		public Text ViewMediaName;
		public Image ViewMediaIcon;
		public GameObject ViewMission;
		public Text ViewMissionName;
		public Image ViewMissionIcon;
		public Text CostName;
		public Text CostValue;
		/// <summary>
		/// These three list windows are kept in fields so the element callbacks can close them; the
		/// party and ideology lists use locals instead.
		/// </summary>
		internal UIList personList;
		internal UIList mediaList;
		internal UIList missionList;
		/// <summary>
		/// Must run before Refresh or RefreshLanguage, because pages 2 to 4 dereference Interview.
		/// Only page 1 shows the member picker.
		/// </summary>
		internal void Initialize(_Interview interview)
		{
			Interview = interview;
			switch(ID){
				case 1:
					Person.SetActive(true);
					break;
				default:
					Person.SetActive(false);
					break;
			}
			Refresh();
			RefreshLanguage();
		}
		/// <summary>
		/// On page 1 controls are only switched on, never off. Media appears once a member is
		/// chosen, and the cost appears once media is chosen.
		/// </summary>
		internal override void Refresh()
		{
			Window.SetTutorial(6);
			switch(ID){
				case 1:
					if(preparePerson != null) Media.SetActive(true);
					if(prepareMedia != null)
					{
						Cost.SetActive(true);
						CostValue.text = _Interview.Price(prepareMedia, preparePerson, Window.Week.Turn).ToString();
					}
					break;
				case 2:
					Followers.SetActive(true);
					FollowersValue.text = Interview.Followers.Count.ToString();
					ViewMedia.SetActive(true);
					ViewMediaName.text = Interview.Media.NameDisplay;
					ViewMediaIcon.sprite = Interview.Media.Sprite;
					Mission.SetActive(true);
					// Page 2 hands its own check and confirm methods to the calendar, so the
					// shared confirm action waits for a valid mission choice.
					Window.Calendar.SelectedRequirements = RequirementsMission;
					Window.Calendar.SelectedConfirm = ConfirmMission;
					if(prepareMission != null)
					{
						// Hide every mission-dependent control first and re-enable only what the
						// current mission needs, so switching missions leaves no stale controls.
						Party.SetActive(false);
						Slider.SetActive(false);
						Ideology.SetActive(false);
						switch(prepareMission.ID){
							case 3:
								Slider.SetActive(true);
								SliderIcon.sprite = UI.Sprite(1, 0);
								SliderName.text = Language.System.Budget;
								// The slider range is measured from the budget without event
								// effects. With Budget 500 and BudgetEvents 100, Offset is 400,
								// the range is 420 to 500 in steps of 20, and the slider starts at
								// 420.
								prepareMission.Settings.Icon = new _Icon(1, 0);
								prepareMission.Settings.Offset = Instance.Country.Budget - Instance.Country.BudgetEvents;
								prepareMission.Settings.Step = 20;
								prepareMission.Settings.Min = prepareMission.Settings.Offset + 20;
								prepareMission.Settings.Max = prepareMission.Settings.Offset + 100;
								SliderSettings.minValue = prepareMission.Settings.Min;
								SliderSettings.maxValue = prepareMission.Settings.Max;
								SliderSettings.value = SliderSettings.minValue;
								RefreshSlider();
								break;
							case 4:
								Slider.SetActive(true);
								SliderIcon.sprite = UI.Sprite(2, 0);
								SliderName.text = Language.System.Happiness;
								prepareMission.Settings.Icon = new _Icon(2, 0);
								// Same scheme for happiness with steps of 1. An Offset of 10 gives
								// a range of 11 to 15.
								prepareMission.Settings.Offset = Instance.Country.Happiness - Instance.Country.HappinessEvents;
								prepareMission.Settings.Step = 1;
								prepareMission.Settings.Min = prepareMission.Settings.Offset + 1;
								prepareMission.Settings.Max = prepareMission.Settings.Offset + 5;
								SliderSettings.minValue = prepareMission.Settings.Min;
								SliderSettings.maxValue = prepareMission.Settings.Max;
								SliderSettings.value = SliderSettings.minValue;
								RefreshSlider();
								break;
							// Missions 15 and 2 need a target party and missions 19 and 20 a
							// target ideology, matching the cases in RequirementsMission.
							case 15:
							case 2:
								Party.SetActive(true);
								break;
							case 19:
							case 20:
								Ideology.SetActive(true);
								break;
						}
					}
					break;
				case 4:
					// Page 4 shows the finished interview, with the member icon taken from the
					// party colour set for the member's sex.
					Window.SetPosition(-200);
					Followers.SetActive(true);
					FollowersValue.text = Interview.Followers.Count.ToString();
					ViewMedia.SetActive(true);
					ViewMediaName.text = Interview.Media.NameDisplay;
					ViewMediaIcon.sprite = Interview.Media.Sprite;
					ViewMission.SetActive(true);
					// Missions 3 and 4 carry a chosen amount, so their label uses the second
					// language element with Settings.Value appended. Every other mission uses the
					// first element.
					switch(Interview.Mission.ID){
						case 3:
						case 4:
							ViewMissionName.text = UIFormat.Remove(Language.Missions[Interview.Mission.ID].Elements[1]) + Interview.Mission.Settings.Value.ToString();
							break;
						default:
							ViewMissionName.text = UIFormat.Remove(Language.Missions[Interview.Mission.ID].Elements[0]);
							break;
					}
					ViewMissionIcon.sprite = UIMission.Sprite(Interview.Mission);
					ViewPerson.SetActive(true);
					ViewPersonName.text = Interview.Member.Name;
					// For any sex other than Man or Woman the icon is left unchanged.
					switch(Interview.Member.Sex){
						case _Person._Sex.Man:
							ViewPersonIcon.sprite = Interview.Member.Party.ColorData.Man;
							break;
						case _Person._Sex.Woman:
							ViewPersonIcon.sprite = Interview.Member.Party.ColorData.Woman;
							break;
					}
					break;
				case 3:
					Window.SetPosition(-300);
					ViewPerson.SetActive(true);
					ViewMedia.SetActive(true);
					ViewPersonIcon.sprite = Interview.Member.Sprite;
					ViewPersonName.text = Interview.Member.Name;
					ViewMediaName.text = Interview.Media.NameDisplay;
					ViewMediaIcon.sprite = Interview.Media.Sprite;
					break;
			}
			// Runs after every page update, so turn-wide state reflects the latest selections.
			Window.Calendar.Game.RefreshTurn();
		}
		internal override void RefreshLanguage()
		{
			switch(ID){
				case 1:
					Title.text = Language.Description.NewInterview;
					CostName.text = Language.System.Cost;
					break;
				default:
					MissionName.text = Language.System.Action;
					PartyName.text = Language.System.Party;
					IdeologyName.text = Language.System.Ideology;
					FollowersName.text = Language.System.Followers;
					Title.text = Language.System.Interview;
					break;
			}
			// The member and media labels are shared by every page.
			MemberName.text = Language.System.Member;
			MediaName.text = Language.System.Media;
		}
		public void RefreshSlider()
		{
			// Needs prepareMission set, as Refresh ensures before calling it. The rounded slider
			// value is reduced by Difference modulo Step; for example, with Step 20 and Difference
			// 30 it drops by 10.
			prepareMission.Settings.Value = _Math.Round(SliderSettings.value);
			prepareMission.Settings.Value -= (prepareMission.Settings.Difference % prepareMission.Settings.Step);
			SliderValue.text = prepareMission.Settings.Value.ToString();
			Window.Calendar.Game.RefreshTurn();
		}
		/// <summary>
		/// Members with Busy above zero are listed but disabled. Clicking another member destroys
		/// the previous pick in MemberBox and reparents the clicked element itself into the box,
		/// with its raycast turned off so it no longer reacts to clicks.
		/// </summary>
		public void OpenPersons()
		{
			personList = Instantiate(Lib.Prefab.List, Window.Transform, false);
			Window.Windows.Add(personList);
			personList.Open(Window);
			foreach(_Person x in Instance.Party.Members){
				UIPersonElement element = Instantiate(Lib.Prefab.PersonBox, personList.Directory, false);
				element.Person = x;
				element.RefreshStart();
				if(element.Person.Busy > 0){
					element.Button.targetGraphic.color = UI.DisabledColor;
					element.Button.interactable = false;
				} else {
					element.Action = () => {
						if(preparePerson != null)
						{
							Destroy(MemberBox.GetChild(0).gameObject);
						}
						preparePerson = element.Person;
						element.transform.SetParent(MemberBox, false);
						element.Button.targetGraphic.raycastTarget = false;
						Refresh();
						personList.Close();
					};
				}
			}
		}
		public void OpenMedia()
		{
			mediaList = Instantiate(Lib.Prefab.List, Window.Transform, false);
			Window.Windows.Add(mediaList);
			mediaList.Open(Window);
			// Outlets are listed richest first, by Money descending.
			foreach(_MediaData x in Instance.Country.Media.OrderByDescending(x => x.Money))
			{
				UIMediaBox box = Instantiate(Lib.Prefab.MediaBox, mediaList.Directory, false);
				box.Media = x;
				box.RefreshStart();
				box.Action = () => {
					if(prepareMedia != null)
					{
						Destroy(MediaBox.GetChild(0).gameObject);
					}
					prepareMedia = box.Media;
					box.transform.SetParent(MediaBox, false);
					box.Button.targetGraphic.raycastTarget = false;
					Refresh();
					mediaList.Close();
				};
			}
		}
		public void OpenMissions()
		{
			missionList = Instantiate(Lib.Prefab.List, Window.Transform, false);
			Window.Windows.Add(missionList);
			missionList.Open(Window);
			// Each available mission gets fresh settings before it is shown, so slider values and
			// targets from earlier picks do not carry over. Unlisted missions are shown disabled.
			foreach(_Mission x in _Mission.GetAvailable().OrderBy(x => x.Data.Type))
			{
				UIMissionBox box = Instantiate(Lib.Prefab.MissionBox, missionList.Directory, false);
				box.Mission = x;
				box.Mode = 1;
				box.Mission.Settings = new _ElementSettings();
				box.RefreshStart();
				if(!box.Mission.Listed){
					box.Button.targetGraphic.color = UI.DisabledColor;
					box.Button.interactable = false;
				} else {
					box.Action = () => {
						// The party and ideology picks were written into the old mission's
						// Settings.Data, so replacing the mission also discards them.
						if(prepareMission != null)
						{
							Destroy(MissionBox.GetChild(0).gameObject);
							if(prepareParty != null)
							{
								Destroy(PartyBox.GetChild(0).gameObject);
								prepareParty = null;
							}
							if(prepareIdeology != null)
							{
								Destroy(IdeologyBox.GetChild(0).gameObject);
								prepareIdeology = null;
							}
						}
						prepareMission = box.Mission;
						box.transform.SetParent(MissionBox, false);
						box.Button.targetGraphic.raycastTarget = false;
						Refresh();
						missionList.Close();
					};
				}
			}
		}
		public void OpenParties()
		{
			var list = Instantiate(Lib.Prefab.List, Window.Transform, false);
			Window.Windows.Add(list);
			list.Open(Window);
			foreach(_Party x in Instance.Party.Competitors)
			{
				UIPartyBox pbox = Instantiate(Lib.Prefab.PartyBox, list.Directory, false);
				pbox.Party = x;
				pbox.RefreshStart();
				// The previous party ID is removed from Settings.Data before the new one is added,
				// so this page leaves at most one party ID there.
				pbox.Action = () => {
					if(prepareParty != null)
					{
						Destroy(PartyBox.GetChild(0).gameObject);
						prepareMission.Settings.Data.Remove(prepareParty.ID);
					}
					prepareParty = pbox.Party;
					prepareMission.Settings.Data.Add(prepareParty.ID);
					pbox.transform.SetParent(PartyBox, false);
					pbox.Button.targetGraphic.raycastTarget = false;
					Refresh();
					list.Close();
				};
			}
		}
		public void OpenIdeologies()
		{
			var list = Instantiate(Lib.Prefab.List, Window.Transform, false);
			Window.Windows.Add(list);
			list.Open(Window);
			foreach(_Ideology x in Instance.Country.Ideologies)
			{
				UIIdeologyBox ibox = Instantiate(Lib.Prefab.IdeologyBox, list.Directory, false);
				ibox.Ideology = x;
				ibox.RefreshStart();
				// Same replacement as for parties, applied to the ideology ID in Settings.Data.
				ibox.Action = () => {
					if(prepareIdeology != null)
					{
						Destroy(IdeologyBox.GetChild(0).gameObject);
						prepareMission.Settings.Data.Remove(prepareIdeology.ID);
					}
					prepareIdeology = ibox.Ideology;
					prepareMission.Settings.Data.Add(prepareIdeology.ID);
					ibox.transform.SetParent(IdeologyBox, false);
					ibox.Button.targetGraphic.raycastTarget = false;
					Refresh();
					list.Close();
				};
			}
		}
		/// <summary>
		/// Page 1's gate: both a member and media must be picked, and the party must afford the
		/// price for the week's turn that Confirm will charge.
		/// </summary>
		internal bool Requirements()
		{
			if(prepareMedia != null && preparePerson != null && Instance.Party.Money >= _Interview.Price(prepareMedia, preparePerson, Window.Week.Turn))
			{
				return(true);
			}
			return(false);
		}
		/// <summary>
		/// With no mission chosen this returns false. Missions needing a target return true only
		/// once it is picked, and all other missions return true at once.
		/// </summary>
		internal bool RequirementsMission()
		{
			if(prepareMission != null)
			{
				switch(prepareMission.ID){
					case 15:
					case 2:
						if(prepareParty != null) return(true);
						break;
					case 19:
					case 20:
						if(prepareIdeology != null) return(true);
						break;
					default:
						return(true);
				}
			}
			return(false);
		}
		/// <summary>
		/// Books the interview on the week's turn in Replace mode, then charges the same price
		/// Requirements checked, closes the window and autosaves.
		/// </summary>
		internal void Confirm()
		{
			Interview = new _Interview(prepareMedia, preparePerson);
			Instance.Country.Calendar.Add(Interview, Window.Week.Turn, _Calendar.Mode.Replace);
			Interview.Expenditure = _Interview.Price(prepareMedia, preparePerson, Window.Week.Turn);
			Instance.Party.RemoveMoney(Interview.Expenditure);
			Window.Close();
			Instance.Save(Instance._Type.Auto);
			preparePerson.Refresh();
		}
		internal void ConfirmMission()
		{
			// Growth is CalcVoters scaled by three times the share of adults who follow the
			// outlet. A CalcVoters of 0.5 with 200 followers among 1000 adults gives 0.3, queued
			// as 0.24 and 0.06.
			Interview.Checked = true;
			Interview.Mission = prepareMission;
			Interview.Mission.turnStarted = Instance.Turn;
			float growth = _Mission.CalcVoters(Interview.Mission);
			growth *= (float)Interview.Followers.Count / (float)Instance.Country.Adults.Count * 3f;
			Instance.Party.AddVotersQueue(0.8f, new float[]{growth * 0.8f, growth * 0.2f});
			Interview.Mission.Voters = growth;
			_Mission.Add(prepareMission, false);
			Interview.Member.Popularity.AddPoints(_Random.Range(2, 4));
			// The member is marked free again once the mission is applied.
			Interview.Member.Busy = 0;
			Window.Close();
			// Refreshes the calendar's simple view for this week before the autosave, so the save
			// follows the updated mission and voter queue.
			Window.Calendar.Simple.Refresh(Window.Week.ID);
			Instance.Save(Instance._Type.Auto);
			Interview.Member.Refresh();
		}
	}
}
