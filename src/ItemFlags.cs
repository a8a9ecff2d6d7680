struct ItemFlags
{
    public readonly bool CanFire;
    public readonly bool CanHit;
    public readonly bool CanPierce;

    public ItemFlags(bool canFire, bool canHit, bool canPierce)
    {
        CanFire = canFire;
        CanHit = canHit;
        CanPierce = canPierce;
    }
}
