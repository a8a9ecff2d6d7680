// Stand-in for NGUI's UIButton and UIToggle: an OnClick (see UICamera.Click) runs the button's onClick list or flips the toggle, whose change runs its onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	/// <summary>
	/// Ignores the collider, which NGUI's isEnabled also checks.
	/// </summary>
	public bool isEnabled { get { return enabled; } set { enabled = value; } }
	void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;
	public bool value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange); }
	}
	void OnClick() { if (enabled) value = !value; }
}
