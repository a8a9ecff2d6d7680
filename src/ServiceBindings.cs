/// <summary>
/// Its constructor registers twenty-seven type pairs through the base class's Bind, each pairing an
/// event type with the handler type for it. Only the pairings are declared here; the base class
/// decides how they are used.
/// </summary>
internal sealed class ServiceBindings : EventHandlerBindings, dje, djh
{
	public ServiceBindings()
	{
		Bind<cat, mq>();
		Bind<axh, box>();
		Bind<cas, cce>();
		Bind<FriendInviteReceivedEvent, FriendInviteEventHandler>();
		Bind<awu, csa>();
		Bind<axg, dng>();
		Bind<ju, cor>();
		Bind<tp, chg>();
		Bind<abb, abu>();
		Bind<IEventMarker, PlatoonInviteCancelledHandler>();
		Bind<dqp, amu>();
		Bind<bcw, dqf>();
		Bind<axk, PlatoonMemberLeftEventHandler>();
		Bind<afr, PlatoonMemberStatusHandler>();
		Bind<dni, dfk>();
		Bind<bmf, FriendListUpdatedHandler>();
		Bind<ctb, dhn>();
		Bind<aoa, btc>();
		Bind<bvm, bfj>();
		Bind<aoq, dsz>();
		Bind<adr, aio>();
		Bind<cyu, amv>();
		Bind<ec, auv>();
		Bind<ask, amn>();
		Bind<awt, dku>();
		Bind<fv, dhb>();
		Bind<bny, dvl>();
	}
}
