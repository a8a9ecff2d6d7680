/*
 * Builds command objects whose type is chosen by a generic argument.
 */
using Svelto.Command;

internal interface ICommandBuilder
{
    /// <summary>
    /// TCommand must implement ICommand and have a public parameterless constructor, as the
    /// constraint requires.
    /// </summary>
    TCommand Build<TCommand>() where TCommand : ICommand, new();
}
