/*
 * A service request that writes an injected image to a file, records it as the newest saved data,
 * and then passes it to the answer's success callback. Inject must run before Execute, because
 * Execute writes whatever bytes it holds.
 */
using System.IO;
using Svelto.ServiceLayer;

internal sealed class SaveFileRequest : IServiceRequest, IAnswerOnComplete<byte[]>, IServiceRequest<byte[]>, ISaveFileRequest
{
    byte[] screenshot;
    IServiceAnswer<byte[]> answer;

    public SaveFileRequest()
    {
        screenshot = null;
    }

    public void Inject(byte[] image)
    {
        screenshot = image;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<byte[]> serviceAnswer)
    {
        answer = serviceAnswer;
        return this;
    }

    public void Execute()
    {
        // FileMode.Create replaces any existing file, so only the latest image is kept on disk.
        using (FileStream stream = new FileStream(StringLookup.Get(-1237759057), FileMode.Create, FileAccess.Write))
        {
            stream.Write(screenshot, 0, screenshot.Length);
        }

        FriendsData.SavedData = screenshot;
        FriendsData.IsSavedDataNew = true;

        if (answer != null && answer.succeed != null)
        {
            answer.succeed(screenshot);
        }
    }
}
