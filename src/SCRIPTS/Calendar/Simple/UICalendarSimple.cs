using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	/// <summary>
	/// Calendario.
	/// </summary>
	public class UICalendarSimple : UIWindow
	{
		/// <summary>
		/// Principal.
		/// </summary>
		public UICalendar Calendar;
		/// <summary>
		/// Contenedor.
		/// </summary>
		public RectTransform Directory;
		/// <summary>
		/// Padre del elemento inactivo.
		/// </summary>
		public Transform Pool;
		/// <summary>
		/// Elemento prefabricado.
		/// </summary>
		public UICalendarElement Element;
		/// <summary>
		/// Elementos instanciados.
		/// </summary>
		public List<UICalendarElement> Elements;
		/// <summary>
		/// Elemento inactivo.
		/// </summary>
		UICalendarElement poolElement;
		/// <summary>
		/// Vector hacia la izquierda.
		/// </summary>
		Vector2 left;
		/// <summary>
		/// Semanas del año.
		/// </summary>
		internal static List<_Week> Weeks
		{
			// Each access builds a new list from the year's weeks.
			get {return Instance.Country.Calendar.Year.Weeks.ToList();}
		}
		/// <summary>
		/// Cantidad de elementos a instanciar.
		/// </summary>
		internal static int Number
		{
			// There are at least 6 cells. For example, UI.wh * 11 = 8.25 gives 8.
			get {return Mathf.Max(6, _Math.RoundDown(UI.wh * 11));}
		}
		/// <summary>
		/// Tamaño de referencia.
		/// </summary>
		static float referenceSize
		{
			get{return Mathf.Max(UI.refWidth, UI.wh * UI.refHeight);}
		}
		/// <summary>
		/// Tamaño de elemento activado.
		/// </summary>
		static float normalSize
		{
			// Number - 1 normal cells plus one big cell add up exactly to referenceSize. For
			// example, with size 1000 and Number 8, normal is 119.64 and big is 162.5, and 7 ×
			// 119.64 + 162.5 = 1000.
			get{return (referenceSize / (Number - 1)) - (referenceSize / (Number - 1)) * 1.3f / Number;}
		}
		/// <summary>
		/// Tamaño de elemento de selección.
		/// </summary>
		static float bigSize
		{
			get{return referenceSize / Number * 1.3f;}
		}
		/// <summary>
		/// Inicializador de la ventana.
		/// </summary>
		internal void Initialize()
		{
			if (Elements != null)
				foreach (UICalendarElement element in Elements)
					Destroy(element.gameObject);
			//Instancia el numero de elementos.
			Elements = new List<UICalendarElement>();
			UICalendarElement uiElement;
			//Índice de la semana actual
			int pos = Instance.Week - 1;
            //Si los elementos caben antes del final del año
			if (Instance.Week + Number - 1 <= _Year.WeekNumber)
			{
				//Desde la semana actual se instancian tantos elementos como Number
				for (int i = pos; i < Instance.Week + Number - 1; i++)
				{
					//Se instancia el elemento del calendario
					uiElement = Instantiate(Element, Directory, false);
					uiElement.Week = Weeks[i];
					//Le pasas el tamaño normal que hemos calculado a la UI del calendario
					uiElement.Size(normalSize);
					uiElement.Initialize();
					Elements.Add(uiElement);
				}
			}
			else
			{
				// Near the year's end the strip is pinned to the last Number weeks. With
				// WeekNumber 52 and Number 8, that is weeks 45 to 52.
				for (int i = _Year.WeekNumber - Number; i < _Year.WeekNumber; i++)
				{
					uiElement = Instantiate(Element, Directory, false);
					uiElement.Week = Weeks[i];
					uiElement.Size(normalSize);
					uiElement.Initialize();
					Elements.Add(uiElement);
				}
			}
			//La semana actual recibe el tamaño grande
			Elements.Find(x => x.Week.ID == Instance.Week).Size(bigSize);
			// One spare cell waits under Pool to be recycled as the new last week in NextWeek.
			if (poolElement == null)
				poolElement = Instantiate(Element, Pool, false);
		}
		/// <summary>
		/// Actualiza el elemento de una semana.
		/// </summary>
		/// <param name="id">Semana.</param>
		internal void Refresh(int id)
		{
			if (Elements.Any(x => x.Week.ID == id))
				Elements.Find(x => x.Week.ID == id).Initialize();
		}
		/// <summary>
		/// Actualiza todos los elementos.
		/// </summary>
		internal void RefreshAll()
		{
			foreach (UICalendarElement element in Elements)
				element.Initialize();
		}
		/// <summary>
		/// Corrutina del cambio de semana.
		/// </summary>
		internal IEnumerator NextWeek()
		{
			// Week 1 means a new year has started. The calendar is planned, the following year is
			// added, and the strip is rebuilt without animation. RCalendar is cleared on both
			// exits.
			if (Instance.Week == 1)
			{
				Instance.Country.Calendar.Plan();
				Instance.Country.Calendar.Years.Add(new _Year(Instance.Country.Calendar, Instance.Year + 1));
				Calendar.SelectedYear = Instance.Country.Calendar.Year;
				Initialize();
				Instance.RCalendar = null;
				yield break;
			}
			progress = 0f;
			if (Instance.Week + Number - 1 <= _Year.WeekNumber)
			{
				Elements[0].Refresh();
				poolElement.transform.SetParent(Directory);
				// This is the index of week Instance.Week + Number - 1, the new last cell. With
				// Number 8 and week 11, it is index 17, which is week 18.
				poolElement.Week = Weeks[Instance.Week + Number - 2];
				poolElement.Size(normalSize);
				poolElement.Initialize();
				Elements.Add(poolElement);
				// The strip slides left by one big cell, the size of the outgoing first cell.
				left = new Vector2(-bigSize, 0);
				// The animation runs for about a third of a second. Lerping from the current value
				// gives an easing curve that never quite lands, so the final sizes are set after
				// the loop.
				while (progress < 0.3333f)
				{
					yield return null;
					progress += Time.smoothDeltaTime;
					Elements[1].Size(Mathf.Lerp(Elements[1].Layout.preferredHeight, bigSize, progress));
					Directory.anchoredPosition = Vector2.Lerp(Directory.anchoredPosition, left, progress);
				}
				// The old first cell returns to the pool. Once it leaves the layout the offset is
				// no longer needed, so the position is reset.
				poolElement = Elements[0];
				Elements.Remove(poolElement);
				poolElement.transform.SetParent(Pool);
				Elements[0].Size(bigSize);
				Directory.anchoredPosition = Vector2.zero;
			}
			else
			{
				// This is the index of the current week in the pinned strip. With WeekNumber 52,
				// Number 8 and week 47, pos is 2. It is at least 1 here because the previous week
				// is also visible.
				int pos = Instance.Week - (_Year.WeekNumber - Number + 1);
				Elements[pos - 1].Refresh();
				while (progress < 0.3333f)
				{
					yield return null;
					progress += Time.smoothDeltaTime;
					Elements[pos].Size(Mathf.Lerp(Elements[pos].Layout.preferredHeight, bigSize, progress));
					Elements[pos - 1].Size(Mathf.Lerp(Elements[pos - 1].Layout.preferredHeight, normalSize, progress));
				}
				Elements[pos].Size(bigSize);
				Elements[pos - 1].Size(normalSize);
			}
			Instance.RCalendar = null;
		}
	}
}
