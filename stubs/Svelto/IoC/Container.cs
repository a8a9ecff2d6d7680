// Stand-in for Svelto.IoC: a container of bindings (contract -> single lazily-built instance or given instance) that fills [Inject] properties.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Svelto.IoC
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectAttribute : Attribute { }
	public interface IDependenciesInjectedListener { void OnDependenciesInjected(); }
	public interface IContainer
	{
		T Inject<T>(T instance);
	}
	public interface IBinder<TContract>
	{
		void AsSingle<TImplementation>() where TImplementation : TContract, new();
		void AsInstance<TImplementation>(TImplementation instance) where TImplementation : TContract;
	}
	public class Container : IContainer
	{
		readonly Dictionary<Type, Func<object>> _providers = new Dictionary<Type, Func<object>>();
		public IBinder<TContract> Bind<TContract>() { return new Binder<TContract>(this); }
		public TContract Build<TContract>() { return (TContract)Resolve(typeof(TContract)); }
		// Fills every [Inject] property (any visibility, base classes included) from the bindings, then calls OnDependenciesInjected.
		public T Inject<T>(T instance)
		{
			for (Type type = instance.GetType(); type != null; type = type.BaseType)
				foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (property.IsDefined(typeof(InjectAttribute), true))
						property.GetSetMethod(true).Invoke(instance, new[] { Resolve(property.PropertyType) });
			if (instance is IDependenciesInjectedListener listener) listener.OnDependenciesInjected();
			return instance;
		}
		// Called with each instance the container itself creates, once it is injected.
		protected virtual void OnInstanceBuilt(object instance) { }
		object Resolve(Type contract)
		{
			Func<object> provider;
			if (!_providers.TryGetValue(contract, out provider))
				throw new InvalidOperationException("Svelto.IoC: no binding for " + contract.FullName);
			return provider();
		}
		sealed class Binder<TContract> : IBinder<TContract>
		{
			readonly Container _container;
			public Binder(Container container) { _container = container; }
			public void AsSingle<TImplementation>() where TImplementation : TContract, new()
			{
				object single = null;
				_container._providers[typeof(TContract)] = () =>
				{
					if (single != null) return single;
					single = new TImplementation();
					_container.Inject(single);
					_container.OnInstanceBuilt(single);
					return single;
				};
			}
			public void AsInstance<TImplementation>(TImplementation instance) where TImplementation : TContract
			{
				_container._providers[typeof(TContract)] = () => instance;
			}
		}
	}
}
