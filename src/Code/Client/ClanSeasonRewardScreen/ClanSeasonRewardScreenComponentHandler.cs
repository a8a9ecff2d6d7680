using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using UnityEngine;

// The clan season rewards of the player, loaded from the social server: for each, the clan, its rank and the reward, and
// the clan's avatar.
internal sealed class ClanSeasonRewardScreenComponentHandler
{
	readonly FriendRequestFactory requestFactory;
	readonly IAvatarLoader avatarLoader;
	readonly List<string> lines = new List<string>();
	readonly Dictionary<int, Texture2D> avatars = new Dictionary<int, Texture2D>();

	public ClanSeasonRewardScreenComponentHandler(FriendRequestFactory requestFactory, IAvatarLoader avatarLoader)
	{
		this.requestFactory = requestFactory;
		this.avatarLoader = avatarLoader;
	}

	public void LoadRewards(Action onLoaded, Action<ServiceBehaviour> onFailed)
	{
		ClanSeasonRewardsRequest request = requestFactory.Create<ClanSeasonRewardsRequest>();
		request.SetAnswer(new ServiceAnswer<string[]>(delegate(string[] rewards)
		{
			lines.Clear();
			lines.AddRange(rewards);
			avatars.Clear();
			for (int i = 0; i < request.clans.Length; i++)
			{
				int index = i;
				avatarLoader.RequestAvatarImage(request.clans[i], texture => avatars[index] = texture, texture => avatars[index] = texture, true);
			}
			onLoaded();
		}, onFailed)).Execute();
	}

	public int GetCount()
	{
		return lines.Count;
	}

	public string[] GetRewardLines()
	{
		return lines.ToArray();
	}

	public Texture2D GetAvatar(int index)
	{
		Texture2D avatar;
		avatars.TryGetValue(index, out avatar);
		return avatar;
	}
}

// The player's clan season rewards: clan (parameter 31), rank (2) and reward (3), one entry each; shown as one line a reward.
internal sealed class ClanSeasonRewardsRequest : SocialRequest<string, string[]>
{
	public string[] clans;

	public ClanSeasonRewardsRequest() : base(171) { }

	protected override string[] ParseResponse(OperationResponse response)
	{
		clans = (string[])response.Parameters[31];
		int[] ranks = (int[])response.Parameters[2];
		int[] rewards = (int[])response.Parameters[3];
		string[] lines = new string[clans.Length];
		for (int i = 0; i < clans.Length; i++)
			lines[i] = string.Format(StringTableBase<StringTable>.Instance.GetString("strClanSeasonReward"), clans[i], ranks[i], rewards[i]);
		return lines;
	}
}

internal interface IResetSeasonRewardRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<bool>
{
}

// Clears the season rewards of the player named in parameter 1; answers whether there were any.
internal sealed class ResetSeasonRewardRequest : SocialRequest<string, bool>, IResetSeasonRewardRequest
{
	public ResetSeasonRewardRequest() : base(170) { }

	protected override bool ParseResponse(OperationResponse response)
	{
		return (bool)response.Parameters[149];
	}
}
