// The community feed half of the robot shop: a loaded page joins the list, each robot once.
internal sealed partial class RobotShopPresenter
{
	private void OnCommunityFeedLoaded(RobotEntry[] page)
	{
		// 50 is the page size set in ResetAndLoad. A shorter page means the feed has ended, while
		// a full page keeps "show more" available.
		hasReachedEnd = page.Length < 50;
		foreach (RobotEntry robot in page)
		{
			// A robot already loaded, for example because the list shifted between pages, is
			// skipped so it shows only once.
			if (loadedRobotIds.Add(robot.GetData().GetBlueprintId()))
			{
				PrepareRobot(robot);
				robots.Add(robot);
			}
		}
		communityView.ShowRobots(robots, !hasReachedEnd);
		Busy.Hide();
	}
}
