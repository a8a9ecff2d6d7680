/*
 * Holds one mutable ulong timestamp, shared by reference between holders.
 */
using Svelto.ECS;

internal class TimestampHolder
{
    public ulong timestamp;
}
