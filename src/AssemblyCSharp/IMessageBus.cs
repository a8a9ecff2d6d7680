/*
 * Contract for sending generic messages, either alone, with an object array of arguments, or
 * paired with a Svelto command.
 */
using Svelto.ECS.Legacy;

internal interface IMessageBus
{
    void AddCommand<T>(T message, Svelto.Command.ICommand command);
    
    void PublishWithCommand<T>(T message, Svelto.Command.ICommand command);
	
	void Dispatch<T>(T message);
	
	void DispatchWithArguments<T>(T message, object[] arguments);
}
