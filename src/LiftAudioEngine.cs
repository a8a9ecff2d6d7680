/// <summary>
/// Keeps one lift sound per owner entity in step with that owner's lift parts. Parts are grouped by
/// owner ID as they are added or removed or change status, and each regrouping counts the owner's
/// enabled parts, averages their audio levels and picks the sound event from the rounded average.
/// Each tick then passes every owner that has a sound playing its lowering, lifting and power
/// values, sending a parameter only when it differs from the last value sent. The node database
/// must be set through nodesDB before any add, status change or tick.
/// </summary>
internal sealed class LiftAudioEngine : Svelto.ECS.SingleNodeEngine<LiftPartAudioNode>, Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
	/// <summary>
	/// Lift part nodes grouped by owner ID; 20 is only an initial capacity.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, Svelto.DataStructures.FasterList<LiftPartAudioNode>> nodesByOwner = new System.Collections.Generic.Dictionary<int, Svelto.DataStructures.FasterList<LiftPartAudioNode>>(20);

	/// <summary>
	/// Last parameter values sent, keyed by lift audio node ID. A missing entry reads as all zeros,
	/// so a zero value is not sent until a nonzero one has been.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, (float lowering, float lifting, float power)> lastPowers = new System.Collections.Generic.Dictionary<int, (float lowering, float lifting, float power)>(20);

	private Svelto.ECS.IEngineNodeDB nodesDatabase;

	/// <summary>
	/// Creates the owner's list on first use, then refreshes that owner's sound and subscribes to
	/// the part's status dispatcher so later status changes reach OnStatusChanged.
	/// </summary>
	protected override void Add(LiftPartAudioNode node)
	{
		if (!nodesByOwner.TryGetValue(node.owner.GetOwnerId(), out var nodes))
		{
			nodes = new Svelto.DataStructures.FasterList<LiftPartAudioNode>();
			nodesByOwner[node.owner.GetOwnerId()] = nodes;
		}
		nodes.Add(node);
		UpdateAudio(nodes, node.owner.GetOwnerId());
		node.status.GetStatusDispatcher().subscribers += OnStatusChanged;
	}

	protected override void Remove(LiftPartAudioNode node)
	{
		if (nodesByOwner.TryGetValue(node.owner.GetOwnerId(), out var nodes))
		{
			nodes.UnorderredRemove(node);
		}
		UpdateAudio(nodes, node.owner.GetOwnerId());
		node.status.GetStatusDispatcher().subscribers -= OnStatusChanged;
	}

	/// <summary>
	/// The dispatcher passes the part's node ID, which is looked up again to find its owner.
	/// </summary>
	private void OnStatusChanged(IPartStatus signal, int nodeId)
	{
		if (GetNodesDB().QueryNode<LiftPartAudioNode>(nodeId, out var node))
		{
			if (!nodesByOwner.TryGetValue(node.owner.GetOwnerId(), out var nodes))
			{
				nodes.UnorderredRemove(node);
			}
			UpdateAudio(nodes, node.owner.GetOwnerId());
		}
	}

	/// <summary>
	/// Counts the owner's parts that are not disabled and averages their audio levels. For example,
	/// levels 2 and 3 give 2.5. With no active parts the division is 0/0, but a count of zero sends
	/// PlayLiftAudio down its stop branch, which never reads the average.
	/// </summary>
	private void UpdateAudio(Svelto.DataStructures.FasterList<LiftPartAudioNode> nodes, int ownerId)
	{
		int activeCount = 0;
		float totalLevel = 0f;
		for (int i = 0; i < nodes.Count; i++)
		{
			LiftPartAudioNode node = nodes[i];
			if (node.owner.GetOwnerId() == ownerId && !node.status.IsDisabled())
			{
				activeCount++;
				totalLevel += node.audio.audioLevel;
			}
		}
		PlayLiftAudio(activeCount, totalLevel / activeCount, ownerId);
	}

	/// <summary>
	/// Does nothing when no audio manager instance exists. An empty playingAudio means no sound is
	/// playing, and Tick skips such owners. The event name is a looked-up prefix plus the rounded
	/// level, and the sound is stopped and restarted only when that name changes.
	/// </summary>
	private void PlayLiftAudio(int activeCount, float averageLevel, int ownerId)
	{
		if (Fabric.EventManager.Instance == null)
		{
			return;
		}
		if (GetNodesDB().QueryNode<LiftAudioNode>(ownerId, out var node))
		{
			ILiftAudioComponent liftAudio = node.liftAudio;
			UnityEngine.GameObject audioGO = node.audioHolder.audioGO;
			if (activeCount == 0)
			{
				Fabric.EventManager.Instance.PostEvent(liftAudio.playingAudio, Fabric.EventAction.StopSound, null, audioGO);
				liftAudio.playingAudio = string.Empty;
			}
			else
			{
				// RoundToInt rounds halves to the even integer, so an average of 2.5 becomes 2 and
				// 3.5 becomes 4. The rounded value is written back to the owner's level.
				node.audio.audioLevel = UnityEngine.Mathf.RoundToInt(averageLevel);
				string text = StringLookup.Get(-1237802605) + node.audio.audioLevel;
				if (text != liftAudio.playingAudio)
				{
					Fabric.EventManager.Instance.PostEvent(liftAudio.playingAudio, Fabric.EventAction.StopSound, null, audioGO);
					liftAudio.playingAudio = text;
					Fabric.EventManager.Instance.PostEvent(liftAudio.playingAudio, Fabric.EventAction.PlaySound, null, audioGO);
				}
			}
		}
	}

	private Svelto.ECS.IEngineNodeDB GetNodesDB()
	{
		return nodesDatabase;
	}

	/// <summary>
	/// Power goes to the lifting parameter while lifting and otherwise to lowering while lowering;
	/// the other stays zero. The power parameter itself is sent in every state.
	/// </summary>
	public void Tick(float deltaSec)
	{
		Svelto.DataStructures.FasterReadOnlyListCast<Svelto.ECS.INode, LiftAudioNode> nodes = GetNodesDB().QueryNodes<LiftAudioNode>();
		for (int i = 0; i < nodes.Count; i++)
		{
			LiftAudioNode audioNode = nodes[i];
			ILiftAudioComponent liftAudio = audioNode.liftAudio;
			if (liftAudio.playingAudio == string.Empty)
			{
				continue;
			}
			UnityEngine.GameObject audioGO = audioNode.audioHolder.audioGO;
			ILiftStateComponent liftState = audioNode.liftState;
			float power = audioNode.powerState.power;
			float loweringPower = 0f;
			float liftingPower = 0f;
			float currentPower = power;
			if (liftState.lifting)
			{
				liftingPower = power;
			}
			else if (liftState.lowering)
			{
				loweringPower = power;
			}
			lastPowers.TryGetValue(audioNode.ID, out var last);
			if (loweringPower != last.lowering)
			{
				Fabric.EventManager.Instance.SetParameter(liftAudio.playingAudio, StringLookup.Get(-1237802371), loweringPower, audioGO);
				last.lowering = loweringPower;
			}
			if (liftingPower != last.lifting)
			{
				Fabric.EventManager.Instance.SetParameter(liftAudio.playingAudio, StringLookup.Get(-1237802387), liftingPower, audioGO);
				last.lifting = liftingPower;
			}
			if (currentPower != last.power)
			{
				Fabric.EventManager.Instance.SetParameter(liftAudio.playingAudio, StringLookup.Get(-1237763088), power, audioGO);
				last.power = currentPower;
			}
			// Writes the tuple back because it is a value copy, so the updated fields would
			// otherwise be lost.
			lastPowers[audioNode.ID] = last;
		}
	}

	public Svelto.ECS.IEngineNodeDB nodesDB
	{
		// Write-only. It stores the database that GetNodesDB returns.
		set
		{
			nodesDatabase = value;
		}
	}
}
