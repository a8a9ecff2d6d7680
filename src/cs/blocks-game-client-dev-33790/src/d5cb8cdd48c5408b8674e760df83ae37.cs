internal sealed class ServiceBindings : bm, dje, djh
{
	public ServiceBindings()
	{
		euh<cat, mq>();
		euh<axh, box>();
		euh<cas, cce>();
		euh<dtc, FriendInviteEventHandler>();
		euh<awu, csa>();
		euh<axg, dng>();
		euh<ju, cor>();
		euh<tp, chg>();
		euh<abb, abu>();
		euh<IEventMarker, PlatoonInviteCancelledHandler>();
		euh<dqp, amu>();
		euh<bcw, dqf>();
		euh<axk, PlatoonMemberLeftEventHandler>();
		euh<afr, PlatoonMemberStatusHandler>();
		euh<dni, dfk>();
		euh<bmf, bbl>();
		euh<ctb, dhn>();
		euh<aoa, btc>();
		euh<bvm, bfj>();
		euh<aoq, dsz>();
		euh<adr, aio>();
		euh<cyu, amv>();
		euh<ec, auv>();
		euh<ask, amn>();
		euh<awt, dku>();
		euh<fv, dhb>();
		euh<bny, dvl>();
	}
}
