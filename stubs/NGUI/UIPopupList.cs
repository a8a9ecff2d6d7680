// Stand-in for NGUI's UIPopupList: items with their data; choosing one (setting value) runs the onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;
	public string value
	{
		get { return mSelected; }
		set { if (mSelected == value) return; mSelected = value; EventDelegate.Execute(onChange); }
	}
	public object data { get { int i = items.IndexOf(mSelected); return i < 0 ? null : itemData[i]; } }
	public void Clear() { items.Clear(); itemData.Clear(); }
	public void AddItem(string text, object data) { items.Add(text); itemData.Add(data); }
}
