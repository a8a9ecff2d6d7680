/*
 * Holds the address, token, port, timestamp and config of a server session. Subclasses fill these
 * from a BattleSessionInfo through ApplyData, and Reset clears them. A port of zero means no
 * session is set: GetPort throws then, and so does ComputeHash, which hashes the token, port and
 * address with MD5.
 */
using System;

abstract class ServerSessionInfo
{
    int port;
    string serverAddress;
    string sessionToken;
    DateTime lastUpdated;
    NetworkConfig config;

    public string ComputeHash()
    {
        // GetPort runs while the string is formatted, so the hash throws until a non-zero port has
        // been applied.
        return StringUtil.CalculateMD5Hash(string.Format(StringLookup.Get(-1237741368), GetSessionToken(), GetPort(), GetServerAddress()));
    }

    public string GetServerAddress()
    {
        return serverAddress;
    }

    protected void SetServerAddress(string address)
    {
        serverAddress = address;
    }

    public string GetSessionToken()
    {
        return sessionToken;
    }

    protected void SetSessionToken(string token)
    {
        sessionToken = token;
    }

    public int GetPort()
    {
        if (port == 0)
        {
            // Zero is treated as unset, so callers get an exception instead of port 0.
            throw new Exception(StringLookup.Get(-1237741318));
        }
        return port;
    }

    public DateTime GetLastUpdated()
    {
        return lastUpdated;
    }

    protected void SetLastUpdated(DateTime time)
    {
        lastUpdated = time;
    }

    public NetworkConfig GetConfig()
    {
        return config;
    }

    protected void SetConfig(NetworkConfig networkConfig)
    {
        config = networkConfig;
    }

    public void Reset()
    {
        SetServerAddress(string.Empty);
        SetSessionToken(string.Empty);
        // The port is cleared directly, as no setter exists, so GetPort throws until ApplyData
        // runs again.
        port = 0;
        SetLastUpdated(DateTime.UtcNow);
        SetConfig(null);
    }

    protected virtual void ApplyData(BattleSessionInfo data)
    {
        // Null data throws before any field is changed, so the previous values stay.
        if (data == null)
        {
            throw new Exception(StringLookup.Get(-1237741542));
        }
        Utility.Console.Log(StringLookup.Get(-1237741509) + data.RoomId);
        // Mapping: the token comes from HostName, the port from RoomId, the address from MapName,
        // and last-updated from StartTime.
        SetSessionToken(data.HostName);
        port = data.RoomId;
        SetServerAddress(data.MapName);
        SetLastUpdated(data.StartTime);
        SetConfig(data.NetworkSettings);
    }
}
