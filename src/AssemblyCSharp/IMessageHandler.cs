/*
 * Contract that handles a message passed as a CircularProgressBar.
 */
using Svelto.ES.Legacy;

internal interface IMessageHandler
{
    void HandleMessage(CircularProgressBar message);
}
