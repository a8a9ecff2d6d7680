/*
 * Wraps a named ushort within a family of value wrappers that identify their type by an integer
 * code, this one 18. Values arrive either as boxed objects through SetBoxedValue or from another
 * wrapper through CopyFrom, and both paths narrow them to 16 bits.
 */
using System;

internal sealed class UShortValue : ValueWrapper
{
	private ushort _value;

	public ushort GetValue()
	{
		return _value;
	}

	public void SetValue(ushort value)
	{
		_value = value;
	}

	public override object GetBoxedValue()
	{
		return GetValue();
	}

	public override void SetBoxedValue(object value)
	{
		// Matches exact boxed types and casts them. In an unchecked context, out-of-range integers
		// wrap: int 70000 becomes 4464 and -1 becomes 65535. Floats truncate, so 3.9 gives 3.
		if (value is short)
		{
			SetValue((ushort)(short)value);
			return;
		}
		if (value is int)
		{
			SetValue((ushort)(int)value);
			return;
		}
		if (value is long)
		{
			SetValue((ushort)(long)value);
			return;
		}
		if (value is uint)
		{
			SetValue((ushort)(uint)value);
			return;
		}
		if (value is ulong)
		{
			SetValue((ushort)(ulong)value);
			return;
		}
		if (value is float)
		{
			SetValue((ushort)(float)value);
			return;
		}
		if (value is double)
		{
			SetValue((ushort)(double)value);
			return;
		}

		// Other types, including byte, ushort, bool and strings, go through Convert, which throws
		// instead of wrapping when a value is out of range.
		SetValue(Convert.ToUInt16(value));
	}

	public override ValueWrapper Clone()
	{
		UShortValue copy = new UShortValue();
		copy.SetValue(_value);
		copy.SetName(GetName());
		return copy;
	}

	public override int GetTypeCode()
	{
		return 18;
	}

	public override ValueWrapper CopyFrom(ValueWrapper source)
	{
		// The name is copied before the type switch, so an unknown source code still overwrites
		// the name before throwing.
		SetName(source.GetName());

		switch (source.GetTypeCode())
		{
			case 6:
				// A bool copies as 0 or 1.
				SetValue(Convert.ToByte(((BoolValue)source).GetValue()));
				break;
			case 1:
				SetValue(((ByteValue)source).GetValue());
				break;
			case 15:
				SetValue((ushort)((ShortValue)source).GetValue());
				break;
			case 4:
				SetValue((ushort)((IntValue)source).GetValue());
				break;
			case 14:
				SetValue((ushort)((LongValue)source).GetValue());
				break;
			case 18:
				SetValue(((UShortValue)source).GetValue());
				break;
			case 10:
				SetValue((ushort)((FloatValue)source).GetValue());
				break;
			case 20:
				SetValue((ushort)((DoubleValue)source).GetValue());
				break;
			case 8:
				SetValue((ushort)((UIntValue)source).GetValue());
				break;
			case 23:
				SetValue(Convert.ToUInt16(((EnumWrapper)source).GetEnum()));
				break;
			case 16:
				// Strings are parsed, and Convert throws when the text is not a number in range.
				SetValue(Convert.ToUInt16(((StringValue)source).GetValue()));
				break;
			case 2:
				SetValue((ushort)(int)((IntEnumValue)source).GetValue());
				break;
			case 3:
				SetValue((ushort)(uint)((UIntEnumValue)source).GetValue());
				break;
			case 22:
				SetValue((ushort)((ULongValue)source).GetValue());
				break;
			case 7:
				SetValue((ushort)((SByteValue)source).GetValue());
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		return this;
	}
}
