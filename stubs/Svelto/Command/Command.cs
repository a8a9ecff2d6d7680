// Stand-in for Svelto.Command: command interfaces and the command factory that builds a command and fills its [Inject] properties.
using Svelto.IoC;

namespace Svelto.Command
{
	public interface ICommand { void Execute(); }
	public interface IInjectableCommand<T> { ICommand Inject(T dependency); }
	public interface IInjectableCommandWithStruct<T> where T : struct { ICommand Inject(ref T dependency); }
	public sealed class CommandFactory
	{
		readonly IContainer _container;
		public CommandFactory(IContainer container) { _container = container; }
		public TCommand Build<TCommand>() where TCommand : ICommand, new() { return _container.Inject(new TCommand()); }
	}
}
namespace Svelto.Command.Dispatcher
{
	// A command that takes its payload as an object (what a dispatcher hands it).
	public interface IInjectableCommand : IInjectableCommand<object> { }
}
