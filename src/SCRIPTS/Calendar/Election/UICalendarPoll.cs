using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	/// <summary>
	/// Ventana de la encuesta.
	/// </summary>
	public class UICalendarPoll : UICalendarPage
	{
		/// <summary>
		/// Encuesta.
		/// </summary>
		[NonSerialized] public _Poll Poll;
		/// <summary>
		/// Encuesta siendo preparada.
		/// </summary>
		[NonSerialized] internal _PollData preparePoll;
		/// <summary>
		/// GameObject donde aparece la encuesta una vez asignado.
		/// </summary>
		public GameObject Prepare;
		/// <summary>
		/// GameObject del elemento de la encuesta.
		/// </summary>
		public GameObject View;
		/// <summary>
		/// Gráfica de la encuesta sobre ciertas edades
		/// </summary>
		public UIGraph Graph;
		/// <summary>
		/// GameObject del rango.
		/// </summary>
		public GameObject Range;
		/// <summary>
		/// Texto del nombre del rango.
		/// </summary>
		public Text RangeName;
		/// <summary>
		/// Texto del valor del rango.
		/// </summary>
		public Text RangeValue;
		/// <summary>
		/// GameObject del interfaz sobre el coste de la encuesta.
		/// </summary>
		public GameObject Cost;
		/// <summary>
		/// Texto del coste de la encuesta.
		/// </summary>
		public Text CostName;
		/// <summary>
		/// Texto del dinero de la encuesta.
		/// </summary>
		public Text MoneyCost;
		/// <summary>
		/// Título de la encuesta a elegir.
		/// </summary>
		public Text prepareTitle;
		/// <summary>
		/// Transform donde aparecerán los elementos de la encuesta elegida.
		/// </summary>
		public Transform prepareBox;
		/// <summary>
		/// Título de la encuesta realizada.
		/// </summary>
		public Text viewTitle;
		/// <summary>
		/// Transform donde aparecerán los elementos de la encuesta realizada.
		/// </summary>
		public Transform viewDirectory;
		/// <summary>
		/// Texto del nombre de la pregunta.
		/// </summary>
		public Text QuestionName;
		/// <summary>
		/// LawBox donde aparecerán las leyes para mencionar en la encuesta.
		/// </summary>
		UILawBox lawbox;
		/// <summary>
		/// Prefab del elemento de la encuesta.
		/// </summary>
		public UICalendarPollElement ElementPrefab;
		/// <summary>
		/// Lista de los elementos de la encuesta.
		/// </summary>
		internal List<UICalendarPollElement> Elements;
		/// <summary>
		/// Inicilaizador de la ventana.
		/// </summary>
		/// <param name="e">encuesta a reflejar.</param>
		internal void Initialize(_Poll e)
		{
			// Poll must be set before Refresh and RefreshLanguage, because the results pages read
			// Poll.ID in both.
			Poll = e;
			Refresh();
			RefreshLanguage();
		}
		/// <summary>
		/// Actualizador de la ventana.
		/// </summary>
		internal override void Refresh()
		{
			// ID 1 is the selection page. IDs 2 and 4 build the result content from Poll. ID 3
			// only switches to the view panel and builds nothing.
			switch (ID)
			{
				case 1: //Elección encuesta
					Window.SetTutorial(8);
                    Prepare.SetActive(true);
                    View.SetActive(false);
					// The cost row stays hidden until a poll is picked, and the price depends on
					// both the poll and this window's turn.
					if (preparePoll != null)
					{
						Cost.SetActive(true);
						MoneyCost.text = _Poll.Price(preparePoll, Window.Week.Turn).ToString();
					}
					break;
				case 2: //Elementos de la encuesta
				case 4:
                    Prepare.SetActive(false);
                    View.SetActive(true);
                    // Old result rows are destroyed first so that repeated refreshes do not stack
                    // copies in viewDirectory.
                    if (Elements != null)
                        foreach (UICalendarPollElement uiElement in Elements)
                            Destroy(uiElement.gameObject);
                    // A non-null lawbox means law boxes were placed in viewDirectory, so every
                    // child is cleared. Destroy is deferred to the end of the frame, so childCount
                    // does not shrink during the loop.
                    if (lawbox != null)
                        for (int i = 0; i < viewDirectory.childCount; i++)
                            Destroy(viewDirectory.GetChild(i).gameObject);

					//Dependiendo del tipo de encuesta 
					switch (Poll.ID)
					{
						case 1: //Votos por partido
							Elements = new List<UICalendarPollElement>();
							// Each row holds the party ID followed by one value per ideology, in
							// ideology ID order.
							foreach (List<int> data in Poll.intData)
							{
								//Instanciamos el elemento desde la "base" (ElementPrefab)
								UICalendarPollElement uiElement = Instantiate(ElementPrefab, viewDirectory, false);
								//Inicializamos los datos de este partido:
								//	-Su icono
								uiElement.PartyIcon.sprite = Instance.Country.Parties.Find(x => x.ID == data[0]).ColorData.Party; 
								//	-La letra o nombre corto del partido
								uiElement.Acronym.text = Instance.Country.Parties.Find(x => x.ID == data[0]).Acronym;
								// l walks the ideology columns, offset by one for the party ID. v
								// is the next free display slot, so only positive values take a
								// slot and they pack to the front. For example, row [3, 0, 5, 2]
								// puts 5 in slot 0 and 2 in slot 1. Sprites caps the slots, so
								// Values must be at least as long.
								int l = 0;
								int v = 0;
								//Se recorren las ideologías del país ordenadas por ID
								foreach (_Ideology ideology in Instance.Country.Ideologies.OrderBy(x => x.ID))
								{
									//El valor es mayor de 0?
									if (data[l + 1] > 0 && uiElement.Sprites.Length > v)
									{
										//Se activa el texto del valor
										uiElement.Values[v].gameObject.SetActive(true);
										//Se le pasa el valor al texto para visualizarlo
										uiElement.Values[v].text = data[l + 1].ToString();
										//Se activa el icono
										uiElement.Sprites[v].gameObject.SetActive(true);
										//Se le adjunta el icono de la ideología
										uiElement.Sprites[v].sprite = ideology.Data.Sprite;
										v += 1;
									}
									l += 1;
								}
								//Añadimos el elemento a la lista de UICalendarPollElement "Elements" - para hacer destroy de ellos en Refresh
								Elements.Add(uiElement);
							}
							break;
						case 2: //Votos por edad
							//Ventana a la posición requerida
							Window.SetPosition(-300);
							//Se activa la grafica (gameObject)
							Graph.gameObject.SetActive(true);
							// Only the first row of floatData reaches the graph.
							Graph.Set(Poll.floatData[0]);
							break;
						case 3: //Pregunta electoral
							Elements = new List<UICalendarPollElement>();
							// floatData sets the row count. intData needs at least as many rows,
							// since row i gives the party for percentage i.
							for (int i = 0; i < Poll.floatData.Count; i++)
							{
								UICalendarPollElement uiElement = Instantiate(ElementPrefab, viewDirectory, false);
								uiElement.PartyIcon.sprite = Instance.Country.Parties.Find(x => x.ID == Poll.intData[i][0]).ColorData.Party;
								uiElement.Acronym.text = Instance.Country.Parties.Find(x => x.ID == Poll.intData[i][0]).Acronym;
								uiElement.PercentageObject.SetActive(true);
								// Shown with one decimal, so 42.37 becomes "42.4%".
								uiElement.Percentage.text = Poll.floatData[i].ToString("F1") + "%";
								Elements.Add(uiElement);
							}
							break;
						// lawbox keeps only the last box created. It acts as the signal that
						// viewDirectory must be cleared on the next refresh.
						case 4: //Leyes
							//Para cada ley (intData es una List<int> que contiene la ID de la ley)
							foreach (List<int> data in Poll.intData)
							{
								//LawBox de la ley donde aparecerán todos los votantes y demás información de la ley
								lawbox = Instantiate(Lib.Prefab.LawBox, viewDirectory, false);
								// The box gets a new _Law built from the library entry, not the
								// entry itself.
								lawbox.Law = new _Law(Lib.Laws[data[0]]);
								lawbox.Initialize(Window);
							}
							//Ventana a la posición requerida
							Window.SetPosition(-300);
							break;
						case 5: //Leyes
							//Para cada ley (intData es una List<int> que contiene la ID de la ley)
							for (int i = 0; i < Poll.intData.Count; i++)
							{
								//LawBox de la ley donde aparecerán todos los votantes y demás información de la ley
								lawbox = Instantiate(Lib.Prefab.LawBox, viewDirectory, false);
								lawbox.Law = new _Law(Lib.Laws[Poll.intData[i][0]]);
								lawbox.Initialize(Window);
							}
							//Ventana a la posición requerida
							Window.SetPosition(-300);
							break;
						case 6: //Edad media
							Range.SetActive(true);
							// This poll carries a single value at intData[0][0].
							RangeValue.text = Poll.intData[0][0].ToString();
							Window.SetPosition(-300);
							break;
					}
					break;
				case 3:
					Window.SetPosition(-500);
					Prepare.SetActive(false);
					View.SetActive(true);
					break;
			}
			//Actualiza el turno del juego
			Window.Calendar.Game.RefreshTurn();
		}
		/// <summary>
		/// Invocador de los idiomas.
		/// </summary>
		internal override void RefreshLanguage()
		{
			switch (ID)
			{
				case 1: //Elección encuesta
					CostName.text = Language.System.Cost;
					prepareTitle.text = Language.Description.NewPoll;
					QuestionName.text = Language.System.Question;
					break;
				default: //Elementos de la encuesta
					// Any page other than 1 needs Poll set. The title is the first localized
					// element for this poll ID.
					viewTitle.text = Language.Polls[Poll.ID].Elements[0];
					switch (Poll.ID)
					{
						case 2: //Votos por edad
							Graph.BackgroundName.text = Language.System.Man;
							Graph.OvergroundName.text = Language.System.Woman;
							break;
						case 6: //Edad media
							RangeName.text = Language.System.Age;
							break;
					}
					break;
			}
		}
		/// <summary>
		/// Abridor de las UIList- lista de las encuestas escogibles en este momento
		/// </summary>
		public void OpenPolls()
		{
			//Listbox
			UIList uiList = Instantiate(Lib.Prefab.List, Window.Transform, false);
			Window.Windows.Add(uiList);
			uiList.Open(Window);
			//Para cada encuesta en la lista de encuestas del país
			foreach (_PollData pollData in Instance.Country.Polls)
			{
				//Instanciamos un PollBox desde la plantilla guardada en "Lib.Prefab"
				UIPollBox box = Instantiate(Lib.Prefab.PollBox, uiList.Directory, false);
				//Se guarda la encuesta en el PollBox
				box.Poll = pollData;
				box.RefreshStart();
				box.Action = () =>
				{
					//Si ya había una encuesta preparada, se destruye su caja
					if (preparePoll != null)
						Destroy(prepareBox.GetChild(0).gameObject);
					// prepareBox holds at most one box, and the earlier one was destroyed just
					// above. preparePoll is set before Refresh so the cost row shows the new
					// price.
					preparePoll = box.Poll;
					//La caja pasa a ser hija de prepareBox
					box.transform.SetParent(prepareBox, false);
					// The chosen box stays visible but no longer takes clicks, so its Action
					// cannot fire again from the preparation panel.
					box.Button.targetGraphic.raycastTarget = false;
					Refresh();
					// The box was reparented to prepareBox beforehand, so it no longer sits under
					// the list's directory when the list closes.
					uiList.Close();
				};
			}
		}
		/// <summary>
		/// Comprobador de los requisitos a tener la encuesta.
		/// </summary>
		/// <returns>True si tienes el dinero requerido y si has asignado una encuesta.</returns>
		internal bool Requirements()
		{
			// A chosen poll and enough money are both required. The price uses the same turn that
			// Confirm charges for.
			if (preparePoll && Instance.Party.Money >= _Poll.Price(preparePoll, Window.Week.Turn))
				return true;
			return false;
		}
		/// <summary>
		/// Añadidor y ejecutador de la encuesta.
		/// </summary>
		internal void Confirm()
		{
			// The stored poll is a new _Poll built from the chosen data. The expenditure is priced
			// at the same turn as Requirements, so the charge matches what was checked. Save runs
			// last so the saved state includes the deduction.
			Poll = new _Poll(preparePoll);
			//Se añade la encuesta al país en su calendario
			Instance.Country.Calendar.Add(Poll, Window.Week.Turn, _Calendar.Mode.Replace);
			//Se guarda el coste de la encuesta
			Poll.Expenditure = _Poll.Price(preparePoll, Window.Week.Turn);
			//Se le descuenta al partido lo que cuesta la encuesta
			Instance.Party.RemoveMoney(Poll.Expenditure);
			//Cerramos la ventana
			Window.Close();
			//Guardamos los cambios
			Instance.Save(Instance._Type.Auto);
		}
	}
}
