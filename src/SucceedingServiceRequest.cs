/*
 * Completes at once by passing a new reply to the answer's success callback. If no answer or no
 * callback is set, Execute does nothing.
 */
using Svelto.ServiceLayer;

internal sealed class SucceedingServiceRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<ServiceReply>, IServiceAnswerSink
{
	private IServiceAnswer<ServiceReply> answer;

	public Svelto.ServiceLayer.IServiceRequest SetAnswer(IServiceAnswer<ServiceReply> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}

	public void Execute()
	{
		ServiceReply reply = new ServiceReply();
		if (answer != null && answer.succeed != null)
		{
			answer.succeed(reply);
		}
	}
}
