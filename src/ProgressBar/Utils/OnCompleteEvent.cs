/*
 * A serializable UnityEvent without parameters, so its listeners can be set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ProgressBar.Utils
{
	[System.Serializable]
	public class OnCompleteEvent : UnityEvent
	{
	}
}
