// GameBootstrap names the social message bus without importing Mothership.
global using MessageBus = Mothership.MessageBus;
