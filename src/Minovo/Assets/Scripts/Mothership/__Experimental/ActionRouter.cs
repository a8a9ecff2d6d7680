using System;

internal sealed class ActionRouter
{
    ActionTracker _tracker;

    public ActionRouter()
    {
        _tracker = new ActionTracker();
    }

    public void ActionOne()
    {
        _tracker.Track(ActionTracker.ActionOne);
        LogAction(ActionTracker.ActionOne);
    }

    public void ActionTwo()
    {
        _tracker.Track(ActionTracker.ActionTwo);
        LogAction(ActionTracker.ActionTwo);
    }

    public void ActionThree()
    {
        _tracker.Track(ActionTracker.ActionThree);
        LogAction(ActionTracker.ActionThree);
    }

    public void ActionFour()
    {
        _tracker.Track(ActionTracker.ActionFour);
        LogAction(ActionTracker.ActionFour);
    }

    public void ActionFive()
    {
        _tracker.Track(ActionTracker.ActionFive);
        LogAction(ActionTracker.ActionFive);
    }

    public void ActionSix()
    {
        _tracker.Track(ActionTracker.ActionSix);
        LogAction(ActionTracker.ActionSix);
    }

    public void ActionSeven()
    {
        _tracker.Track(ActionTracker.ActionSeven);
        LogAction(ActionTracker.ActionSeven);
    }

    public void ActionEight()
    {
        _tracker.Track(ActionTracker.ActionEight);
        LogAction(ActionTracker.ActionEight);
    }

    public void ActionNine()
    {
        _tracker.Track(ActionTracker.ActionNine);
        LogAction(ActionTracker.ActionNine);
    }

    public void ActionTen()
    {
        _tracker.Track(ActionTracker.ActionTen);
        LogAction(ActionTracker.ActionTen);
    }

    public void ActionEleven()
    {
        _tracker.Track(ActionTracker.ActionEleven);
        LogAction(ActionTracker.ActionEleven);
    }

    public void ActionTwelve()
    {
        _tracker.Track(ActionTracker.ActionTwelve);
        LogAction(ActionTracker.ActionTwelve);
    }

    public void ActionThirteen()
    {
        _tracker.Track(ActionTracker.ActionThirteen);
        LogAction(ActionTracker.ActionThirteen);
    }

    public void ActionFourteen()
    {
        _tracker.Track(ActionTracker.ActionFourteen);
        LogAction(ActionTracker.ActionFourteen);
    }

    void LogAction(string action)
    {
        Utility.Console.Log(StringLookup.Get(-1237728954) + action);
    }
}
