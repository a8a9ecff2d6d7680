// Stand-in for NGUI's UIInput: a text field holding its value; Submit() runs its onSubmit list with UIInput.current set to it, as the Enter key does.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public string value = "";
	public bool isSelected;
	public void Submit()
	{
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = null; }
	}
}
