/*
 * Photon request that sends the anti-cheat user token and turns the binary reply into a map of
 * player data keyed by player name. CreateOperationRequest builds the outgoing operation.
 * ParseResponse decodes the reply through ReadDependencies, which reads a counted sequence of
 * records in a fixed field order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal class PlayerDataRequest : PhotonRequest<Dictionary<string, PlayerDataDependency>>, IServiceRequest, IPlayerDataRequest
{
    public PlayerDataRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237810058), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 14;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        // The token bytes are Base64-encoded so they travel as a string parameter.
        var userToken = Convert.ToBase64String(EasyAntiCheatClient.GetUserToken());
        var operationRequest = new OperationRequest();
        operationRequest.Parameters = new Dictionary<byte, object> {[12] = userToken};
        operationRequest.OperationCode = GetOperationCode();
        return operationRequest;
    }

    protected override Dictionary<string, PlayerDataDependency> ParseResponse(OperationResponse response)
    {
        // The reply's parameter 10 must hold a byte array; a missing key or another type throws
        // here.
        var playerDependenciesFromData = ReadDependencies((byte[]) response.Parameters[10]);
        var dictionary = new Dictionary<string, PlayerDataDependency>();
        for (var i = 0; i < playerDependenciesFromData.Count; i++)
            dictionary.Add(playerDependenciesFromData[i].PlayerName, playerDependenciesFromData[i]);
        return dictionary;
    }

    private List<PlayerDataDependency> ReadDependencies(byte[] data)
    {
        var dependencies = new List<PlayerDataDependency>();
        using (var stream = new MemoryStream(data))
        using (var reader = new BinaryReader(stream))
        {
            // The layout is an Int32 record count, then each record's fields in order. Strings use
            // BinaryReader's length-prefixed form, and an Int32 length precedes each byte block
            // and the value array. Reading past the end with ReadInt32, ReadString or ReadBoolean
            // throws EndOfStreamException.
            var count = reader.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var playerName = reader.ReadString();
                var displayName = reader.ReadString();
                var machineDataLength = reader.ReadInt32();
                var machineData = reader.ReadBytes(machineDataLength);
                var id = reader.ReadInt32();
                // Read as a signed Int32 and reinterpreted as uint when the record is built.
                var flags = reader.ReadInt32();
                var isEnabled = reader.ReadBoolean();
                var label = reader.ReadString();
                var level = reader.ReadInt32();
                var valueCount = reader.ReadInt32();
                var values = new int[valueCount];
                for (var j = 0; j < valueCount; j++)
                    values[j] = reader.ReadInt32();
                var extraDataLength = reader.ReadInt32();
                var extraData = reader.ReadBytes(extraDataLength);
                dependencies.Add(new PlayerDataDependency(playerName, displayName, machineData, id, (uint) flags, isEnabled, label, level, values, extraData));
            }
        }

        return dependencies;
    }
}
