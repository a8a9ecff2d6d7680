/*
 * AnswerTask turns a request that answers through callbacks into a task that can be polled through
 * isDone. ClanLogoRequest loads one logo per injected clan in parallel, packs them into an atlas,
 * stores it on FriendsList.clanLogos and reports it through its answer. PausableTaskPool reuses
 * returned tasks, and LobbyEventListener binds a dispatcher to the shared peer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LobbyServiceLayer.Photon;
using SocialServiceLayer;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

sealed class AnswerTask<T> : IAbstractTask, ITask
{
    public T                answer;
    public ServiceBehaviour behaviour;

    IServiceRequest _request;
    bool            _isDone;

    /// <summary>
    /// Both the success and the failure callbacks set isDone. On success answer holds the result,
    /// and on failure behaviour holds the failure details.
    /// </summary>
    public AnswerTask(IAnswerOnComplete<T> request)
    {
        request.SetAnswer(new ServiceAnswer<T>(OnAnswer, serviceBehaviour =>
        {
            behaviour = serviceBehaviour;
            SetDone(true);
        }));
        _request = (IServiceRequest)request;
    }

    public void Execute()
    {
        _request.Execute();
    }

    public bool isDone
    {
        get { return _isDone; }
    }

    void SetDone(bool done)
    {
        _isDone = done;
    }

    void OnAnswer(T result)
    {
        answer = result;
        SetDone(true);
    }
}

sealed partial class ClanLogoRequest : IServiceRequest, IAbstractTask, ITask, IServiceRequest<IDictionary<string, ClanInfo>>, IAnswerOnComplete<ClanLogoAtlas>, IClanLogoRequest
{
    IServiceAnswer<ClanLogoAtlas>           _answer;
    IDictionary<string, ClanInfo> _clans;
    bool                          _isDone;

    /// <summary>
    /// Case-insensitive keys, so clan keys that differ only in case share one texture entry.
    /// </summary>
    readonly Dictionary<string, Texture2D> _logos = new Dictionary<string, Texture2D>(StringComparer.OrdinalIgnoreCase);

    public bool isDone
    {
        get { return _isDone; }
    }

    void SetDone(bool done)
    {
        _isDone = done;
    }

    public void Inject(IDictionary<string, ClanInfo> clans)
    {
        _clans = clans;
    }

    /// <summary>
    /// Inject and SetAnswer must be called first. A token must be available under the lookup key,
    /// or this throws before any loading starts. After all per-clan loads finish, onComplete packs
    /// the atlas and reports it.
    /// </summary>
    public void Execute()
    {
        string token;
        if (CoroutineUtility.TryGetItem<string>(StringLookup.Get(-1237714182), out token))
        {
            ParallelTaskCollection tasks = new ParallelTaskCollection();
            foreach (KeyValuePair<string, ClanInfo> clan in _clans)
            {
                string clanKey = clan.Key;
                string clanName = clan.Value.ClanName;
                Utility.Console.Log(string.Format(StringLookup.Get(-1237781785), clanName));
                tasks.Add(LoadClanLogo(clanKey, clanName, token));
            }
            Utility.Console.Log(StringLookup.Get(-1237781991));
            tasks.onComplete += () =>
            {
                ReadOnlyDictionary<string, Rect> rects;
                Texture2D atlas;
                TextureAtlasPacker.Pack(_logos, out atlas, out rects);
                FriendsList.clanLogos = new ClanLogoAtlas(atlas, rects);
                OnLogosLoaded(FriendsList.clanLogos);
            };
            TaskRunnerExtensions.Run(tasks);
        }
        else
        {
            throw new Exception(StringLookup.Get(-1237779133));
        }
    }

    public IServiceRequest SetAnswer(IServiceAnswer<ClanLogoAtlas> answer)
    {
        _answer = answer;
        return this;
    }

    /// <summary>
    /// Throws when no answer or no success callback is set, and in that case SetDone is never
    /// reached.
    /// </summary>
    void OnLogosLoaded(ClanLogoAtlas result)
    {
        if (_answer != null && _answer.succeed != null)
        {
            _answer.succeed(result);
        }
        else
        {
            throw new Exception(StringLookup.Get(-1237781929));
        }
        SetDone(true);
    }
}

sealed class PausableTaskPool : IPausableTaskPool
{
    ThreadSafeQueue<PausableTask> _pool = new ThreadSafeQueue<PausableTask>();

    /// <summary>
    /// A pooled task is reset before reuse. When the queue is empty, a new task is created that is
    /// bound to this pool.
    /// </summary>
    public ITaskRoutine Rent()
    {
        PausableTask task;
        if (_pool.TryDequeue(out task))
        {
            task.Reset();
            return task;
        }
        return CreateTask();
    }

    public void Return(PausableTask task)
    {
        _pool.Enqueue(task);
    }

    ITaskRoutine CreateTask()
    {
        return new PausableTask(this);
    }
}

sealed class LobbyEventListener : PhotonEventListener<LobbyEventCode>
{
    /// <summary>
    /// The peer is taken from the ServiceLayerCleanup singleton when the listener is constructed.
    /// </summary>
    public LobbyEventListener(PhotonEventDispatcher dispatcher) : base(dispatcher, ServiceLayerCleanup.GetInstance().GetPeer())
    {
    }
}
