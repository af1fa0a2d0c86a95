using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    /// <summary>
    /// Holds references only; callers set the Icon color and the Count text for each vote.
    /// </summary>
    public class UIVote : MonoBehaviour
    {
        /// <summary>
        /// Interact with this object.
        /// </summary>
        public Button Button;

        /// <summary>
        /// Change color depends on negative or positive vote.
        /// </summary>
        public Image Icon;

        /// <summary>
        /// Vote counter.
        /// </summary>
        public Text Count;
    }
}
