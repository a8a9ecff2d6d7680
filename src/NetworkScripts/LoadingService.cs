/*
 * Holds the previewed robot in plain public fields and passes Show and RefreshRobot on to the
 * listeners registered for them. ShowRobot and HideRobot only change that state, so listeners read
 * it back themselves.
 */
using System;

// The robot preview overlay of the shop: the GUI opens it; the shop shows robots on it.
internal class LoadingService
{
	event Action onShow, onHide, onReload;
	event Action<RobotEntry> onRobotSelected;
	public byte[] RobotData, RobotColours;
	public string RobotName;
	public int RobotId;
	public bool RobotShown;

	public void RegisterOnShow(Action listener) { onShow += listener; }
	public void RegisterOnHide(Action listener) { onHide += listener; }
	public void RegisterOnReload(Action listener) { onReload += listener; }
	public void RegisterOnRobotSelected(Action<RobotEntry> listener) { onRobotSelected += listener; }

	public void Show() { if (onShow != null) onShow(); }

	public void ShowRobot(byte[] robotData, byte[] robotColours, string robotName, int robotId)
	{
		RobotData = robotData;
		RobotColours = robotColours;
		RobotName = robotName;
		RobotId = robotId;
		RobotShown = true;
	}

	/// <summary>
	/// The robot's data, name and id stay as they were; only RobotShown turns false.
	/// </summary>
	public void HideRobot()
	{
		RobotShown = false;
	}

	public void RefreshRobot()
	{
		if (onReload != null)
			onReload();
	}
}
