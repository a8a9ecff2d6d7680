using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ReviewIdRequest : IServiceRequest, IAnswerOnComplete<TimedSample>, ITask
{
	// One Execute for both the service request and the task.
	new void Execute();
}

namespace WebServices
{
	// The player's review sample (operation 153: amount, level, rate, threshold, count and the time as a file time, parameters 1 to 6).
	internal sealed class ReviewIdService : CompletableTask<TimedSample>, ReviewIdRequest
	{
		public ReviewIdService() : base("strWebServicesError", "strUnableLoadReviewData", 0) { }

		protected override byte GetOperationCode() { return 153; }

		protected override TimedSample ParseResponse(OperationResponse response)
		{
			return new TimedSample((float)response.Parameters[1], (uint)response.Parameters[2], (float)response.Parameters[3], (float)response.Parameters[4], (uint)response.Parameters[5], DateTime.FromFileTimeUtc((long)response.Parameters[6]));
		}
	}
}
