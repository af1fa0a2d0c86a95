using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	/// <summary>
	/// Elemento de la encuesta.
	/// </summary>
	public class UICalendarPollElement : UIElement
	{
		/// <summary>
		/// Imagen del partido.
		/// </summary>
		public Image PartyIcon;
		/// <summary>
		/// Siglas del partido.
		/// </summary>
		public Text Acronym;
		/// <summary>
		/// Textos de los valores de cada ideología del partido.
		/// </summary>
		public Text[] Values;
		/// <summary>
		/// Iconos de las ideologías.
		/// </summary>
		public Image[] Sprites;
		/// <summary>
		/// Objeto del porcentaje.
		/// </summary>
		public GameObject PercentageObject;
		/// <summary>
		/// Texto del porcentaje.
		/// </summary>
		public Text Percentage;
	}
}
