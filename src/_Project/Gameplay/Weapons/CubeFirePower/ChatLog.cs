using System.Collections.Generic;

// The chat's messages: hdr posts a text; hdr(null) clears the log.
internal sealed class ChatLog
{
	internal readonly List<string> messages = new List<string>();

	public void hdr(string text)
	{
		if (text == null)
			messages.Clear();
		else
			messages.Add(text);
	}

	public void AddMessage(string text)
	{
		hdr(text);
	}
}
