// Stand-in for NGUI's UIInput: a text field holding its value; a new value (typing) runs its onChange list, and Submit() runs its onSubmit list, as the Enter key does; both with UIInput.current set to it.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";
	public bool isSelected;
	public string value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; Run(onChange); }
	}
	public void Submit() { Run(onSubmit); }
	void Run(List<EventDelegate> list)
	{
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = null; }
	}
}
