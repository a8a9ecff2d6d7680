// The id of the machine (owner) a part belongs to.
internal interface IOwnerIdComponent
{
    int __n7cf884d23ab5f6de68945379();
}
