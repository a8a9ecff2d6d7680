/*
 * Command that adds stored text to the injected chat log. WithText returns the same instance, so
 * the text can be set and Execute chained. Executing without WithText passes a null text.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class SendMessageCommand : ICommand
{
    private string _text;

    private ChatLog _messageBus;

    [Inject]
    internal ChatLog MessageBus
    {
        private get
        {
            return _messageBus;
        }
        set
        {
            _messageBus = value;
        }
    }

    public ICommand WithText(string text)
    {
        _text = text;
        return this;
    }

    public void Execute()
    {
        MessageBus.AddMessage(_text);
    }
}
