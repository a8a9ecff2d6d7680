/*
 * Contract for a Photon operation: it creates the OperationRequest, receives the
 * OperationResponse, reports exceptions and completion with a success flag, and tells whether an
 * operation is pending.
 */
using System;
using ExitGames.Client.Photon;

internal interface IPhotonOperationHandler
{
    bool IsOperationPending();

    void OnOperationResponse(OperationResponse response);

    OperationRequest CreateOperationRequest();

    void OnException(Exception exception);

    void OnCompleted(bool success, Exception exception);
}
