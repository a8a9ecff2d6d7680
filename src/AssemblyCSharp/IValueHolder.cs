/*
 * Generic static data contract that returns one value of type T.
 */
using Zenject;
using Svelto.IoC;

internal interface IValueHolder<T> : IStaticDataComponent, IStaticDataEntity
{
	T GetValue();
}
