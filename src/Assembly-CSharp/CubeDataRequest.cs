/*
 * Sends operation 48 through the cached request base and turns its parameter 1, a map from string
 * keys to hashtables, into a read-only map of cube definitions.
 */
using System.Collections.Generic;
using System.Globalization;
using ExitGames.Client.Photon;
using Svelto.DataStructures;

// The server's definitions of the cube types, by cube id (hexadecimal keys).
internal sealed class CubeDataRequest : CachedRequest<ReadOnlyDictionary<CubeTypeID, CubeDefinition>>
{
	public CubeDataRequest() : base(StringLookup.Get(-1237742382), "strUnableLoadCubeData", 3)
	{
	}

	protected override byte GetOperationCode()
	{
		return 48;
	}

	protected override ReadOnlyDictionary<CubeTypeID, CubeDefinition> ParseResponse(OperationResponse response)
	{
		Dictionary<CubeTypeID, CubeDefinition> cubes = new Dictionary<CubeTypeID, CubeDefinition>();
		// Keys are read as hexadecimal, so "1f" becomes cube id 31. A malformed key throws, and
		// two keys of equal value, such as "1" and "01", make Add throw.
		foreach (KeyValuePair<string, Hashtable> cube in (Dictionary<string, Hashtable>)response.Parameters[1])
			cubes.Add(new CubeTypeID(uint.Parse(cube.Key, NumberStyles.HexNumber, CultureInfo.InvariantCulture)), new CubeDefinition(cube.Value));
		return new ReadOnlyDictionary<CubeTypeID, CubeDefinition>(cubes);
	}
}
