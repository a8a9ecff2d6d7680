/*
 * Looks up the spawned cube at the payload's grid position for the payload's player and, when one
 * is found, sends its Unity instance id through the injected dispatcher. The payload must be
 * injected before Execute runs.
 */
using UnityEngine;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class DispatchInstanceIdCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
    private CommandPayload payload;

    private HitEffects sceneRegistry;

    private ProfileService playerDataStore;

    private AudioService audioPlayer;

    private PrefabFactory spawnedCubes;

    private InstanceDispatcher instanceIdDispatcher;

    public DispatchInstanceIdCommand() {}

    [Svelto.IoC.Inject]
    public HitEffects SceneRegistry
    {
        private get
        {
            return this.sceneRegistry;
        }
        set
        {
            this.sceneRegistry = value;
        }
    }

    [Svelto.IoC.Inject]
    public ProfileService PlayerDataStore
    {
        private get
        {
            return this.playerDataStore;
        }
        set
        {
            this.playerDataStore = value;
        }
    }

    [Svelto.IoC.Inject]
    public AudioService AudioPlayer
    {
        private get
        {
            return this.audioPlayer;
        }
        set
        {
            this.audioPlayer = value;
        }
    }

    [Svelto.IoC.Inject]
    public PrefabFactory SpawnedCubes
    {
        private get
        {
            return this.spawnedCubes;
        }
        set
        {
            this.spawnedCubes = value;
        }
    }

    [Svelto.IoC.Inject]
    public InstanceDispatcher InstanceIdDispatcher
    {
        private get
        {
            return this.instanceIdDispatcher;
        }
        set
        {
            this.instanceIdDispatcher = value;
        }
    }

    /// <summary>
    /// A payload of any other type becomes null through the as cast, and Execute then fails reading
    /// its fields.
    /// </summary>
    public ICommand Inject(object data)
    {
        this.payload = (data as CommandPayload);
        return this;
    }

    public void Execute()
    {
        UnityEngine.GameObject gameObject = this.SpawnedCubes.FindCube(this.payload.gridPosition, this.payload.playerId);
        // When the lookup gives no live cube, the command does nothing.
        if (!this.IsMissing(gameObject))
        {
            int instanceID = gameObject.GetInstanceID();
            this.InstanceIdDispatcher.Dispatch(ref instanceID);
        }
    }

    /// <summary>
    /// Comparing a UnityEngine.GameObject with == null uses Unity's overloaded equality, so a cube
    /// that was destroyed but is still referenced also counts as missing and nothing is dispatched.
    /// </summary>
    private bool IsMissing(UnityEngine.GameObject gameObject)
    {
        return gameObject == null;
    }
}
