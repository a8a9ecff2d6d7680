using System;
using System.Collections;
using Svelto.ServiceLayer;

internal interface IServiceBehaviourHost
{
    int GetServiceId();

    T GetService<T>(int index);
    
    void StartService(Action onComplete, Action<ServiceBehaviour> onBehaviour);

    IEnumerator RunServiceRoutine();
}
