/*
 * Fetches a progress value from the server as operation 5 with no parameters, and keeps the parsed
 * answer in static FriendListState fields so later requests can answer without a round trip.
 * Execute first tries the cached float, then the cached raw data, and calls the base Execute only
 * when neither is present. ParseResponse fills both caches, so a second Execute after a successful
 * reply resolves locally, and Reset clears them to force a fresh server call. The cache paths and
 * ParseResponse each set isDone and progress to 1 and invoke the OnComplete handlers with true.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class PreloadRequest : MaintenanceAwareRequest<ProgressResponse>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ProgressResponse>, IPreloadRequest
{
    private event Action<bool> _onComplete;
    private float _progress;

    public PreloadRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237761603), 3)
    {
    }

    public bool isDone { get; private set; }

    public float GetProgress()
    {
        return _progress;
    }

    private void SetProgress(float progress)
    {
        _progress = progress;
    }

    public IAbstractTask OnComplete(Action<bool> action)
    {
        // Handlers accumulate and are never removed, so each one added fires on every completion;
        // returning this allows chaining.
        _onComplete += action;
        return this;
    }

    protected override byte GetOperationCode()
    {
        return 5;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    public override void Execute()
    {
        if (FriendListState.CachedProgress.HasValue)
        {
            ProgressResponse response = new ProgressResponse();
            response.Value = FriendListState.CachedProgress.Value;

            isDone = true;
            SetProgress(1f);

            // The cached path calls the success callback itself, guarding against a missing answer
            // or callback.
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(response);
            }

            if (_onComplete != null)
            {
                _onComplete(true);
            }
        }
        else if (FriendListState.CachedProgressData != null && FriendListState.CachedProgressData.ContainsKey(StringLookup.Get(-1237761579)))
        {
            ProgressResponse response = new ProgressResponse();
            // Reads the nested value under two lookup keys and narrows it from double to float.
            response.Value = (float)Convert.ToDouble(FriendListState.CachedProgressData[StringLookup.Get(-1237761579)][StringLookup.Get(-1237761596)]);

            isDone = true;
            SetProgress(1f);

            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(response);
            }

            if (_onComplete != null)
            {
                _onComplete(true);
            }
        }
        else
        {
            base.Execute();
        }
    }

    public void Reset()
    {
        // Both fields must be cleared, since Execute falls back to the raw data when only the
        // float is gone.
        FriendListState.CachedProgressData = null;
        FriendListState.CachedProgress = null;
    }

    protected override ProgressResponse ParseResponse(OperationResponse response)
    {
        // Parameter 1 is expected to hold a dictionary of hashtables; any other type fails the
        // cast with InvalidCastException.
        Dictionary<string, Hashtable> data = (Dictionary<string, Hashtable>)response.Parameters[1];
        ProgressResponse parsed = ParseProgress(data);

        FriendListState.CachedProgressData = data;
        FriendListState.CachedProgress = parsed.Value;

        ProgressResponse result = new ProgressResponse();
        result.Value = FriendListState.CachedProgress.Value;

        isDone = true;
        SetProgress(1f);

        if (_onComplete != null)
        {
            _onComplete(true);
        }

        return result;
    }

    private ProgressResponse ParseProgress(Dictionary<string, Hashtable> data)
    {
        ProgressResponse response = new ProgressResponse();
        if (data.ContainsKey(StringLookup.Get(-1237761579)))
        {
            // When the key is missing, the response keeps its default Value.
            response.Value = (float)Convert.ToDouble(data[StringLookup.Get(-1237761579)][StringLookup.Get(-1237761596)]);
        }
        return response;
    }
}
