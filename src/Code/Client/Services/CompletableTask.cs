/*
 * Wraps a retrying, maintenance-aware request as a task whose isDone flag turns true once the
 * request succeeds or fails, or when a subclass calls MarkDone.
 */
using System;
using Svelto.Tasks;

abstract class CompletableTask<T> : MaintenanceAwareRequest<T>, IAbstractTask, ITask
{
    private bool done;

    public CompletableTask(string name, string errorText, int retries) : base(name, errorText, retries)
    {
    }

    public bool isDone
    {
        get
        {
            return done;
        }
    }

    private void SetDone(bool value)
    {
        done = value;
    }

    protected override void OnSucceeded()
    {
        base.OnSucceeded();
        // This runs after the base handler returns, so isDone stays false while that handler runs.
        SetDone(true);
    }

    protected override void OnFailed(Exception exception)
    {
        base.OnFailed(exception);
        SetDone(true);
    }

    protected void MarkDone()
    {
        SetDone(true);
    }
}
