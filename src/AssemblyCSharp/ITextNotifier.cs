/*
 * Contract that receives a text with an int value, plus callbacks for connecting, connection
 * failure, connection loss and disconnection.
 */
using PlayMakerProtocol;
using UnityEngine;

internal interface ITextNotifier
{
    void NotifyText(string text, int value);
	
	void OnConnectFailed(string message);
	
	void OnConnectionLost();
	
	void OnDisconnected();
	
	void OnConnected();
}
