/*
 * Lays out a sentence as rows of UI elements. Set splits the text on whitespace, creates a Text
 * for each plain word and an Image (or Text) for each $-token inside a Line row, and starts a new
 * Line under Vertical whenever the running width reaches Vertical's width. Texts keeps the word
 * Text components so SetFont can restyle them later, and Reset clears that list and every row.
 * Remove and Split are static helpers that strip or isolate $-tokens in plain strings, and
 * FormatExtension applies a $a or $b style prefix to one Text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

namespace Politics
{
	public class UIFormat : MonoBehaviour
	{
		public RectTransform Vertical;
		public GameObject Line;
		public GameObject Text;
		public GameObject Image;
		public RectOffset LinePadding;
		public Text ExampleText;

		[NonSerialized] private string[] words;
		/// <summary>
		/// Text components created by the latest Set; SetFont changes their font, and $-token
		/// images are not in it.
		/// </summary>
		[NonSerialized] private List<Text> Texts;

		#region Refresh
		internal void Set(string text)
		{
			Set(text, string.Empty);
		}

		internal void Set(string text, string value)
		{
			// A new list is assigned before Reset because Reset calls Texts.Clear, and on the
			// first call Texts would still be null.
			Texts = new List<Text>();

			Reset();

			words = Regex.Split(text, @"\s");

			GameObject o = null;

			float wordwidth = 0F;
			float width = 0F;
			string blank = string.Empty;

			float w_append;
			// Row width limit, taken from the width of Vertical's sizeDelta.
			w_append = Vertical.sizeDelta.x;

			float h_spacing = Line.GetComponent<HorizontalLayoutGroup>().spacing;

			RectTransform line = Object.Instantiate(Line, Vertical, false).GetComponent<RectTransform>();

			foreach (string word in words)
			{
				GameObject icon = null;

				// Find Change Word
				if (word.Length > 0 && word[0] == '$' && word.Length > 1)
				{
					// Digits after the two-character prefix start at index 2.
					int index = 2;
					string a = string.Empty;
					string b = string.Empty;

					switch (word[1])
					{
						case 'c':
							o = Object.Instantiate(Image, line, false);
							o.GetComponent<Image>().sprite = Instance.Country.Data.Territory;
							width = 50F + (h_spacing * 2);
							break;
						// $iA.B reads the digits A, then the digits B after a dot: $i12.3 gives a
						// = "12", b = "3" and UI.Sprite(12, 3), while $i12 gives UI.Sprite(12, 0).
						case 'i':
							while (word.Length > index)
							{
								if (char.IsDigit(word[index])) { a += word[index]; index++; }
								else break;
							}

							if (word.Length > index && word[index] == '.')
							{
								index++;

								while (word.Length > index)
								{
									if (char.IsDigit(word[index])) { b += word[index]; index++; }
									else break;
								}
							}

							o = Object.Instantiate(Image, line, false);
							o.GetComponent<Image>().sprite = UI.Sprite(int.Parse(a), b.Length > 0 ? int.Parse(b) : 0);
							width = 50F + (h_spacing * 2);

							// A trailing comma adds a ", " Text after the icon, and icon remembers
							// the image so both move together if the pair wraps to a new row.
							if (word.Last() == ',')
							{
								icon = o;
								o = Object.Instantiate(Text, line, false);
								o.GetComponent<Text>().text = ", ";

								if (ExampleText != null) ReplaceStyle(o.GetComponent<Text>());

								width += (h_spacing + 5);
							}
							break;
						case 'p':
							// Every digit after the prefix is collected, so $p12 and $p1x2 both
							// give party 12; an ID with no matching party shows UI.Sprite(0, 0).
							for (; word.Length > index; index++)
							{
								if (char.IsDigit(word[index])) b += word[index];
							}

							o = Object.Instantiate(Image, line, false);

							if (Instance.Country.Parties.Any(x => x.ID == int.Parse(b)))
							{
								o.GetComponent<Image>().sprite = Instance.Country.Parties.Find(x => x.ID == int.Parse(b)).ColorData.Party;
							}
							else o.GetComponent<Image>().sprite = UI.Sprite(0, 0);

							width = 50F + (h_spacing * 2);
							break;
						// $x inserts the value passed to Set as its own Text.
						case 'x':
							o = Object.Instantiate(Text, line, false);
							o.GetComponent<Text>().text = value;
							Texts.Add(o.GetComponent<Text>());

							if (ExampleText != null) ReplaceStyle(o.GetComponent<Text>());

							width = o.GetComponent<Text>().preferredWidth + h_spacing;
							break;
						default:
							o = Object.Instantiate(Image, line, false);
							o.GetComponent<Image>().sprite = UI.Sprite(0, 0);
							width = 50F + (h_spacing * 2);
							break;
					}
				}
				else
				{
					o = Object.Instantiate(Text, line, false);
					o.GetComponent<Text>().text = blank + word;
					Texts.Add(o.GetComponent<Text>());

					if (ExampleText != null) ReplaceStyle(o.GetComponent<Text>());

					width = o.GetComponent<Text>().preferredWidth + h_spacing;
				}

				// Example: with a 300-wide Vertical and elements 120, 120 and 80 wide, the sum
				// reaches 320 on the third, so that element moves to a new row and the count
				// restarts at 80.
				wordwidth += width;

				if (wordwidth >= w_append)
				{
					line = Object.Instantiate(Line, Vertical, false).GetComponent<RectTransform>();
					line.GetComponent<HorizontalLayoutGroup>().padding.top = LinePadding.top;
					line.GetComponent<HorizontalLayoutGroup>().padding.bottom = LinePadding.bottom;

					// The icon is moved before o so the pair keeps its order in the new row.
					if (icon != null) icon.transform.SetParent(line);
					o.transform.SetParent(line);
					wordwidth = width;
				}
			}
		}

		internal void SetFont()
		{
			foreach (Text text in Texts)
			{
				text.font = Language.Bold;
			}
		}

		internal void Reset()
		{
			Texts.Clear();

			// Unity defers Destroy to the end of the frame, so the old rows still exist while Set
			// builds new ones right after.
			foreach (Transform line in Vertical)
			{
				Destroy(line.gameObject);
			}
		}

		internal void ReplaceStyle(Text a)
		{
			a.font = ExampleText.font;
			a.fontSize = ExampleText.fontSize;
			a.color = ExampleText.color;
		}

		/// <summary>
		/// Drops each word that starts with $ and joins the rest with a space after each, e.g.
		/// "Vote $i1.2 now" becomes "Vote now ".
		/// </summary>
		internal static string Remove(string text)
		{
			string[] words = Regex.Split(text, @"\s");
			string blank = string.Empty;

			foreach (string word in words)
			{
				if (word.Length == 0 || word[0] != '$') blank += word + " ";
			}

			return blank;
		}

		/// <summary>
		/// Groups runs of plain words into one string and keeps each $-token as its own entry, e.g.
		/// "Vote for $p3 today" gives "Vote for ", "$p3", "today ".
		/// </summary>
		internal static string[] Split(string text)
		{
			string[] words = Regex.Split(text, @"\s");

			List<string> strings = new List<string>();
			string blank = string.Empty;

			foreach (string word in words)
			{
				if (word.Length > 0 && word[0] == '$')
				{
					if (blank != string.Empty)
					{
						strings.Add(blank);
						blank = string.Empty;
					}

					strings.Add(word);
				}
				else blank = blank + word + " ";
			}

			if (blank != string.Empty) strings.Add(blank);

			return strings.ToArray();
		}
		#endregion
	}

	public static class FormatExtension
	{
		/// <summary>
		/// $a sets Bold and $b sets Italic; any $-prefixed string of two or more characters loses
		/// its first two characters, so "$aYes" shows "Yes" in bold and "$zYes" shows "Yes" with
		/// its style unchanged.
		/// </summary>
		internal static void Format(this Text text, string a)
		{
			if (a.Length > 1 && a[0] == '$')
			{
				if (a[1] == 'a') text.fontStyle = FontStyle.Bold;
				if (a[1] == 'b') text.fontStyle = FontStyle.Italic;

				a = a.Remove(0, 2);
			}

			text.text = a;
		}
	}
}
