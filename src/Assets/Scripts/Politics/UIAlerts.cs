/*
 * Shows the party's alerts as a row of buttons. Initialize rebuilds the row from alerts that have
 * no running routine. Move animates a new alert across the Preview area and then moves it into
 * Directory. Remove and RemoveAll take alerts out of both the row and the party's alert list.
 * previewCount counts the elements that are still sliding, so each new one waits its turn and
 * stops one slot further left.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Politics
{
    public class UIAlerts : MonoBehaviour
    {
        /// <value>Alert prefab.</value>
        [SerializeField]
        public UIAlertsElement Element;

        [SerializeField]
        public Transform Directory;

        [SerializeField]
        public Transform Preview;

        [System.NonSerialized]
        private int previewCount;

        /// <value>List of alert element caught.</value>
        [System.NonSerialized]
        internal List<UIAlertsElement> Elements;

        internal void Initialize()
        {
            // Elements is null before the first call; on later calls the old buttons are destroyed
            // before the list is recreated.
            if (Elements != null)
            {
                foreach (var item in Elements)
                {
                    Destroy(item.gameObject);
                }
            }

            Elements = new List<UIAlertsElement>();
            // Alerts that still hold a Routine are left out; Move adds those itself and sets
            // Routine to null when it finishes.
            IEnumerable<_Alert> firsts = Instance.Party.Alerts.FindAll(x => x.Routine == null);

            foreach (var item in firsts)
            {
                UIAlertsElement element = Instantiate(Element, Directory, false);
                element.Initialize(item);
                Elements.Add(element);
                // Each element is moved to the front, so the last alert in the party list appears
                // first.
                element.transform.SetAsFirstSibling();
            }
        }

        internal void Refresh(_Alert alert)
        {
            if (Elements.Any(x => x.Alert == alert))
            {
                Elements.Find(x => x.Alert == alert).Initialize(alert);
            }
        }

        internal void Remove(_Alert alert)
        {
            if (Elements.Any(x => x.Alert == alert))
            {
                // The alert is taken out of the party list only when it has a button here; an
                // alert without one stays in the list.
                Instance.Party.Alerts.Remove(alert);
                UIAlertsElement element = Elements.Find(x => x.Alert == alert);
                Elements.Remove(element);
                Destroy(element.gameObject);
            }
        }

        internal void RemoveAll()
        {
            // Goes backwards because Remove shrinks Elements during the loop.
            for (int i = Elements.Count - 1; i >= 0; i--)
            {
                Remove(Elements[i].Alert);
            }
        }

        internal IEnumerator Move(_Alert alert)
        {
            UIAlertsElement element = Instantiate(Element, Preview, false);
            element.Button.interactable = false;
            element.Initialize(alert);

            RectTransform transform = element.GetComponent<RectTransform>();
            float width = UI.refWidth;
            float speed = width * 1.8f;
            float pos = transform.localPosition.x;

            // The element stays hidden while earlier previews slide. With refWidth 600 (speed 1080
            // per second), an element 100 wide and two previews ahead, it waits until 200 units
            // have passed, about 0.19 seconds.
            if (previewCount > 0)
            {
                element.gameObject.SetActive(false);
                float delay = 0;

                while (delay < transform.rect.width * previewCount)
                {
                    yield return null;
                    delay += Time.smoothDeltaTime * speed;
                }

                element.gameObject.SetActive(true);
            }

            previewCount++;
            // previewCount is raised first, so this element is counted among the occupied slots
            // and stops left of them.
            float target = Preview.GetComponent<RectTransform>().rect.width - (previewCount + Elements.Count) * transform.rect.width;
            target = pos + target;
            float alpha = 0;
            element.Icon.color = new Color(1, 1, 1, alpha);

            while (transform.localPosition.x < target)
            {
                yield return null;
                transform.localPosition = new Vector3(transform.localPosition.x + Time.smoothDeltaTime * speed, transform.localPosition.y, 0);

                if (alpha < 1f)
                {
                    // The fade rate is speed times 0.005, which is 5.4 alpha per second at speed
                    // 1080; the icon becomes opaque in about 0.19 seconds.
                    alpha += Time.smoothDeltaTime * speed * 0.005f;
                    element.Icon.color = new Color(1, 1, 1, alpha);
                }
            }

            element.Icon.color = new Color(1, 1, 1, 1);
            element.transform.SetParent(Directory, false);
            element.Button.interactable = true;
            previewCount--;

            Elements.Add(element);
            alert.Routine = null;
            yield break;
        }
    }
}
