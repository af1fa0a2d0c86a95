/*
 * Draws one chamber seat. Refresh shows the occupant's sprite scaled to the plenary layout, or
 * hides the icon when the seat is empty. Open shows that occupant's person window when no other
 * window is open. RunAnimation nudges the icon up, right or left and back as a coroutine.
 * RAnimation holds the running coroutine, so a new nudge cannot start until the current one clears
 * it. Everything is read through the Seat link that _Plenary.Create assigns right after it
 * instantiates the chair.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIChair : MonoBehaviour
    {
        /// <summary>
        /// Not serialized and set by _Plenary.Create, so Refresh and Open must not run before that
        /// link exists.
        /// </summary>
        [System.NonSerialized] internal _Seat Seat;
        public RectTransform Transform;
        public Image Icon;

        /// <summary>
        /// Non-null while a nudge coroutine runs; each Animation method sets it back to null as its
        /// last step.
        /// </summary>
        private IEnumerator RAnimation;

        internal void Refresh()
        {
            if (Seat.Person != null)
            {
                Icon.enabled = true;
                // The base scale comes from the layout chosen in _Plenary.Create, and a positive
                // Person.Size multiplies it. For example, 1.2 times 0.9 gives 1.08, while a Size
                // of zero or less keeps 1.2.
                float size = Seat.Parliament.Plenary.Data.lawmakerSize;
                if (Seat.Person.Size > 0)
                    size *= Seat.Person.Size;
                Transform.localScale = new Vector2(size, size);
                Icon.sprite = Seat.Person.Sprite;
            }
            else
            {
                Icon.enabled = false;
            }
        }

        public void Open()
        {
            // Any open window blocks a new one, and adding this window to Windows keeps later
            // clicks blocked until it is removed.
            if (Instance.Game.Windows.Count > 0)
                return;

            UIPerson window = Instantiate(Lib.Prefab.Person, Instance.Game.WindowsDirectory, false);
            Instance.Game.Windows.Add(window);
            window.Person = Seat.Person;
            window.Open(Instance.Game);
        }

        internal void RunAnimation()
        {
            // Ignores the call while a nudge is still running, so repeated calls cannot stack
            // movements on the icon.
            if (RAnimation == null)
            {
                switch (_Random.Range(0, 2))
                {
                    case 0:
                        StartCoroutine(RAnimation = Animation());
                        break;
                    case 1:
                        StartCoroutine(RAnimation = Animation2());
                        break;
                    case 2:
                        StartCoroutine(RAnimation = Animation3());
                        break;
                }
            }
        }

        private IEnumerator Animation()
        {
            RectTransform rect = Icon.rectTransform;
            // The start position is captured so the icon can be snapped back exactly at the end.
            // Frame steps of deltaTime times speed overshoot; at 60 fps each step is about 0.17
            // units.
            float posx = rect.anchoredPosition.x;
            float posy = rect.anchoredPosition.y;
            float speed = 10;

            // Rises 5 units at 10 units per second, about half a second, with x held at its start
            // value.
            while (rect.anchoredPosition.y < posy + 5)
            {
                rect.anchoredPosition = new Vector2(posx, rect.anchoredPosition.y + Time.deltaTime * speed);
                yield return null;
            }

            yield return _Routine.Wait005;

            while (rect.anchoredPosition.y > posy)
            {
                rect.anchoredPosition = new Vector2(posx, rect.anchoredPosition.y - Time.deltaTime * speed);
                yield return null;
            }

            rect.anchoredPosition = new Vector2(posx, posy);
            RAnimation = null;
            yield break;
        }

        private IEnumerator Animation2()
        {
            RectTransform rect = Icon.rectTransform;
            float posx = rect.anchoredPosition.x;
            float posy = rect.anchoredPosition.y;
            float speed = 10;

            // Same pattern as Animation, moving 3 units right with y held at its start value.
            while (rect.anchoredPosition.x < posx + 3)
            {
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x + Time.deltaTime * speed, posy);
                yield return null;
            }

            yield return _Routine.Wait005;

            while (rect.anchoredPosition.x > posx)
            {
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x - Time.deltaTime * speed, posy);
                yield return null;
            }

            rect.anchoredPosition = new Vector2(posx, posy);
            RAnimation = null;
            yield break;
        }

        private IEnumerator Animation3()
        {
            RectTransform rect = Icon.rectTransform;
            float posx = rect.anchoredPosition.x;
            float posy = rect.anchoredPosition.y;
            float speed = 10;

            // Mirror of Animation2: moves 3 units left, then back right.
            while (rect.anchoredPosition.x > posx - 3)
            {
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x - Time.deltaTime * speed, posy);
                yield return null;
            }

            yield return _Routine.Wait005;

            while (rect.anchoredPosition.x < posx)
            {
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x + Time.deltaTime * speed, posy);
                yield return null;
            }

            rect.anchoredPosition = new Vector2(posx, posy);
            RAnimation = null;
            yield break;
        }
    }
}
