/*
 * Shows one error dialogue at a time and queues any further errors. ShowError logs the message
 * remotely or locally, then hands it to HandleErrorData. HandleErrorData queues the error when no
 * dialogue is ready or one is already open. Otherwise it hides every GenericLoadingScreen and
 * opens the dialogue. SetLoadingScreen supplies the dialogue object and replays one queued error;
 * each close then replays the next.
 */
using Svelto.DataStructures;
using Svelto.Factories;
using Svelto.ServiceLayer;
using Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

static class ErrorDialogueService 
{
    /// <summary>
    /// Filled lazily from _genericDialogueObject by DuplicateGenericLoadingScreenAsset.
    /// </summary>
    static Svelto.DataStructures.WeakReference<GenericErrorDialogue>     _errorDialogue;

    static Svelto.DataStructures.WeakReference<GameObject>               _genericDialogueObject;
    /// <summary>
    /// Passed on every remote log call.
    /// </summary>
    static Dictionary<string, string>                             _ExceptionMessages = new Dictionary<string, string>();

    /// <summary>
    /// Holds deferred HandleErrorData calls. One is drained per SetLoadingScreen call and one per
    /// dialogue close.
    /// </summary>
    static Queue<Action>                                         _exceptionQueue = new Queue<Action>();

    public static void ShowServiceError(Svelto.ServiceLayer.ServiceBehaviour aServiceBehavior, Action onComplete)
    {
        // Confirming runs onComplete and then MainBehaviour. Cancelling runs the behaviour's
        // Alternative. The stack trace of the thrown exception is logged as the exception text.
        ShowError(new ConfirmationDialogData(aServiceBehavior.errorTitle, aServiceBehavior.errorBody, aServiceBehavior.mainText, aServiceBehavior.alternativeText, OnAlternativeMethod, aServiceBehavior.Alternative), aServiceBehavior.exceptionThrown.StackTrace, true);

        void OnAlternativeMethod()
        {
            if (onComplete != null)
                onComplete();

            if (aServiceBehavior.MainBehaviour != null)
                aServiceBehavior.MainBehaviour();
        }
    }

    public static void ShowServiceError (Svelto.ServiceLayer.ServiceBehaviour aServiceBehavior)
    {
        ShowError(new ConfirmationDialogData(aServiceBehavior.errorTitle, aServiceBehavior.errorBody, aServiceBehavior.mainText, aServiceBehavior.alternativeText, OnAlternativeMethod, aServiceBehavior.Alternative), aServiceBehavior.exceptionThrown.StackTrace, true);

        void OnAlternativeMethod()
        {
            if (aServiceBehavior.MainBehaviour != null)
                aServiceBehavior.MainBehaviour();
        }
    }

    public static void ShowError(ConfirmationDialogData errorMessageData, string exceptionMessage, bool logRemotely)
    {
        if (logRemotely)
            LoggerUtilities.LogErrorRemotely(errorMessageData.GetMessage(), exceptionMessage, _ExceptionMessages);
        else
            Utility.Console.LogError(errorMessageData.GetMessage(), false);

        if (!string.IsNullOrEmpty(exceptionMessage))
            Utility.Console.LogError(exceptionMessage, false);
        HandleErrorData(errorMessageData);
    }

    static void HandleErrorData(ConfirmationDialogData errorMessageData)
    {
        DuplicateGenericLoadingScreenAsset();

        // Covers both "no dialogue yet" and "dialogue busy". The error is retried later by
        // re-entering this method, so it goes through the same checks again.
        if (!WeakReferenceUtility.IsValid(_errorDialogue) || IsErrorDialogueOpen())
        {
            _exceptionQueue.Enqueue(() => { HandleErrorData(errorMessageData); });
            return;
        }

        // Loading screens are hidden before the dialogue opens, and each hidden one is logged.
        DestroyAllCanvases();
        
        var onAlternativeMethod = errorMessageData.GetConfirmAction();
        var onCancelMethod      = errorMessageData.GetCancelAction();

        if(_errorDialogue.IsValid)
            _errorDialogue.Target.Open(new ConfirmationDialogData(errorMessageData.GetTitle(), errorMessageData.GetMessage(), errorMessageData.GetConfirmLabel(), errorMessageData.GetCancelLabel(),() =>
            {
                if (_errorDialogue.IsValid)
                    _errorDialogue.Target.Close();

                // The dialogue is closed first, so the dequeued retry finds it free and can reopen
                // it with the next error. This happens before the current error's own confirm
                // action runs.
                if (_exceptionQueue.Count > 0)
                    _exceptionQueue.Dequeue()();

                if (onAlternativeMethod != null)
                    onAlternativeMethod();
            },()=>
            {
                if (_errorDialogue.IsValid)
                    _errorDialogue.Target.Close();

                if (_exceptionQueue.Count > 0)
                    _exceptionQueue.Dequeue()();

                if (onCancelMethod != null)
                    onCancelMethod();
            }));
    }

    public static bool IsErrorDialogueOpen()
    {
        // Returns false when no dialogue object has been set yet.
        if (WeakReferenceUtility.IsValid(_errorDialogue) && _errorDialogue.Target.isOpen)
            return true;

        return false;
    }

    //PRIVATE METHODS

    static void DuplicateGenericLoadingScreenAsset()
    {
        // The stored GameObject is converted into the dialogue reference only once. It is then
        // cleared until SetLoadingScreen supplies a new one.
        if (WeakReferenceUtility.IsValid(_genericDialogueObject))
        {
            var loadingdialogue = _genericDialogueObject.Target.GetComponent<GenericErrorDialogue>();
            if (_errorDialogue == null)
                _errorDialogue = new Svelto.DataStructures.WeakReference<GenericErrorDialogue>(loadingdialogue);
            else
                _errorDialogue.Target = loadingdialogue;            

            _genericDialogueObject = null;
        }
    }

    static void DestroyAllCanvases()
    {
        var canvasList = UnityEngine.Object.FindObjectsOfType<GenericLoadingScreen>();
        for (int i = 0; i < canvasList.Length; i++)
        {
            if (canvasList[i] != null)
            {
                Utility.Console.LogError(StringLookup.Get(-1237718601), true);
                Utility.Console.LogError(StringLookup.Get(-1237718767) + canvasList[i].gameObject.name, true);
                canvasList[i].gameObject.SetActive(false);
            }
        }
    }
    
    public static void SetLoadingScreen(IGameObjectFactory aFactory)
    {
        // Builds the dialogue prefab through the factory and registers it via the GameObject
        // overload.
        SetLoadingScreen(aFactory.Build(StringLookup.Get(-1237718651)));
    }
    
    public static void SetLoadingScreen(GameObject aLoadingCanvas)
    {
        _genericDialogueObject = new Svelto.DataStructures.WeakReference<GameObject>(aLoadingCanvas);
        // Only one queued error is replayed here. The rest follow as each dialogue is closed.
        if (_exceptionQueue.Count > 0)
        {
            _exceptionQueue.Dequeue()();
        }
    }

    internal static void ResetPendingActions()
    {
        // Pending errors are dropped without being shown.
        _exceptionQueue = new Queue<Action>();
    }
}
