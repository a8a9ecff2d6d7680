// The address of a server the client is told to connect to.
internal sealed class Host
{
	public readonly string Address;
	public readonly int Port;

	public Host(string address, int port)
	{
		Address = address;
		Port = port;
	}
}
