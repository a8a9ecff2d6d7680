/*
 * Keeps a symmetric map from each object's instance ID to the IDs it currently touches.
 * SetPairCollision updates the map, and it is purged whenever the grid reports a cube removed.
 * Objects passed to Enqueue are checked one at a time during physics ticks: one tick takes the
 * object, the next is skipped, and the one after checks whether it still collides. A
 * still-colliding object is flagged invalid, reported in an error dialog, and its entry is removed
 * from the collider registry. Otherwise the object moves to the verified collision layer and its
 * pairs are cleared.
 */
using System.Collections.Generic;
using Mothership;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

sealed class CollisionResolver : IDependenciesInjectedListener, IPhysicallyTickable, ITickableBase {
    // GameObject:colliders
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<int>> collisionsPairs = new Dictionary<int, HashSet<int>>();
    /// <summary>
    /// Objects waiting for the delayed check. Null entries are taken off the queue and skipped.
    /// </summary>
    private System.Collections.Generic.Queue<UnityEngine.GameObject> objectsToCheck = new Queue<GameObject>();
    /// <summary>
    /// The object taken from the queue and awaiting its check; only one is in flight at a time.
    /// </summary>
    private GameObject gameObjectToChecked;
    /// <summary>
    /// Only tested for zero or non-zero, so any positive value delays the check by exactly one
    /// tick.
    /// </summary>
    private int framesToSkip;

    [Inject]
    internal GridService ObjectRegistry { private get; set; }
    [Inject]
    internal NodeRepository ColliderRegistry { private get; set; }
    [Inject]
    internal PieceGroupMover LayerSetup { private get; set; }
    [Inject]
    internal ICollisionIndicatorManagementComponent CollisionIndicators { private get; set; }

    /// <summary>
    /// Runs after injection, so ObjectRegistry is set. A removed cube is dropped from its own entry
    /// and from every other set.
    /// </summary>
    void IDependenciesInjectedListener.OnDependenciesInjected () {
        ObjectRegistry.AddCubeRemovedListener( (position, cube) => {
            RemoveAllCollisionPairs(cube.gameObject);
        });
    }

    public void SetPairCollision(GameObject objectA, GameObject objectB, bool colliding) {
        int instanceIdA = objectA.GetInstanceID();
        int instanceIdB = objectB.GetInstanceID();

        // Both directions are stored, so each object's entry lists the other. The HashSet makes
        // repeated contact reports for the same pair harmless.
        if (colliding) {
            AddCollisionPair(instanceIdA, instanceIdB);
            AddCollisionPair(instanceIdB, instanceIdA);
            return;
        }
        RemoveCollisionPair(instanceIdA, instanceIdB);
        RemoveCollisionPair(instanceIdB, instanceIdA);
    }

    void AddCollisionPair (int instanceIdA, int instanceIdB) {
        if (collisionsPairs.ContainsKey(instanceIdA)) {
            collisionsPairs[instanceIdA].Add(instanceIdB);
            return;
        }
        var newCollisionSet = new HashSet<int>();
        newCollisionSet.Add(instanceIdB);
        collisionsPairs[instanceIdA] = newCollisionSet;
    }

    void RemoveAllCollisionPairs (GameObject removedObject) {
        int instanceId = removedObject.GetInstanceID();
        if (collisionsPairs.ContainsKey(instanceId)) {
            collisionsPairs.Remove(instanceId);
        }
        // Removing the ID from other sets can leave those sets empty, which is why
        // IsStillColliding checks the count and not only the key.
        foreach (KeyValuePair<int, HashSet<int>> pair in collisionsPairs) {
            if (pair.Value != null && pair.Value.Contains(instanceId)) {
                pair.Value.Remove(instanceId);
            }
        }
    }

    void RemoveCollisionPair (int instanceIdA, int instanceIdB) {
        if (collisionsPairs.ContainsKey(instanceIdA)) {
            HashSet<int> previousCollidingObjects = collisionsPairs[instanceIdA];
            previousCollidingObjects.Remove(instanceIdB);
            // Empty sets are dropped here, so a key normally means at least one contact.
            if (previousCollidingObjects.Count == 0) {
                collisionsPairs.Remove(instanceIdA);
                return;
            }
            collisionsPairs[instanceIdA] = previousCollidingObjects;
        }
    }

    bool IsStillColliding (GameObject objectToCheck) {
        int instanceId = objectToCheck.GetInstanceID();
        if (collisionsPairs.ContainsKey(instanceId)) {
            int collidingCount = collisionsPairs[instanceId].Count;
            if (collidingCount > 0) {
                CollisionIndicators.SetPlacementValid(objectToCheck, false);
                return true;
            }
        }
        // Only objects carrying a CubeCollisionCheckerComponent are moved and have their pairs
        // cleared; any other object just returns false.
        CubeCollisionCheckerComponent collisionChecker = objectToCheck.GetComponent<CubeCollisionCheckerComponent>();
        if(collisionChecker != null) {
            collisionChecker.MoveToVerifiedCollisionLayer();
            RemoveAllCollisionPairs(objectToCheck);
        }
        return false;
    }

    public void Enqueue(GameObject gameObjectToCheck) {
        objectsToCheck.Enqueue(gameObjectToCheck);
    }

    public void PhysicsTick (float deltaSec) {
        // Example: tick 1 takes an object and sets framesToSkip, tick 2 skips both blocks and
        // resets it to zero, and tick 3 runs the check. A null taken from the queue leaves
        // framesToSkip at zero, so the next tick takes another object.
        if (objectsToCheck.Count > 0 && gameObjectToChecked == null && framesToSkip == 0) {
            gameObjectToChecked = objectsToCheck.Dequeue();
            if (gameObjectToChecked != null) {
                framesToSkip = 2;
            }
            return;
        }
        if (framesToSkip == 0 && gameObjectToChecked != null) {
            if (IsStillColliding(gameObjectToChecked)) {
                ErrorLogger.Log(StringLookup.Get(-1237775610), StringLookup.Get(-1237775570) + gameObjectToChecked.GetType().ToString(), null, null);
                Debug.Log(StringLookup.Get(-1237775515) + gameObjectToChecked.GetType().ToString());
                ErrorDialogueService.ShowError(new ConfirmationDialogData(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237775740)), StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237775711))), null, true);
                HashSet<ChunkDamageEntry> entries = ObjectRegistry.GetEntries();
                // Only the first entry whose cube object is the checked object is removed.
                foreach (ChunkDamageEntry entry in entries) {
                    GameObject chunkObject = ObjectRegistry.GetCubeObject(entry.gridPosition);
                    if (chunkObject == gameObjectToChecked) {
                        ColliderRegistry.RemoveEntry(entry);
                        break;
                    }
                }
            }
            gameObjectToChecked = null;
        }
        if (framesToSkip > 0) {
            framesToSkip = 0;
        }
    }
}
