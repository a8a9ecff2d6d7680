/*
 * Contract exposing a running total, a count and an average, each with its own getter and setter,
 * plus a dispatcher with an int payload. The average has its own setter and is not derived from
 * the total and count by this contract.
 */
using Loot;
using Svelto.ECS.Legacy;

internal interface IAccumulator
{
    Dispatcher<IAccumulator, int> GetDispatcher();
	
	float GetTotal();
	
	void SetTotal(float total);
	
	int GetCount();
	
	void SetCount(int count);
	
	float GetAverage();
	
	void SetAverage(float average);
}
