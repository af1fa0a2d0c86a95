using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	/// <summary>
	/// Calendario del investigación.
	/// </summary>
	public class UICalendarResearch : UICalendarPage
	{
		/// <summary>
		/// Votación a investigar.
		/// </summary>
		[System.NonSerialized] public _VoteResearch Element;
		/// <summary>
		/// Transform donde estarán las investigaciones a realizar.
		/// </summary>
		public Transform ResearchesDirectory;
		/// <summary>
		/// GameObjects que contienen las interfaces de las investigaciones
		/// </summary>
		public GameObject[] ResearchesObject;
		/// <summary>
		/// Interfaces de las investigaciones.
		/// </summary>
		public UIResearchElement[] Researches;
		/// <summary>
		/// Interfaces del voto.
		/// </summary>
		public UIVote[] Votes;
		/// <summary>
		/// Inicilaizador de la ventana.
		/// </summary>
		/// <param name="element">Elemento investigación.</param>
		internal void Initialize(_VoteResearch element)
		{
			Element = element;
			Window.SetPosition(-470);
			//Dependiendo del número de investigaciones se corrige la posición para que quepan y no se superpongan
			switch (Element.Researches.Count)
			{
			// The default covers every count other than 2 and 3, including a single research.
			default: Window.SetPosition(-570); break;
			case 2: Window.SetPosition(-520); break;
			case 3: Window.SetPosition(-470); break;
			}
			Window.SetTutorial(34);
			switch (ID)
			{
				case 1:
					break;
				case 2: //Viendo resultados
				case 4:
					// Once voted, each option shows its lawmaker count instead of its icon.
					if (Element.Checked)
						//Si ya se ha votado se muestra el número de legisladores de cada opción
						for (int i = 0; i < Element.Researches.Count; i++)
						{
							Votes[i].Count.text = Element.Data[i].Lawmakers.Count.ToString();
							Votes[i].Icon.gameObject.SetActive(false);
							Votes[i].Count.gameObject.SetActive(true);
						}
					// Votes, Researches and ResearchesObject each need at least Researches.Count
					// entries.
					for (int i = 0; i < Element.Researches.Count; i++)
					{
						ResearchesObject[i].SetActive(true);
						Researches[i].Research = Element.Researches[i];
						Researches[i].Mode = 1;
						Researches[i].Initialize(Window);
						switch (i)
						{
						// Options are colored in order: green, then white blended 70% toward blue,
						// then 70% toward red. A fourth option keeps its own color.
						case 0: Votes[i].Button.image.color = Color.green; break;
						case 1: Votes[i].Button.image.color = Color.Lerp(Color.white, Color.blue, 0.7f); break;
						case 2: Votes[i].Button.image.color = Color.Lerp(Color.white, Color.red, 0.7f); break;
						}
						Votes[i].gameObject.SetActive(true);
					}
					break;
				case 3:
					for (int i = 0; i < Element.Researches.Count; i++)
					{
						ResearchesObject[i].SetActive(true);
						Researches[i].Research = Element.Researches[i];
						Researches[i].Mode = 1;
						Researches[i].Initialize(Window);
						// This page shows the research without vote buttons.
						Votes[i].gameObject.SetActive(false);
					}
					break;
			}
		}
		/// <summary>
		/// Actualizador de los campos. 
		/// </summary>
		internal override void Refresh()
		{
			for (int i = 0; i < Element.Researches.Count; i++)
				Votes[i].Count.text = Element.displayValues[i].ToString();
		}
		/// <summary>
		/// Método de cambio del estado a "voting"
		/// </summary>
		/// <param name="n">El número de la opción</param>
		public override void Vote(int n)
		{
			//Si aún no se ha votado
			if (!Element.Checked)
			{
				// Checked guards this, so vote_begin runs at most once. Every vote button, not
				// only the used ones, switches from icon to count.
				Element.vote_begin(n);
				//Para cada votación
				foreach (UIVote i in Votes)
				{
					//Se oculta el icono
					i.Icon.gameObject.SetActive(false);
					//Aparece el texto
					i.Count.gameObject.SetActive(true);
				}
			}
		}
	}
}
