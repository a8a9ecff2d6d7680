using System.Collections.Generic;

// The chat's messages: AddMessage posts a text; AddMessage(null) clears the log.
internal sealed class ChatLog
{
	internal readonly List<string> messages = new List<string>();

	public void AddMessage(string text)
	{
		if (text == null)
			messages.Clear();
		else
			messages.Add(text);
	}
}
