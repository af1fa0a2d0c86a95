/*
 * Inspector links to a seat's vote image and its leader, buy and busy markers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIPanel : MonoBehaviour 
    {
        public Image Vote;
        public GameObject Leader;
        public GameObject Buy;
        public Image Busy;
    }
}
