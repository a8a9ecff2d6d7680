/*
 * Maps integer ids to page names and keeps a second map that remembers each name even after its id
 * is removed.
 */
using System;
using System.Collections.Generic;
internal sealed class PageNameRegistry
{
    private Dictionary<int, string> names = new Dictionary<int, string>();

    private Dictionary<int, string> cachedNames = new Dictionary<int, string>();
    public PageNameRegistry()
    {
    }

    /// <summary>
    /// Linear scan comparing ordinally without case, so "Home" matches "home".
    /// </summary>
    public bool ContainsName(string name)
    {
        foreach (KeyValuePair<int, string> keyValuePair in this.names)
        {
            if (keyValuePair.Value.Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Add throws on a duplicate id before the second map is touched, leaving both unchanged.
    /// </summary>
    public void AddName(int id, string name)
    {
        this.names.Add(id, name);
        this.cachedNames[id] = name;
    }

    public void RemoveName(int id)
    {
        this.names.Remove(id);
    }

    public bool TryGetName(int id, out string name)
    {
        return this.names.TryGetValue(id, out name);
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown id; TryGetName does not.
    /// </summary>
    public string GetName(int id)
    {
        return this.names[id];
    }

    public ICollection<string> GetAllNames()
    {
        return this.names.Values;
    }

    public string GetCachedName(int id)
    {
        return this.cachedNames[id];
    }
}
