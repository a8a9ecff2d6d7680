/*
 * Answers respawn requests with a free spawn point for the player's team. The engine collects AI
 * agent nodes and cluster nodes, and keeps the single player target node, as nodes are added and
 * removed. When the observer fires, it finds the team base among the clusters, picks a spawning
 * point, and sends that point's position, rotation and team ID as a reliable FreeRespawnPoint
 * event.
 */
using System;
using Network.Events;
using Simulation.SinglePlayer;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

sealed class RespawnEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, INodeEngine<INode>
{
    private PlayerTargetNode playerTarget;
    private RespawnRequestObserver respawnObserver;
    private INetworkEventSink networkSender;
    private FasterList<AIAgentDataComponentsNode> aiAgents = new FasterList<AIAgentDataComponentsNode>();
    private FasterList<ClusterNode> clusters = new FasterList<ClusterNode>();

    public RespawnEngine(RespawnRequestObserver observer)
    {
        respawnObserver = observer;
        // Registered in the constructor and removed in OnFrameworkDestroyed, so the observer stops
        // calling into this engine after teardown.
        respawnObserver.AddAction(SendFreeRespawnPoint);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        respawnObserver.RemoveAction(SendFreeRespawnPoint);
    }

    Type[] INodesEngine.AcceptedNodes()
    {
        return new Type[] { typeof(AIAgentDataComponentsNode), typeof(PlayerTargetNode), typeof(ClusterNode) };
    }

    void INodeEngine<INode>.Add(INode node)
    {
        if (node is AIAgentDataComponentsNode)
        {
            aiAgents.Add(node as AIAgentDataComponentsNode);
        }
        else if (node is ClusterNode)
        {
            clusters.Add(node as ClusterNode);
        }
        else if (node is PlayerTargetNode)
        {
            playerTarget = node as PlayerTargetNode;
        }
    }

    void INodeEngine<INode>.Remove(INode node)
    {
        if (node is AIAgentDataComponentsNode)
        {
            // Unordered removal may reorder the list. IsSpawningPointFree scans every agent, so
            // the order does not change its result.
            aiAgents.UnorderredRemove(node as AIAgentDataComponentsNode);
        }
        else if (node is ClusterNode)
        {
            clusters.UnorderredRemove(node as ClusterNode);
        }
        else if (node is PlayerTargetNode)
        {
            // Only one player target is kept: a later Add replaces it and any Remove of a
            // PlayerTargetNode clears it.
            playerTarget = null;
        }
    }

    [Inject]
    public INetworkEventSink NetworkSender
    {
        get
        {
            return networkSender;
        }
        set
        {
            networkSender = value;
        }
    }

    private void SendFreeRespawnPoint()
    {
        int teamId = playerTarget.playerTargetGameObjectComponent.teamId;
        AttachedWeapon teamBase = FindBaseForTeam(teamId);
        SpawningPoint spawningPoint = ChooseSpawningPoint(teamBase);
        SpawnPointData spawnPointData = new SpawnPointData(spawningPoint.transform.position, spawningPoint.transform.rotation, teamId);
        NetworkSender.SendReliableByIndex(NetworkEvent.FreeRespawnPoint, teamId, spawnPointData);
    }

    private AttachedWeapon FindBaseForTeam(int teamId)
    {
        // Returns the first cluster base whose team ID matches, or null when none matches.
        for (int i = 0; i < clusters.Count; i++)
        {
            AttachedWeapon teamBase = clusters[i].TeamBase;
            if (teamBase.GetTeamId() == teamId)
            {
                return teamBase;
            }
        }
        return null;
    }

    private SpawningPoint ChooseSpawningPoint(AttachedWeapon teamBase)
    {
        // Points are tried in array order, and the first free one wins. If none is free, one is
        // picked at random; Next excludes its upper bound, so the index stays within the array.
        for (int i = 0; i < teamBase.GetSpawningPoints().Length; i++)
        {
            SpawningPoint spawningPoint = teamBase.GetSpawningPoints()[i];
            if (IsSpawningPointFree(spawningPoint))
            {
                return spawningPoint;
            }
        }
        System.Random random = new System.Random(DateTime.UtcNow.Millisecond);
        int index = random.Next(0, teamBase.GetSpawningPoints().Length);
        return teamBase.GetSpawningPoints()[index];
    }

    private bool IsSpawningPointFree(SpawningPoint spawningPoint)
    {
        Vector3 spawnPosition = spawningPoint.transform.position;
        for (int i = 0; i < aiAgents.Count; i++)
        {
            Vector3 agentPosition = aiAgents[i].aiMovementData.position;
            // The squared distance is compared with 50, a radius of about 7.07 units. Example: an
            // agent offset by (5,0,5) gives 50 and does not block the point; an offset of (5,0,4)
            // gives 41 and does.
            if (Vector3.SqrMagnitude(agentPosition - spawnPosition) < 50f)
            {
                return false;
            }
        }
        Vector3 playerPosition = playerTarget.playerTargetGameObjectComponent.rigidBody.worldCenterOfMass;
        // The player blocks a point within the same radius, measured from the rigidbody's world
        // center of mass.
        return Vector3.SqrMagnitude(playerPosition - spawnPosition) >= 50f;
    }
}
