using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace WebServices
{
	internal interface QualityLevelRequest : IServiceRequest, IAnswerOnComplete<QualityLevelResponse> { }

	// The graphics benchmark: the quality level measured for each graphics device, and the memory (MB) below which a machine gets the lowest.
	internal sealed class QualityLevelResponse
	{
		public Dictionary<string, int> BenchmarkGraphicsData;
		public int BenchmarkLowMetric;
	}

	// Operation 154: the benchmark in parameters 1 and 2.
	internal sealed class QualityLevelService : MaintenanceAwareRequest<QualityLevelResponse>, QualityLevelRequest
	{
		public QualityLevelService() : base("strWebServicesError", "strUnableLoadServerConfig", 0) { }

		protected override byte GetOperationCode() { return 154; }

		protected override QualityLevelResponse ParseResponse(OperationResponse response)
		{
			return new QualityLevelResponse { BenchmarkGraphicsData = (Dictionary<string, int>)response.Parameters[1], BenchmarkLowMetric = (int)response.Parameters[2] };
		}
	}
}
