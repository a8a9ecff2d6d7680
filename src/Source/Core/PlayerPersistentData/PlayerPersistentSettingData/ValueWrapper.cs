/*
 * A setting keeps its name in the base class and its value in a typed subclass. Code that knows
 * only the base class moves values through boxing. CopyFrom copies another setting's name and
 * converts its value to this setting's type, so settings of different types can still be copied.
 * Each concrete class returns its own fixed type code.
 */
using System;

// A named settings value; GetTypeCode tells the stored type apart.
internal abstract class ValueWrapper
{
	private string _name;

	public string GetName()
	{
		return _name;
	}

	public void SetName(string name)
	{
		_name = name;
	}

	public abstract object GetBoxedValue();

	public abstract void SetBoxedValue(object value);

	public abstract int GetTypeCode();

	public abstract ValueWrapper CopyFrom(ValueWrapper other);

	public abstract ValueWrapper Clone();
}

internal abstract class ValueWrapper<T> : ValueWrapper
{
	private T _value;

	public T GetValue()
	{
		return _value;
	}

	public void SetValue(T value)
	{
		_value = value;
	}

	public override object GetBoxedValue()
	{
		return _value;
	}

	public override void SetBoxedValue(object value)
	{
		// Enums go through Enum.ToObject because Convert.ChangeType does not produce enum types.
		// For example, a boxed int 3 becomes the enum value 3. Other types are converted, so a
		// boxed int 5 stored into a FloatValue becomes 5f. A value that cannot be converted
		// throws.
		_value = typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)Convert.ChangeType(value, typeof(T));
	}

	public override ValueWrapper CopyFrom(ValueWrapper other)
	{
		SetName(other.GetName());
		SetBoxedValue(other.GetBoxedValue());
		// Returns this setting, not the source, so a call can be chained.
		return this;
	}

	public override ValueWrapper Clone()
	{
		// A shallow copy: the clone's name and value are copied by reference where they are
		// references, as with a string.
		return (ValueWrapper)MemberwiseClone();
	}
}

internal sealed class ByteValue : ValueWrapper<byte> { public override int GetTypeCode() { return 1; } }
/// <summary>
/// IntEnumValue and IntValue both wrap an int and differ only in their type code, so the code alone
/// tells which kind a stored int is.
/// </summary>
internal sealed class IntEnumValue : ValueWrapper<int> { public override int GetTypeCode() { return 2; } }
internal sealed class UIntEnumValue : ValueWrapper<uint> { public override int GetTypeCode() { return 3; } }
internal sealed class IntValue : ValueWrapper<int> { public override int GetTypeCode() { return 4; } }
internal sealed class BoolValue : ValueWrapper<bool> { public override int GetTypeCode() { return 6; } }
internal sealed class SByteValue : ValueWrapper<sbyte> { public override int GetTypeCode() { return 7; } }
internal sealed class UIntValue : ValueWrapper<uint> { public override int GetTypeCode() { return 8; } }
internal sealed class FloatValue : ValueWrapper<float> { public override int GetTypeCode() { return 10; } }
internal sealed class LongValue : ValueWrapper<long> { public override int GetTypeCode() { return 14; } }
internal sealed class ShortValue : ValueWrapper<short> { public override int GetTypeCode() { return 15; } }
internal sealed class StringValue : ValueWrapper<string> { public override int GetTypeCode() { return 16; } }
internal sealed class DoubleValue : ValueWrapper<double> { public override int GetTypeCode() { return 20; } }
internal sealed class ULongValue : ValueWrapper<ulong> { public override int GetTypeCode() { return 22; } }
