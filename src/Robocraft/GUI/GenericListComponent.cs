using System.Collections.Generic;
using UnityEngine;

namespace Robocraft.GUI
{
	// A list of rows made from a row template, one per item, the item's name on the row's label; a click on one of a row's
	// buttons tells the views around the list which button (its name) of which row (its item).
	internal sealed class GenericListComponent : MonoBehaviour
	{
		public GameObject rowTemplate;
		readonly List<GameObject> rows = new List<GameObject>();

		public GameObject[] SetItems(string[] items)
		{
			foreach (GameObject row in rows)
				Destroy(row);
			rows.Clear();
			foreach (string item in items)
			{
				GameObject row = Instantiate(rowTemplate);
				row.name = item;
				row.transform.SetParent(transform, false);
				row.SetActive(true);
				row.GetComponentInChildren<UILabel>(true).text = item;
				foreach (UIButton button in row.GetComponentsInChildren<UIButton>(true))
				{
					ClickWithinListValue value = new ClickWithinListValue(button.name, item);
					button.onClick.Add(new EventDelegate(() => OnRowButtonClicked(value)));
				}
				rows.Add(row);
			}
			return rows.ToArray();
		}

		void OnRowButtonClicked(ClickWithinListValue value)
		{
			GetComponentInParent<GenericViewBase>().BubbleMessageUp(new GenericComponentMessage(MessageType.ButtonWithinListClicked, name, string.Empty, new DataContainer(value)));
		}

		internal struct ClickWithinListValue
		{
			public readonly string key;
			public readonly string stringData;

			public ClickWithinListValue(string key, string stringData)
			{
				this.key = key;
				this.stringData = stringData;
			}
		}
	}
}
