// The game's analytics client: each event goes out as one "[Analytics]" line of the log, with its kind and values.
internal static class Analytics
{
	/// <summary>
	/// Every public method funnels here; values are joined with a comma and a space, so
	/// SendResource("gold", 50, "earned") logs "[Analytics] resource: gold, 50, earned".
	/// </summary>
	static void Send(string kind, params object[] values)
	{
		Utility.Console.Log("[Analytics] " + kind + ": " + string.Join(", ", values));
	}

	public static void SendRaw(string category, string action) { Send("raw", category, action); }
	/// <summary>
	/// The caller's array is passed on as Send's values, not wrapped, so each element becomes its
	/// own comma-separated item.
	/// </summary>
	public static void SendEvent(params object[] values) { Send("event", values); }
	public static void SendLevelUp(int level) { Send("level up", level); }
	public static void SendResource(string resource, uint amount, string flow) { Send("resource", resource, amount, flow); }
	public static void SendTotal(string name, int total) { Send("total", name, total); }
	public static void SendAverage(string name, int average) { Send("average", name, average); }
	public static void SendTimer(string timer, uint count) { Send("timer", timer, count); }
	public static void SendProgression(string progression) { Send("progression", progression); }
	public static void SendUserName(string name) { Send("user name", name); }
	/// <summary>
	/// No values: the line ends in "install: " with nothing after the colon.
	/// </summary>
	public static void SendInstall() { Send("install"); }
	public static void SendText(string text) { Send("text", text); }
	public static void SendMetric(string name, float value) { Send("metric", name, value); }
}
