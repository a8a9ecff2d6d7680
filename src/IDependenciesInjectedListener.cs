// Svelto's injection listener, which some callers name without importing Svelto.IoC.
global using IDependenciesInjectedListener = Svelto.IoC.IDependenciesInjectedListener;
