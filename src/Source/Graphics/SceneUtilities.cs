/*
 * Static helpers for Unity hierarchies: setting layers, finding roots, rigidbodies, cubes and
 * components up the parent chain. It also has URL and number formatting, segment distance, list
 * helpers and a ground check for player machines. CrackDecalPool spawns decals from a pool keyed
 * by the source object's name. OverclockLevelPresenter forwards the local player's clock-cycle
 * events to a bound view and hides it on death or in hardcore style.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

static partial class SceneUtilities
{
    /// <summary>
    /// GetComponentsInChildren with true includes inactive objects and the root itself, so every
    /// transform in the subtree gets the layer. A null root does nothing.
    /// </summary>
    public static void SetLayerRecursive(Transform currentLevel, int layer)
    {
        if (currentLevel == null) {
            return;
        }

        Transform[] childTransformsAnywhere = currentLevel.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < childTransformsAnywhere.Length; i++) {
            childTransformsAnywhere[i].gameObject.layer = layer;
        }
    }

    public static GameObject FindChildByName(GameObject parent, string childName)
    {
        return FindChildByName(parent, childName, false);
    }

    public static T[] GetAllComponents<T>(GameObject parent) where T : Component
    {
        List<T> components = new List<T>();
        GetAllComponents(parent, ref components);
        return components.ToArray();
    }

    /// <summary>
    /// Checks the given transform first and then recurses to its parent. It returns null after
    /// passing the root, and the recursion is as deep as the hierarchy.
    /// </summary>
    public static T FindComponentInParents<T>(Transform parent) where T : Component
    {
        if (parent == null) {
            return null;
        }

        T component = parent.GetComponent<T>();
        if (component != null) {
            return component;
        }

        return FindComponentInParents<T>(parent.parent);
    }

    /// <summary>
    /// Uses a fixed fallback URL when the page URL contains a certain marker, is empty, or the app
    /// is not running as a web player. The result is then cut down to its directory.
    /// </summary>
    public static string GetBaseUrl()
    {
        string url = Application.absoluteURL;
        Utility.Console.Log(StringLookup.Get(-1237719388) + url);
        if (url.Contains(StringLookup.Get(-1237719381)) || url == string.Empty || !Application.isWebPlayer)
        {
            url = StringLookup.Get(-1237719335);
        }
        string baseUrl = GetDirectoryUrl(url);
        Utility.Console.LogWarning(StringLookup.Get(-1237719304) + baseUrl);
        return baseUrl;
    }

    /// <summary>
    /// Three ranges: below 10000 the value is formatted as is, below one million it is floored to
    /// thousands (25,700 gives 25), and anything larger is floored to millions (3,400,000 gives 3).
    /// Negative values fall into the first branch.
    /// </summary>
    public static string FormatCompactNumber(float value)
    {
        if (value < 10000f)
        {
            return string.Format(StringLookup.Get(-1237719316), value);
        }
        if (value < 1e+06f)
        {
            float thousands = Mathf.Floor(value / 1000f);
            return string.Format(StringLookup.Get(-1237719535), thousands);
        }
        float millions = Mathf.Floor(value / 1e+06f);
        return string.Format(StringLookup.Get(-1237719545), millions);
    }

    /// <summary>
    /// Rebuilds the URL from scheme, authority and AbsolutePath, which drops any query or fragment.
    /// It then keeps everything up to and including the last separator. new Uri throws
    /// UriFormatException for relative or malformed input, and if the separator is missing
    /// LastIndexOf returns -1, so the result is empty.
    /// </summary>
    public static string GetDirectoryUrl(string url)
    {
        Uri uri = new Uri(url);
        string directory = uri.Scheme + StringLookup.Get(-1237719499) + uri.Authority + uri.AbsolutePath;
        int cutIndex = directory.LastIndexOf(StringLookup.Get(-1237741652)) + 1;
        directory = directory.Remove(cutIndex, directory.Length - cutIndex);
        return directory;
    }

    /// <summary>
    /// Returns the vector from the point to the closest point on the segment, by projecting onto
    /// the segment and clamping t to 0..1. Example: start (0,0,0), end (10,0,0), point (4,3,0)
    /// gives t = 40/100 = 0.4, projection (4,0,0), result (0,-3,0). A zero-length segment returns
    /// start minus point, which avoids dividing by zero.
    /// </summary>
    public static Vector3 DistanceVectorToSegment(Vector3 segmentStart, Vector3 segmentEnd, Vector3 point)
    {
        Vector3 segment = segmentEnd - segmentStart;
        float sqrLength = Vector3.SqrMagnitude(segment);
        if (sqrLength == 0f)
        {
            return segmentStart - point;
        }
        float t = Vector3.Dot(point - segmentStart, segment) / sqrLength;
        if (t < 0f)
        {
            return segmentStart - point;
        }
        if (t > 1f)
        {
            return segmentEnd - point;
        }
        Vector3 projection = segmentStart + t * segment;
        return projection - point;
    }

    /// <summary>
    /// Climbs to the topmost ancestor. If the transform has no parent, its own game object is
    /// returned.
    /// </summary>
    public static GameObject GetRootObject(Transform transform)
    {
        while (transform.parent != null)
        {
            transform = transform.parent;
        }
        return transform.gameObject;
    }

    /// <summary>
    /// Starts from the parent, so a rigidbody on the given transform itself is ignored.
    /// FindParentRigidbody, by contrast, checks the starting transform first.
    /// </summary>
    public static GameObject FindParentRigidbodyObject(Transform transform)
    {
        for (transform = transform.parent; transform != null; transform = transform.parent)
        {
            if (transform.GetComponent<Rigidbody>() != null)
            {
                return transform.gameObject;
            }
        }
        return null;
    }

    public static Rigidbody FindParentRigidbody(Transform transform)
    {
        for (; transform != null; transform = transform.parent)
        {
            Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                return rigidbody;
            }
        }
        return null;
    }

    /// <summary>
    /// Includes the starting transform. This returns the cube's transform, while FindParentCube
    /// returns the component itself.
    /// </summary>
    public static Transform FindParentCubeTransform(Transform transform)
    {
        CubeInstance cube = null;
        for (; transform != null; transform = transform.parent)
        {
            cube = transform.GetComponent<CubeInstance>();
            if (cube != null)
            {
                return cube.transform;
            }
        }
        return null;
    }

    public static CubeInstance FindParentCube(Transform transform)
    {
        CubeInstance cube = null;
        for (; transform != null; transform = transform.parent)
        {
            cube = transform.GetComponent<CubeInstance>();
            if (cube != null)
            {
                return cube;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes in constant time without keeping order, because the last element moves into the
    /// freed slot. Example: [a,b,c,d] with index 1 becomes [a,d,c]. Removing the last index copies
    /// it onto itself and then drops it, and an empty list throws.
    /// </summary>
    public static void RemoveAtSwap<T>(this List<T> list, int index)
    {
        int lastIndex = list.Count - 1;
        list[index] = list[lastIndex];
        list.RemoveAt(lastIndex);
    }

    /// <summary>
    /// Fisher-Yates shuffle. The integer Random.Range excludes its upper bound, so i + 1 lets j be
    /// any index from 0 to i. Lists of zero or one element are left unchanged.
    /// </summary>
    public static void Shuffle<T>(this FasterList<T> list)
    {
        for (int i = list.Count - 1; i >= 1; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T item = list[j];
            list[j] = list[i];
            list[i] = item;
        }
    }

    /// <summary>
    /// Round-trips the text through UTF-8 bytes, so characters that UTF-8 cannot encode come back
    /// as replacement characters.
    /// </summary>
    public static string NormalizeUtf8(string text)
    {
        Encoding encoding = Encoding.UTF8;
        byte[] bytes = encoding.GetBytes(text);
        return encoding.GetString(bytes);
    }

    public static Texture2D CreateBlankTexture()
    {
        return new Texture2D(216, 116, TextureFormat.RGB24, false);
    }

    /// <summary>
    /// Non-player targets, and players without a spawn context, count as grounded. The ray length
    /// is distance plus half the machine height, so 0.5 with height 4 gives 2.5. The first ray goes
    /// straight down from the center of mass, and a second ray along the body's own down axis lets
    /// tilted machines still hit the ground.
    /// </summary>
    public static bool HasGroundBelow(Rigidbody rigidbody, TargetType targetType, float distance, HardpointService hardpoints, MachineSpawnContexts machines)
    {
        if (targetType != TargetType.Player)
        {
            return true;
        }
        Transform transform = rigidbody.transform;
        GameObject root = GetRootObject(transform);
        int machineId = hardpoints.FindTargetId(targetType, root);
        MachineSpawnContext context = machines.GetContext(machineId);
        if (context == null)
        {
            return true;
        }
        Vector3 size = context.Dimensions.Size;
        float rayLength = distance + size.y * 0.5f;
        bool hit = Physics.Raycast(rigidbody.worldCenterOfMass, Vector3.down, rayLength, LegConstants.GroundLayerMask);
        if (!hit)
        {
            hit = Physics.Raycast(rigidbody.worldCenterOfMass, -transform.up, rayLength, LegConstants.GroundLayerMask);
        }
        return hit;
    }
}

/// <summary>
/// The generator lambda reads _currentGameObject when the pool calls it, so Preallocate and Spawn
/// set that field before asking the pool. New clones keep the source's name and start inactive.
/// </summary>
sealed class CrackDecalPool
{
    Func<CrackDecalProjectorAutoRecycleBehaviour> _generateRecycledSfx;
    GameObject                                    _currentGameObject;

    public CrackDecalPool()
    {
        _generateRecycledSfx = () =>
        {
            GameObject sfx       = GameObjectFactory.Build(_currentGameObject);
            sfx.name             = _currentGameObject.name;

            sfx.SetActive(false);

            return sfx.GetComponent<CrackDecalProjectorAutoRecycleBehaviour>();
        };
    }

    [Inject]
    public IGameObjectFactory GameObjectFactory
    {
        get; set;
    }

    [Inject]
    public ComponentPool ObjectPool
    {
        get; set;
    }

    public void Preallocate(GameObject sfxRoot, int warmupValue)
    {
        _currentGameObject     = sfxRoot;

        ObjectPool.Preallocate(sfxRoot.name, warmupValue, _generateRecycledSfx);
    }

    public CrackDecalProjectorAutoRecycleBehaviour Spawn(GameObject sfxRoot, Vector3 position, Vector3 scale, float duration)
    {
        _currentGameObject = sfxRoot;
        CrackDecalProjectorAutoRecycleBehaviour instance = ObjectPool.Use(sfxRoot.name, _generateRecycledSfx);

        // Adds the source root's world y to the requested height, so the y passed in is treated as
        // an offset from that root.
        position.y += sfxRoot.transform.position.y;

        instance.transform.position = position;
        instance.SetBaseDuration(duration);

        instance.gameObject.SetActive(true);
        instance.transform.localScale = scale;

        return instance;
    }
}

/// <summary>
/// Bind must be called before clock or death events arrive, because every handler uses
/// _overclockLevelView directly. Bind hides the view, and the action scheduled on injection shows
/// it again.
/// </summary>
sealed class OverclockLevelPresenter : IWaitForFrameworkDestruction, IDependenciesInjectedListener, IHudStyleElement, IOverclockLevelPresenter
{
    OverclockLevelView      _overclockLevelView;

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        ClockEvents.AddLevelUpListener(OnLevelUp);
        ClockEvents.AddClockUpdatedListener(OnClockUpdated);
        ClockEvents.AddResetListener(OnReset);

        // Showing the view is deferred through the scheduler, and the view reference is read only
        // when that action runs.
        UiScheduler.Schedule(() => { _overclockLevelView.gameObject.SetActive(true); });

        PlayerDeathEvents.AddListener(OnPlayerDeathChanged);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        ClockEvents.RemoveLevelUpListener(OnLevelUp);
        ClockEvents.RemoveClockUpdatedListener(OnClockUpdated);
        ClockEvents.RemoveResetListener(OnReset);
        PlayerDeathEvents.RemoveListener(OnPlayerDeathChanged);
    }

    [Inject]
    public ClockCycleService ClockEvents { private get; set; }

    [Inject]
    public ColliderSource Targets { private get; set; }

    [Inject]
    public ItemNotifier UiScheduler { private get; set; }

    [Inject]
    public IIntBoolEvents PlayerDeathEvents { private get; set; }

    [Inject]
    public HudStyleRegistry ViewRegistry { private get; set; }

    /// <summary>
    /// The view is hidden while the entity is dead and shown again when it is alive.
    /// </summary>
    void OnPlayerDeathChanged(int entityId, bool isDead)
    {
        _overclockLevelView.gameObject.SetActive(isDead == false);
    }

    public void Bind(OverclockLevelView overclockLevelView)
    {
        _overclockLevelView = overclockLevelView;
        _overclockLevelView.SwitchToActiveMode();
        _overclockLevelView.gameObject.SetActive(false);
        ViewRegistry.Register(this);
    }

    public void Unbind(OverclockLevelView overclockLevelView)
    {
        ViewRegistry.Unregister(this);
        _overclockLevelView = null;
    }

    /// <summary>
    /// Clocks are floored before display, so 12.7 is shown as 12. Events for anyone other than the
    /// local player are ignored.
    /// </summary>
    void OnClockUpdated(int id, float totalCycles, float clocks, float cyclesToReachNextLevel)
    {
        if (Targets.IsLocalPlayer(TargetType.Player, id))
        {
            _overclockLevelView.UpdateClockCycles(Mathf.FloorToInt(clocks), cyclesToReachNextLevel);
        }
    }

    void OnLevelUp(int id, uint newLevel)
    {
        if (Targets.IsLocalPlayer(TargetType.Player, id))
        {
            _overclockLevelView.LevelUp(newLevel);
        }
    }

    void OnReset(int id, uint resetLevel)
    {
        if (Targets.IsLocalPlayer(TargetType.Player, id))
        {
            _overclockLevelView.Reset(resetLevel);
        }
    }

    /// <summary>
    /// Only HARDCORE changes anything: it hides the view. Every other style leaves visibility as it
    /// is.
    /// </summary>
    public void SetStyle (CursorMode style)
    {
        switch (style) {
            case CursorMode.HARDCORE:
                _overclockLevelView.gameObject.SetActive(false);
                break;
        }
    }
}
