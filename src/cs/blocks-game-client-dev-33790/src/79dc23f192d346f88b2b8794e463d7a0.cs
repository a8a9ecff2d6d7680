internal sealed class LiftAudioEngine : Svelto.ECS.SingleNodeEngine<bjy>, Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
	private System.Collections.Generic.Dictionary<int, Svelto.DataStructures.FasterList<bjy>> nodesByOwner = new System.Collections.Generic.Dictionary<int, Svelto.DataStructures.FasterList<bjy>>(20);

	private System.Collections.Generic.Dictionary<int, (float lowering, float lifting, float power)> lastPowers = new System.Collections.Generic.Dictionary<int, (float lowering, float lifting, float power)>(20);

	private Svelto.ECS.IEngineNodeDB nodesDatabase;

	protected override void Add(bjy node)
	{
		if (!nodesByOwner.TryGetValue(node.vrn.__n7cf884d23ab5f6de68945379(), out var nodes))
		{
			nodes = new Svelto.DataStructures.FasterList<bjy>();
			nodesByOwner[node.vrn.__n7cf884d23ab5f6de68945379()] = nodes;
		}
		nodes.Add(node);
		UpdateAudio(nodes, node.vrn.__n7cf884d23ab5f6de68945379());
		node.vro.__ndeef33de057c09cfa13daba1().subscribers += OnStatusChanged;
	}

	protected override void Remove(bjy node)
	{
		if (nodesByOwner.TryGetValue(node.vrn.__n7cf884d23ab5f6de68945379(), out var nodes))
		{
			nodes.UnorderredRemove(node);
		}
		UpdateAudio(nodes, node.vrn.__n7cf884d23ab5f6de68945379());
		node.vro.__ndeef33de057c09cfa13daba1().subscribers -= OnStatusChanged;
	}

	private void OnStatusChanged(ads signal, int nodeId)
	{
		if (GetNodesDB().QueryNode<bjy>(nodeId, out var node))
		{
			if (!nodesByOwner.TryGetValue(node.vrn.__n7cf884d23ab5f6de68945379(), out var nodes))
			{
				nodes.UnorderredRemove(node);
			}
			UpdateAudio(nodes, node.vrn.__n7cf884d23ab5f6de68945379());
		}
	}

	private void UpdateAudio(Svelto.DataStructures.FasterList<bjy> nodes, int ownerId)
	{
		int activeCount = 0;
		float totalLevel = 0f;
		for (int i = 0; i < nodes.Count; i++)
		{
			bjy node = nodes[i];
			if (node.vrn.__n7cf884d23ab5f6de68945379() == ownerId && !node.vro.__n10fcd162071b8013c58a92fb())
			{
				activeCount++;
				totalLevel += node.vrp.audioLevel;
			}
		}
		PlayLiftAudio(activeCount, totalLevel / activeCount, ownerId);
	}

	private void PlayLiftAudio(int activeCount, float averageLevel, int ownerId)
	{
		if ((UnityEngine.Object)Fabric.EventManager.Instance == (UnityEngine.Object)null)
		{
			return;
		}
		if (GetNodesDB().QueryNode<bzh>(ownerId, out var node))
		{
			cdt aabo = node.aabo;
			UnityEngine.GameObject audioGO = node.aabl.audioGO;
			if (activeCount == 0)
			{
				Fabric.EventManager.Instance.PostEvent(aabo.playingAudio, Fabric.EventAction.StopSound, null, audioGO);
				aabo.playingAudio = string.Empty;
			}
			else
			{
				node.aabp.audioLevel = UnityEngine.Mathf.RoundToInt(averageLevel);
				string text = StringLookup.Get(-1237802605) + node.aabp.audioLevel;
				if (text != aabo.playingAudio)
				{
					Fabric.EventManager.Instance.PostEvent(aabo.playingAudio, Fabric.EventAction.StopSound, null, audioGO);
					aabo.playingAudio = text;
					Fabric.EventManager.Instance.PostEvent(aabo.playingAudio, Fabric.EventAction.PlaySound, null, audioGO);
				}
			}
		}
	}

	private Svelto.ECS.IEngineNodeDB GetNodesDB()
	{
		return nodesDatabase;
	}

	public void Tick(float deltaSec)
	{
		Svelto.DataStructures.FasterReadOnlyListCast<Svelto.ECS.INode, bzh> nodes = GetNodesDB().QueryNodes<bzh>();
		for (int i = 0; i < nodes.Count; i++)
		{
			bzh audioNode = nodes[i];
			cdt aabo = audioNode.aabo;
			if (aabo.playingAudio == string.Empty)
			{
				continue;
			}
			UnityEngine.GameObject audioGO = audioNode.aabl.audioGO;
			em liftState = audioNode.aabm;
			float power = audioNode.aabn.power;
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
				Fabric.EventManager.Instance.SetParameter(aabo.playingAudio, StringLookup.Get(-1237802371), loweringPower, audioGO);
				last.lowering = loweringPower;
			}
			if (liftingPower != last.lifting)
			{
				Fabric.EventManager.Instance.SetParameter(aabo.playingAudio, StringLookup.Get(-1237802387), liftingPower, audioGO);
				last.lifting = liftingPower;
			}
			if (currentPower != last.power)
			{
				Fabric.EventManager.Instance.SetParameter(aabo.playingAudio, StringLookup.Get(-1237763088), power, audioGO);
				last.power = currentPower;
			}
			lastPowers[audioNode.ID] = last;
		}
	}

	public Svelto.ECS.IEngineNodeDB nodesDB
	{
		set
		{
			nodesDatabase = value;
		}
	}
}
