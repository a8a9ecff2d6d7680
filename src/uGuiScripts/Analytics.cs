// The game's analytics client: each event goes out as one "[Analytics]" line of the log, with its kind and values.
internal static class Analytics
{
	static void Send(string kind, params object[] values)
	{
		Utility.Console.Log("[Analytics] " + kind + ": " + string.Join(", ", values));
	}

	public static void aada(string category, string action) { Send("raw", category, action); }
	public static void aadc(params object[] values) { Send("event", values); }
	public static void aade(int level) { Send("level up", level); }
	public static void aadf(string resource, uint amount, string flow) { Send("resource", resource, amount, flow); }
	public static void aadg(string name, int total) { Send("total", name, total); }
	public static void aadh(string name, int average) { Send("average", name, average); }
	public static void aadi(string timer, uint count) { Send("timer", timer, count); }
	public static void aadm(string progression) { Send("progression", progression); }
	public static void aadn(string name) { Send("user name", name); }
	public static void aado() { Send("install"); }
	public static void aadp(string text) { Send("text", text); }
	public static void aadq(string name, float value) { Send("metric", name, value); }
}
