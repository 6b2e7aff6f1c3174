/*
 * Parameterless UnityEvent; Serializable lets Unity save it and show it in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace ProgressBar.Utils
{ 
	[Serializable]
	public class OnCompleteEvent : UnityEvent
	{ 
	}
}
