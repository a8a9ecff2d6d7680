/*
 * Contract that adds a given count of chunk damage entries from a FasterList and sets a tap info
 * item at an index. It also reads weight and value per index.
 */
using Svelto.DataStructures;
using Svelto.ECS.Legacy;

internal interface IItemCollection
{
    void AddItems(FasterList<ChunkDamageEntry> items, int count);

    void SetItem(int index, GuiPartTapInfo item);

    void AddListener(GuiPartType listener);

    float GetItemWeight(int index);

    float GetItemValue(int index);
}
