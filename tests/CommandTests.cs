using GameServer;
using Network.Events;
using Svelto.Command;
using Xunit;

public class CommandTests : IClassFixture<MainContextFixture>
{
	readonly MainCompositionRoot root;
	readonly ICommandBuilder commands;
	readonly Server game = Server.Get("game");

	public CommandTests(MainContextFixture fixture)
	{
		Server.ResetAll();
		root = fixture.root;
		commands = root.container.Build<ICommandBuilder>();
	}

	// Checks the last event the game server got is of that code and reads its payload into data.
	T Sent<T>(NetworkEvent code, T data) where T : SerializableData
	{
		var sent = game.Received[game.Received.Count - 1];
		Assert.Equal((byte)code, sent.Parameters[244]);
		data.Deserialize((byte[])sent.Parameters[245]);
		return data;
	}

	static ICommand Inject<T>(T command, object payload) where T : ICommand { return ((IInjectableCommand<object>)command).Inject(payload); }

	[Fact]
	public void ClientPingIsSentWithItsLatency()
	{
		Inject(commands.Build<SetClientPingCommand>(), new ClientPingData { latency = 85 }).Execute();
		Assert.Equal(85, Sent(NetworkEvent.SetClientPing, new ClientPingData()).latency);
		Assert.Equal(new[] { 85 }, game.Received[0].Parameters[252]);
	}

	[Fact]
	public void ReadyEffectIsSentForItsPlayer()
	{
		Inject(commands.Build<ActivateReadyEffectCommand>(), new mg { hsw = 4 }).Execute();
		Assert.Equal(4, Sent(NetworkEvent.ActivateReadyEffect, new mg()).hsw);
	}

	[Fact]
	public void RespawnPointIsRequested()
	{
		commands.Build<RequestRespawnCommand>().Execute();
		Sent(NetworkEvent.RequestRespawnPoint, new SerializableData());
		Assert.Empty((byte[])game.Received[0].Parameters[245]);
	}

	[Fact]
	public void ClockCyclesAreRequestedOnlyWhenTheAttackEarnsThem()
	{
		root.container.Build<btw>().cyclesPerHit[BuildModeType.Recon] = 2.5f;
		var attack = new AttackMessage(3, 8, 4, BuildModeType.Recon);
		commands.Build<AwardClockCyclesCommand>().Inject(ref attack).Execute();
		var award = Sent(NetworkEvent.AwardClockCyclesRequest, new oa(0, 0f));
		Assert.Equal((3, 10f, BuildModeType.Recon), (award.playerId, award.clockCycles, award.buildModeType));
		attack = new AttackMessage(3, 8, 4, BuildModeType.StartBattle);
		commands.Build<AwardClockCyclesCommand>().Inject(ref attack).Execute();
		Assert.Single(game.Received);
	}

	[Fact]
	public void HudContextBuildsTheClockCycleAward()
	{
		root.container.Build<btw>().cyclesPerHit[BuildModeType.Spawn] = 1f;
		var attack = new AttackMessage(6, 0, 2, BuildModeType.Spawn);
		root.container.Inject(new BuildContextProvider()).BuildHud().Inject(ref attack).Execute();
		Assert.Equal(2f, Sent(NetworkEvent.AwardClockCyclesRequest, new oa(0, 0f)).clockCycles);
	}
}
