/*
 * Builds a table from item category and size to a sprite name once the framework has started, then
 * answers sprite-name lookups by enum pair, by integer ids, by item descriptor or by a combined
 * item id. The table is filled by walking every cube type in the injected repository. Only cube
 * types whose item data exists and is activable are kept. CubeData must be injected before
 * OnFrameworkInitialized runs, and every lookup depends on that build having finished.
 */
using System.Collections.Generic;

internal sealed class ItemSpriteNameProvider : Svelto.Context.IWaitForFrameworkInitialization
{
    private ICubeTypeRepository _cubeTypeRepository;

    /// <summary>
    /// Outer key is the category and inner key is the size; an inner dictionary exists only for
    /// categories that had at least one activable cube type.
    /// </summary>
    private readonly Dictionary<ItemCategory, Dictionary<ItemSize, string>> _spriteNames = new Dictionary<ItemCategory, Dictionary<ItemSize, string>>();

    [Svelto.IoC.Inject]
    internal ICubeTypeRepository CubeData
    {
        private get
        {
            return _cubeTypeRepository;
        }
        set
        {
            _cubeTypeRepository = value;
        }
    }

    public void OnFrameworkInitialized()
    {
        BuildSpriteNames();
    }

    public string GetSpriteName(ItemCategory category, ItemSize size)
    {
        string spriteName = string.Empty;
        // A category missing from the table throws KeyNotFoundException from the indexer. A known
        // category without that size returns null, because TryGetValue assigns default to the out
        // value and replaces the initial empty string.
        _spriteNames[category].TryGetValue(size, out spriteName);
        return spriteName;
    }

    public string GetSpriteNameByIds(int category, int size)
    {
        return GetSpriteName((ItemCategory)category, (ItemSize)size);
    }

    public string GetSpriteNameForItem(ItemDescriptor itemDescriptor)
    {
        return GetSpriteName(itemDescriptor.itemCategory, itemDescriptor.itemSize);
    }

    public string GetSpriteNameForCode(int itemId)
    {
        int category;
        int size;
        // SplitItemId breaks the combined id into its category and size parts, which
        // GetSpriteNameByIds then casts to the enums.
        EntityDescriptorFactory.SplitItemId(itemId, out category, out size);
        return GetSpriteNameByIds(category, size);
    }

    private void BuildSpriteNames()
    {
        ItemDescriptor itemDescriptor;
        ItemCategory category;
        CubeTypeData cubeTypeData;
        ItemSize size;
        using (List<CubeTypeID>.Enumerator enumerator = CubeData.GetAllCubeTypeIds().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                cubeTypeData = CubeData.GetCubeTypeData((CubeTypeID)enumerator.Current.ID);
                itemDescriptor = cubeTypeData.cubeData.itemData;
                if (itemDescriptor == null)
                {
                    continue;
                }
                if (!itemDescriptor.isActivable)
                {
                    continue;
                }
                category = itemDescriptor.itemCategory;
                size = itemDescriptor.itemSize;
                if (!_spriteNames.ContainsKey(category))
                {
                    _spriteNames.Add(category, new Dictionary<ItemSize, string>());
                }
                // When several cube types share a category and size, the first one enumerated
                // supplies the sprite name and later ones are ignored.
                if (!_spriteNames[category].ContainsKey(size))
                {
                    _spriteNames[category].Add(size, cubeTypeData.spriteName);
                }
            }
        }
        // These six assignments overwrite whatever the loop stored for LaserCannon. They need the
        // loop to have created the LaserCannon inner dictionary, otherwise the outer indexer
        // throws.
        _spriteNames[ItemCategory.LaserCannon][ItemSize.Tiny] = StringLookup.Get(-1237724196);
        _spriteNames[ItemCategory.LaserCannon][ItemSize.Small] = StringLookup.Get(-1237724215);
        _spriteNames[ItemCategory.LaserCannon][ItemSize.Medium] = StringLookup.Get(-1237724185);
        _spriteNames[ItemCategory.LaserCannon][ItemSize.Large] = StringLookup.Get(-1237724386);
        _spriteNames[ItemCategory.LaserCannon][ItemSize.Huge] = StringLookup.Get(-1237724364);
        _spriteNames[ItemCategory.LaserCannon][ItemSize.Mega] = StringLookup.Get(-1237724383);
    }
}
