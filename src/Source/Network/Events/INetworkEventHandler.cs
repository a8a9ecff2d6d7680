/// <summary>
/// Declares no members, so it serves only as a type marker.
/// </summary>
internal interface INetworkEventHandler { }
