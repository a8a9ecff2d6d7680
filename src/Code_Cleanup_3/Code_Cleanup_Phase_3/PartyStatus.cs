[ProtoBuf.ProtoContract]
internal sealed class PartyStatus
{
}
