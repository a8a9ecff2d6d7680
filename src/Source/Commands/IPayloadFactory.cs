using Svelto.Command;

// Makes the commands that take a payload.
internal interface IPayloadFactory
{
	/// <summary>
	/// The new() constraint means T needs a public parameterless constructor.
	/// </summary>
	T Create<T>() where T : ICommand, new();
}
