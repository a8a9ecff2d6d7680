/*
 * Runs one request cycle: Execute hands AuthenticationCleanup an OperationSession wrapping this
 * object, and the IPhotonOperationHandler members build the operation and take what comes back.
 * Building the operation marks the request pending; a response, an exception or an unsuccessful
 * completion clears it. A nonzero return code or a throwing ParseResponse goes to Fail, which
 * calls Execute again while retries remain, and only then hands serviceBehaviour to answer.failed.
 */
using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	// Base of the game's Photon requests: sends itself through an OperationSession, parses the answer for its
	// ServiceAnswer, retries a failed request as often as it was built to, then hands the error behaviour to the answer.
	internal abstract class ServiceRequestBase<T> : IPhotonOperationHandler, IServiceRequest, IAnswerOnComplete<T>
	{
		protected readonly ServiceBehaviour serviceBehaviour;
		/// <summary>
		/// Retries allowed per run of failures; retriesLeft counts down from it and is set back
		/// after a success or a final failure. With 2, a request is sent up to three times before
		/// OnFailed.
		/// </summary>
		readonly int retries;
		int retriesLeft;
		bool pending;
		short lastReturnCode;
		IServiceAnswer<T> answer;

		protected ServiceRequestBase(string errorTitle, string errorBody, int retries)
		{
			serviceBehaviour = new ServiceBehaviour(StringTableBase<StringTable>.Instance.GetString(errorTitle), StringTableBase<StringTable>.Instance.GetString(errorBody));
			serviceBehaviour.SetMainBehaviour(Execute, StringTableBase<StringTable>.Instance.GetString("strRetry"));
			this.retries = retriesLeft = retries;
		}

		protected abstract byte GetOperationCode();

		protected abstract T ParseResponse(OperationResponse response);

		protected virtual OperationRequest CreateOperationRequest()
		{
			return new OperationRequest();
		}

		protected virtual short GetErrorCode()
		{
			return lastReturnCode;
		}

		protected IServiceAnswer<T> GetAnswer()
		{
			return answer;
		}

		public IServiceRequest SetAnswer(IServiceAnswer<T> serviceAnswer)
		{
			answer = serviceAnswer;
			return this;
		}

		public virtual void Execute()
		{
			AuthenticationCleanup.GetInstance().Send(new OperationSession(this));
		}

		public bool IsOperationPending()
		{
			return pending;
		}

		OperationRequest IPhotonOperationHandler.CreateOperationRequest()
		{
			OperationRequest request = CreateOperationRequest();
			// A subclass may fill parameters in CreateOperationRequest, but the operation code is
			// always overwritten here.
			request.OperationCode = GetOperationCode();
			pending = true;
			return request;
		}

		public virtual void OnOperationResponse(OperationResponse response)
		{
			pending = false;
			lastReturnCode = response.ReturnCode;
			// A nonzero code fails without parsing and GetErrorCode reports it; a throwing
			// ParseResponse fails with lastReturnCode 0.
			if (response.ReturnCode != 0)
			{
				Fail(new Exception(response.DebugMessage));
				return;
			}
			T result;
			try
			{
				result = ParseResponse(response);
			}
			catch (Exception exception)
			{
				Fail(exception);
				return;
			}
			OnSucceeded();
			if (answer != null && answer.succeed != null)
				answer.succeed(result);
		}

		public void OnException(Exception exception)
		{
			pending = false;
			Fail(exception);
		}

		public void OnCompleted(bool success, Exception exception)
		{
			if (!success)
				OnException(exception);
		}

		void Fail(Exception exception)
		{
			// With retriesLeft 1, the first failure decrements it to 0 and sends again; the next
			// failure reaches OnFailed.
			if (retriesLeft > 0)
			{
				retriesLeft--;
				Execute();
				return;
			}
			OnFailed(exception);
		}

		protected virtual void OnSucceeded()
		{
			retriesLeft = retries;
		}

		protected virtual void OnFailed(Exception exception)
		{
			retriesLeft = retries;
			serviceBehaviour.exceptionThrown = exception;
			serviceBehaviour.errorCode = GetErrorCode();
			if (answer != null && answer.failed != null)
				answer.failed(serviceBehaviour);
		}
	}
}
