using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds the event that the search panel fires once an opponent is found.
/// </summary>
public class AutoTogle : MonoBehaviour
{
	public UnityEvent ChangeEvt = new UnityEvent();
}
