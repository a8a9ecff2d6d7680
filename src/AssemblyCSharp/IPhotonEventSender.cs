using System;
using ExitGames.Client.Photon;

internal interface IPhotonOperationHandler
{
    bool IsOperationPending();

    void __nffa43ffa473c9f3c3699d49a(OperationResponse response);

    OperationRequest CreateOperationRequest();

    void OnException(Exception exception);

    void OnCompleted(bool success, Exception exception);
}
