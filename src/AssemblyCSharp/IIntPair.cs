/// <summary>
/// Contract that returns two integers, first and second.
/// </summary>
internal interface IIntPair
{
    int GetFirst();
    
    int GetSecond();
}
