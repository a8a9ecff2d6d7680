/*
 * Fetches the player's crate list, serving it from a static cache unless a reload was forced or
 * nothing is cached yet. On a server response it deserializes the crates, sorts them, refills the
 * cache with a copy, and marks the request done before returning the list.
 */
using System.Collections.Generic;
using Loot;
using System;
using Network;
using ExitGames.Client.Photon;
using Mothership;
using Services;
using Utility;
using Console = Utility.Console;

internal sealed class GetCratesRequest : MaintenanceAwareRequest<List<CrateData>>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<List<CrateData>>, CrateFetchService
{
	private bool forceReload;

	private bool done;

	private bool begun;

	public bool isDone
	{
		get
		{
			return done;
		}
	}

	public GetCratesRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237758357), 0)
	{
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	protected override byte GetOperationCode()
	{
		return 78;
	}

	public void ForceReload()
	{
		forceReload = true;
	}

	// Sends the request ahead of the task runner, whose first step then finds it begun and only waits for it.
	public void BeginExecute()
	{
		Execute();
		begun = true;
	}

	public override void Execute()
	{
		// Consumes the flag set by BeginExecute, so only the next Execute call is skipped.
		if (begun)
		{
			begun = false;
			return;
		}
		if (forceReload || FriendListState.CachedCrates == null)
		{
			base.Execute();
		}
		else
		{
			Console.Log(StringLookup.Get(-1237761592));
			// The cache is copied so the caller can change its list without altering the cached
			// one.
			List<CrateData> crates = new List<CrateData>();
			for (int i = 0; i < FriendListState.CachedCrates.Count; i++)
			{
				crates.Add(FriendListState.CachedCrates[i]);
			}
			// Done is set before success is reported, so a callback that checks isDone already
			// sees it complete.
			SetDone(true);
			GetAnswer().succeed(crates);
		}
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.OperationCode = GetOperationCode();
		Console.Log(StringLookup.Get(-1237761766));
		System.Collections.Generic.Dictionary<byte, object> parameters = new System.Collections.Generic.Dictionary<byte, object>();
		// Key 84 is also where the response's crate bytes are read from.
		parameters.Add(84, new string[0]);
		parameters.Add(90, true);
		operationRequest.Parameters = parameters;
		return operationRequest;
	}

	protected override List<CrateData> ParseResponse(OperationResponse response)
	{
		List<CrateData> crates = new List<CrateData>();
		crates = CrateSerializer.Deserialize((byte[])response[84]);
		// Crates from tutorial or level-up sources sort first, and the rest sort by Kind. When
		// both are from those sources the result is -1 either way, so their relative order is not
		// fixed.
		crates.Sort(delegate(CrateData first, CrateData second)
		{
			if (first.Source == CrateSource.Tutorial || first.Source == CrateSource.LevelUp)
			{
				return -1;
			}
			if (second.Source == CrateSource.Tutorial || second.Source == CrateSource.LevelUp)
			{
				return 1;
			}
			return first.Kind.CompareTo(second.Kind);
		});
		// The cache gets its own copy, separate from the list that is returned.
		FriendListState.CachedCrates = new List<CrateData>();
		for (int i = 0; i < crates.Count; i++)
		{
			FriendListState.CachedCrates.Add(crates[i]);
		}
		SetDone(true);
		return crates;
	}
}
