/*
 * Empty component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
	public class UIMobile : MonoBehaviour
	{
	}
}
