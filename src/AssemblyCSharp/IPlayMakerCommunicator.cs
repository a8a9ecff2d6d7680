using PlayMakerProtocol;
using UnityEngine;

internal interface ITextNotifier
{
    void NotifyText(string text, int value);
	
	void NotifyMessage(string message);
	
	void NotifyOpen();
	
	void NotifyClose();
	
	void NotifyReset();
}
