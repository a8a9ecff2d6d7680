/*
 * Contract for a block's integer X and Y, its active flag, which can be set, and its Byte3 color.
 */
using Services.Web.SnapNet;
using Simulation.Healing;

internal interface IBlockState
{
    int GetBlockX();

    int GetBlockY();

    bool IsBlockActive();

    void SetBlockActive(bool active);

    Byte3 GetBlockColor();
}
