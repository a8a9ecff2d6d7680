using System;

internal interface dsa
{
	void __n9265920c49d0ab5a66ba7526(Action<Action<sm>, Type> register);
}
