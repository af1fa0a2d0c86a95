using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	/// <summary>
	/// Calendario referendum.
	/// </summary>
	public class UICalendarReferendum : UICalendarPage
	{
		/// <summary>
		/// Referendum.
		/// </summary>
		[NonSerialized] public _Referendum Element;
		/// <summary>
		/// Ley a preparar para el referendum.
		/// </summary>
		[NonSerialized] internal _Law prepareLaw;
		/// <summary>
		/// Interfaz de lista.
		/// </summary>
		[NonSerialized] UIList uiList;
		/// <summary>
		/// Interfaz de ley.
		/// </summary>
		[NonSerialized] UILaw uiLaw;
		/// <summary>
		/// Interfaz de votos a favor.
		/// </summary>
		public UIBar Yes;
		/// <summary>
		/// Interfaz de votos en contra.
		/// </summary>
		public UIBar No;
		/// <summary>
		/// Icono.
		/// </summary>
		public Image Icon;
		/// <summary>
		/// Título principal.
		/// </summary>
		public Text Title;
		/// <summary>
		/// Nombre de la ley.
		/// </summary>
		public Text LawName;
		/// <summary>
		/// Lugar donde aparecerá la ley.
		/// </summary>
		public Transform LawBox;
		/// <summary>
		/// Objeto que contiene los apartados de la ley.
		/// </summary>
		public GameObject LawObject;
		/// <summary>
		/// Objeto que contiene los textos de los costes.
		/// </summary>
		public GameObject Cost;
		/// <summary>
		/// Texto con el nombre del apartado de costes.
		/// </summary>
		public Text CostName;
		/// <summary>
		/// Texto del coste en dinero.
		/// </summary>
		public Text CostMoney;
		/// <summary>
		/// Texto del presuspuesto.
		/// </summary>
		public Text CostBudget;
		/// <summary>
		/// Texto del número de turnos.
		/// </summary>
		public Text CostTime;
		/// <summary>
		/// Objeto que contiene el texto del coste en dinero.
		/// </summary>
		public GameObject CostMoneyObject;
		/// <summary>
		/// Objeto que contiene el texto del presupuesto.
		/// </summary>
		public GameObject CostBudgetObject;
		/// <summary>
		/// Objeto que contiene el texto del número de turnos.
		/// </summary>
		public GameObject CostTimeObject;
		/// <summary>
		/// Objeto que contiene a las opciones de votos a favor y en contra.
		/// </summary>
		public GameObject VoteObject;
		/// <summary>
		/// Objeto de la participación.
		/// </summary>
		public GameObject Turnout;
		/// <summary>
		/// Texto del número de votantes.
		/// </summary>
		public Text TurnoutValue;
		/// <summary>
		/// Texto del porcentaje de participación.
		/// </summary>
		public Text TurnoutPercentage;
		/// <summary>
		/// Descripción de la opción no del referendum.
		/// </summary>
		public Text NoDescription;
		/// <summary>
		/// Descripción de la opción sí del referendum.
		/// </summary>
		public Text YesDescription;
		/// <summary>
		/// Lugar donde aparecerá la LawBox.
		/// </summary>
		public Transform Vertical;
		/// <summary>
		///	LawBox de la ley para visualizar los votantes y demás datos.
		/// </summary>
		[NonSerialized] internal UILawBox Law;
		/// <summary>
		/// Coste de retirar el referendum, según las semanas que faltan.
		/// </summary>
		internal int CostWithdraw
		{
			get 
			{
				// The cost is 110 minus 10 per week between the calendar's current week and this
				// window's week, never below 20. For example, 3 weeks away costs 80, 9 or more
				// weeks costs 20, and the same week costs 110.
				return Mathf.Max(20, 110 - _Week.Distance(Instance.Country.Calendar.Week, Window.Week) * 10);
			}
		}
		/// <summary>
		/// Inicilaizador de la ventana.
		/// </summary>
		/// <param name="element">Elemento referendum.</param>
		internal void Initialize(_Referendum element)
		{
			Element = element;
			Window.SetPosition(-200);
			//Icono del referendum
			Icon.sprite = Element.Icon.Sprite;
			switch (ID)
			{
				case 1: //Preparación del referendum
					// Only the preparation page shows a mode-specific tutorial; both results pages
					// share tutorial 35.
					switch (Element.Mode)
					{
						case _Law._Mode.Write: //Crear ley
							Window.SetTutorial(17);
							break;
						case _Law._Mode.Remove: //Borrar ley
							Window.SetTutorial(18);
							break;
						case _Law._Mode.Change: //Cambiar ley
							Window.SetTutorial(32);
							break;
					}
					break;
				case 2: //Viendo resultados
				case 4:
					Window.SetTutorial(35);
					VoteObject.SetActive(true);
					//Si no tengo una ley, se crea el box para mostrar la ley
					if (Law == null)
						Law = Instantiate(Lib.Prefab.LawBox, Vertical, false);
					//Se asigna la ley y se inicializa
					Law.Law = Element.Law;
					Law.Initialize(Window);
					break;
				case 3:
					VoteObject.SetActive(false);
					if (Law == null)
						Law = Instantiate(Lib.Prefab.LawBox, Vertical, false);
					Law.Law = Element.Law;
					Law.Initialize(Window);
					break;
			}
			// Refresh and RefreshLanguage run after Element is set, because both read it.
			Refresh();
			RefreshLanguage();
		}
		/// <summary>
		/// Actualizador de los campos.
		/// </summary>
		internal override void Refresh()
		{
			switch (ID)
			{
				case 1: //Preparación del referendum
					LawObject.SetActive(true);
					// Costs stay hidden until a law is chosen.
					if (prepareLaw != null)
					{
						Cost.SetActive(true); //Muestra los costes
						CostMoney.text = 20.ToString(); //20 siempre
						CostBudget.text = prepareLaw.CostBudget.ToString();
						CostMoneyObject.SetActive(true);
						CostBudgetObject.SetActive(true);
						//Dependiendo de si es un referendum de crear una ley o de borrar una ley
						switch (Element.Mode)
						{
							case _Law._Mode.Write: //Crear ley
								CostTimeObject.SetActive(true);
								// A turn cost of zero or less is shown as "-".
								CostTime.text = prepareLaw.CostTurns > 0 ? prepareLaw.CostTurns.ToString() : "-";
								break;
							// Remove mode, like Change mode, shows no turn cost.
							case _Law._Mode.Remove: //Borrar ley
								break;
						}
					}
					break;
				case 2: //Viendo resultados
					//Muestra la participación
					Turnout.SetActive(true);
					// Page 2 shows the display values. For example, displayTurnout 4500 out of
					// Suffrage 10000 shows "45.0%".
					TurnoutValue.text = Element.displayTurnout.ToString("F0");
					TurnoutPercentage.text = (Element.displayTurnout /  Element.Suffrage * 100).ToString("F1") + "%";
					int height = 200;
					//Máximo entre votos a favor y en contra
					float max = Element.Yes >= Element.No ? Element.Yes : Element.No;
					float totalDisplay = Element.Yes + Element.No;
					Yes.Set(Element.displayVotes[0] / max * height); Yes.Value.text = Element.displayVotes[0].ToString("F0"); Yes.Percentage.text = (Element.displayVotes[0] / totalDisplay * 100).ToString("F1") + "%";
					No.Set(Element.displayVotes[1] / max * height); No.Value.text = Element.displayVotes[1].ToString("F0"); No.Percentage.text = (Element.displayVotes[1] / totalDisplay * 100).ToString("F1") + "%";
					break;
				// Page 4 shows the final counts directly, using the percentages the referendum
				// already holds.
				case 4:
					Turnout.SetActive(true);
					TurnoutValue.text = Element.Turnout.ToString("F0");
					TurnoutPercentage.text = ((float)Element.Turnout / (float)Element.Suffrage * 100).ToString("F1") + "%";
					int height2 = 200;
					float max2 = Element.Yes >= Element.No ? Element.Yes : Element.No;
					Yes.Set(Element.Yes / max2 * height2); Yes.Value.text = Element.Yes.ToString(); Yes.Percentage.text = Element.YesPercentage.ToString("F1") + "%";
					No.Set(Element.No / max2 * height2); No.Value.text = Element.No.ToString(); No.Percentage.text = Element.NoPercentage.ToString("F1") + "%";
					break;
			}
			Window.Calendar.Game.RefreshTurn();
		}
		/// <summary>
		/// Invocador de los idiomas.
		/// </summary>
		internal override void RefreshLanguage()
		{
			LawName.text = Language.System.Law;
			CostName.text = Language.System.Cost;
			// RefreshLanguage requires Element. The Yes and No captions follow the mode.
			switch (Element.Mode)
			{
				case _Law._Mode.Write: //Crear ley
					Title.text = Language.System.Referendum;
					NoDescription.text = Language.System.Decline;
					YesDescription.text = Language.System.Approve;
					break;
				case _Law._Mode.Remove: //Borrar ley
					Title.text = Language.System.Referendum;
					NoDescription.text = Language.System.Keep;
					YesDescription.text = Language.System.Abolish;
					break;
				case _Law._Mode.Change: //Cambiar ley
					Title.text = Language.System.Referendum;
					NoDescription.text = Language.System.Cancel;
					YesDescription.text = Language.System.Change;
					break;
			}
		}
		/// <summary>
		/// Abridor de las UIList- lista de las leyes escogibles en este momento
		/// </summary>
		public void OpenLaws()
		{
			//Instanciamos la lista de leyes
			uiList = Instantiate(Lib.Prefab.List, Window.Transform, false);
			//La añadimos a la lista de interfaces abiertas
			Window.Windows.Add(uiList);
			//Invocamos la apertura de la interfaz list
			uiList.Open(Window);
			//Leyes ordenadas alfabéticamente
			List<_Law> list = null;
			//Dependiendo del modo del referendum
			switch (Element.Mode)
			{
				case _Law._Mode.Write: //Crear ley
					// Each mode lists its own set of available laws, sorted by name.
					list = Instance.Country.AvailableLawsWrite.OrderBy(x => x.Data.Name).ToList();
					break;
				case _Law._Mode.Remove: //Borrar ley
					list = Instance.Country.AvailableLawsRemove.OrderBy(x => x.Data.Name).ToList();
					break;
				case _Law._Mode.Change: //Cambiar ley
					list = Instance.Country.AvailableLawsChange.OrderBy(x => x.Data.Name).ToList();
					break;
			}
			foreach (_Law law in list)
			{
				//Instanciamos el LawBox en un hijo de uiList.Directory (la Directory de la UIList class)
				UILawBox box = Instantiate(Lib.Prefab.LawBox, uiList.Directory, false);
				box.Law = law;
				box.RefreshStart();
				//Acción al pulsar la ley
				box.Action = () =>
				{
					//Cargas todo en la interfaz de ley
					uiLaw = Instantiate(Lib.Prefab.Law, uiList.Transform, false);
					uiList.Windows.Add(uiLaw);
					//uiLaw interfaz de la ley; campo de '_Law law' seleccionada en la lista
					uiLaw.Law = law;
					//Se asigna como legislador al líder del partido
					uiLaw.Law.Lawmaker = Instance.Party.Leader;
					uiLaw.ConfirmAction = () =>
					{
						// LawBox holds at most one box. The previous one is destroyed before the
						// new one is moved in.
						if (prepareLaw != null)
							//Si ya había una ley preparada, se destruye su caja
							Destroy(LawBox.GetChild(0).gameObject);
						prepareLaw = box.Law;
						//Al crear una ley se añade la primera enmienda disponible
						if (Element.Mode == _Law._Mode.Write && Instance.Country.AvailableAmendments(prepareLaw).Count > 0)
						{
							_Amendment preAmendment = Instance.Country.AvailableAmendments(prepareLaw)[0];
							prepareLaw.Amendments.Add(preAmendment);
						}
						//Se cambia la parentela
						box.transform.SetParent(LawBox, false);
						// The chosen box stays visible but no longer takes clicks.
						box.Button.targetGraphic.raycastTarget = false;
						Refresh();
						uiList.Close();
					};
					// ConfirmAction is assigned before Open so it is already in place when the
					// view opens.
					uiLaw.Open(uiList);
				};
			}
		}
		/// <summary>
		/// Borrador del calendario en este día.
		/// </summary>
		internal void Remove()
		{
			// Clears this week's entry and redraws only that week's cell, then closes and saves.
			Window.Week.Element = null;
			Window.Calendar.Simple.Refresh(Window.Week.ID);
			Window.Close();
			Instance.Save(Instance._Type.Auto);
		}
		/// <summary>
		/// Comprobador de los requisitos del referendum
		/// </summary>
		/// <returns></returns>
		internal bool Requirements()
		{
			// Each of the three modes needs a chosen law; any other mode never passes.
			switch (Element.Mode)
			{
			case _Law._Mode.Write:
			case _Law._Mode.Remove:
			case _Law._Mode.Change:
				if (prepareLaw != null)
					return true;
				break;
			}
			return false;
		}
		/// <summary>
		/// Añadidor de los referendos.
		/// </summary>
		internal void Confirm()
		{
			switch (Element.Mode)
			{
				case _Law._Mode.Write: //Crear ley
					//Si el tipo de ley es de impuesto se pierden entre 0.5 y 1.2 votantes
					if(prepareLaw.Data.Type==_Law._Type.TAX){
						Instance.Party.RemoveVoters(_Random.Range(0.5f, 1.2f));
					}
					break;
				case _Law._Mode.Remove: //Borrar ley
					break;
				case _Law._Mode.Change: //Cambiar ley
					break;
			}
			//Se añade el referendum al calendario
			Instance.Country.Calendar.Add(new _Referendum(Element.Mode, prepareLaw, Instance.Party.Leader), Window.Week.Turn, _Calendar.Mode.Replace);
			Window.Close();
			Instance.Save(Instance._Type.Auto);
		}
	}
}
