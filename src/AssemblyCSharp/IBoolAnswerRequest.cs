/*
 * Service request contract that completes with a BoolAnswer and also carries a boolean answer that
 * can be read and set.
 */
using Svelto.ServiceLayer;

internal interface IBoolAnswerRequest: IServiceRequest, IAnswerOnComplete<BoolAnswer>
{
    bool GetAnswer();
    
    void SetAnswer(bool answer);
}
