/*
 * Contract for loading service behaviours, either through callbacks or as an IEnumerator routine,
 * and for reading typed channels by index up to a reported count.
 */
using System;
using System.Collections;
using Svelto.ServiceLayer;

internal interface IServiceBehaviourHost
{
    int GetChannelCount();

    T GetChannel<T>(int index);
    
    void Load(Action onComplete, Action<ServiceBehaviour> onBehaviour);

    IEnumerator LoadRoutine();
}
