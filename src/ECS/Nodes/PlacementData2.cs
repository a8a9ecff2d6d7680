sealed class PlacementData2 : WeaponNode
{
    public mk  cubeData;
    public abn faceData;
}
