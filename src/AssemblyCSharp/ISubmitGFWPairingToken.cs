using Svelto.ServiceLayer;

internal interface IBoolAnswerRequest: IServiceRequest, IAnswerOnComplete<AnswerResult>
{
    bool GetAnswer();
    
    void SetAnswer(bool answer);
}
