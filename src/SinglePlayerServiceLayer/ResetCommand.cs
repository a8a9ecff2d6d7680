/*
 * When executed, adds a null message to the injected ChatLog; Chat must be injected before Execute
 * runs.
 */
using Svelto.Command;

internal sealed class ResetCommand : ICommand
{
    private ChatLog _service;

    [Svelto.IoC.Inject]
    internal ChatLog Chat
    {
        private get
        {
            return _service;
        }
        set
        {
            _service = value;
        }
    }

    public void Execute()
    {
        Chat.AddMessage(null);
    }
}
