// Svelto's injection listener as the files without Svelto.IoC's using name it; the container calls either form.
internal interface IDependenciesInjectedListener : Svelto.IoC.IDependenciesInjectedListener
{
	new void OnDependenciesInjected();

	void Svelto.IoC.IDependenciesInjectedListener.OnDependenciesInjected()
	{
		OnDependenciesInjected();
	}
}
