internal interface INetworkEventHandler { }
