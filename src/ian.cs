internal sealed class CounterSet
{
    public int FirstValue;

    public int SecondValue;

    public int alzd;
}
