/*
 * Fills one row showing the player's party relation to another party: its icon and name, up to two
 * leading ideologies, a thumb placed on a scale by the relation value, and coalition and colour
 * cues.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UIRelationElement : MonoBehaviour
	{
		[NonSerialized]
		internal _Party Party;

		public Image Icon;

		public Text Name;

		public Image Coalition;

		public Image[] Ideology;

		public Text Value;

		public Image ThumbIcon;

		public RectTransform ThumbTransform;

		private const int size = 250;

		public void RefreshStart()
		{
			this.Icon.sprite = this.Party.ColorData.Party;
			this.Name.text = this.Party.Fullname;
			// Ideologies are ranked by Number, highest first; the second icon appears only when
			// the party has more than one ideology.
			this.Ideology[0].sprite = this.Party.Ideologies.OrderByDescending((_Ideology x) => x.Number).FirstOrDefault<_Ideology>().Data.Sprite;
			if (this.Party.Ideologies.Count > 1)
			{
				this.Ideology[1].gameObject.SetActive(true);
				this.Ideology[1].sprite = this.Party.Ideologies.OrderByDescending((_Ideology x) => x.Number).ToList<_Ideology>()[1].Data.Sprite;
			}
			float relation = Instance.Country.RelationsParties.Value(Instance.Party, this.Party);
			// Each relation point moves the thumb 11.25 units, clamped to ±250: relation 10 gives
			// 112.5, and relation 30 gives 337.5, which is held at 250.
			this.ThumbTransform.anchoredPosition = new Vector3(Mathf.Clamp(relation * 11.25f, -size, size), 0f);
			this.Value.text = relation.ToString();
			// A relation of 15 or more shows the coalition marker.
			if (relation >= 15f)
			{
				this.Coalition.gameObject.SetActive(true);
			}
			else
			{
				this.Coalition.gameObject.SetActive(false);
			}
			if (relation < 0f)
			{
				this.Value.color = _Color.ToColor("FF4949FF");
			}
			if (relation == 0f)
			{
				this.ThumbIcon.color = Color.yellow;
				return;
			}
			this.ThumbIcon.color = ((relation > 0f) ? Color.green : Color.red);
		}
	}
}
