// An AI bot's name, as the battle shows it.
internal sealed class AIBotNameComponent
{
	public readonly string name;

	public AIBotNameComponent(string name)
	{
		this.name = name;
	}
}
