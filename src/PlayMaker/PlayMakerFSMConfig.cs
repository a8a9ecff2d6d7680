/*
 * Declares an empty PlayMaker class that has no members or behaviour.
 */
namespace PlayMaker
{
	internal sealed class PlayMakerFSMConfig
	{
	}
}
