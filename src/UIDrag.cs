/*
 * A window subclass that adds only a Drag GameObject reference.
 */
using UnityEngine;

namespace Politics
{
    public class UIDrag : UIWindow
    {
        public GameObject Drag;
    }
}
