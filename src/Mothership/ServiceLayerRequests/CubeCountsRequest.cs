/*
 * Fetches per-cube counts from the server and keeps them in FriendListState.CubeCounts, so later
 * calls can answer without a round trip. Each reply entry maps a hexadecimal cube ID to a table
 * holding a usage value and an optional second value that is subtracted from it. The stored result
 * is what both the server path and the cached path hand to the answer.
 */
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class CubeCountsRequest : MaintenanceAwareRequest<ReadOnlyDictionary<CubeTypeID, uint>>, IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, uint>>, ICubeCountsRequest
{
    public CubeCountsRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237760718), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 108;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode()
        };
    }

    public override void Execute()
    {
        // Only a null cache goes to the server. An existing dictionary, even an empty one, is
        // returned at once.
        if (FriendListState.CubeCounts == null)
        {
            base.Execute();
            return;
        }

        if (GetAnswer() != null && GetAnswer().succeed != null)
            GetAnswer().succeed(new ReadOnlyDictionary<CubeTypeID, uint>(FriendListState.CubeCounts));
    }

    protected override ReadOnlyDictionary<CubeTypeID, uint> ParseResponse(OperationResponse response)
    {
        Dictionary<CubeTypeID, uint> cubeCounts = new Dictionary<CubeTypeID, uint>();
        // Parameter 1 must be a dictionary from string keys to Photon hashtables, or the cast
        // throws.
        foreach(KeyValuePair<string, ExitGames.Client.Photon.Hashtable> kvp in (Dictionary<string, ExitGames.Client.Photon.Hashtable>)response.Parameters[1])
        {
            uint cubeID;
            // Keys are parsed as hex, so "1A" becomes cube ID 26. One unparseable key aborts the
            // whole parse with an exception.
            if(!uint.TryParse(kvp.Key, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out cubeID))
            {
                throw new Exception("Value return from server could not be parsed into an int");
            }

            ExitGames.Client.Photon.Hashtable innerEntity = kvp.Value;

            uint usage = Convert.ToUInt32(innerEntity[StringLookup.Get(-1237717325)]);

            uint lossesOrDeaths;
            // A missing second value counts as zero. For example, usage 5 with no entry stores 5,
            // while usage 5 with a value of 2 stores 3.
            if(innerEntity.ContainsKey(StringLookup.Get(-1237760876)))
            {
                lossesOrDeaths = Convert.ToUInt32(innerEntity[StringLookup.Get(-1237760876)]);
            }
            else
            {
                lossesOrDeaths = 0;
            }

            // Add throws on a repeated ID, which happens for example when "1A" and "001A" both
            // parse to 26.
            cubeCounts.Add((CubeTypeID)cubeID, usage - lossesOrDeaths);
        }

        // The counts are stored before returning, so the next Execute skips the server.
        FriendListState.CubeCounts = cubeCounts;

        return new ReadOnlyDictionary<CubeTypeID, uint>(FriendListState.CubeCounts);
    }
}
