/*
 * Keeps a non-null Enum value as a ValueWrapper that reports type code 23. CopyFrom converts
 * whichever wrapper type it is given into the current enum type, so the wrapped enum type never
 * changes after construction. Clone and CopyFrom also carry the name across.
 */
using System;

internal class EnumWrapper : ValueWrapper
{
    private Enum value;

    public EnumWrapper(Enum defaultValue)
    {
        if (defaultValue == null)
            throw new ArgumentException();
        this.value = defaultValue;
    }

    public Enum GetEnum()
    {
        return value;
    }

    public void SetEnum(Enum value)
    {
        if (value == null)
            throw new ArgumentException();
        this.value = value;
    }

    public override object GetBoxedValue()
    {
        return GetEnum();
    }

    public override void SetBoxedValue(object value)
    {
        // The string is parsed against the current enum type, so a name or numeric text must be
        // valid for that type, or Enum.Parse throws.
        SetEnum((Enum) Enum.Parse(GetEnum().GetType(), value.ToString()));
    }

    public override int GetTypeCode()
    {
        return 23;
    }

    public override ValueWrapper CopyFrom(ValueWrapper other)
    {
        // The name is copied before the switch, so it is kept even when the conversion below
        // throws.
        SetName(other.GetName());
        switch (other.GetTypeCode())
        {
            case 23:
            {
                var enumType = value.GetType();
                var enumValue = ((EnumWrapper) other).GetEnum();
                // An enum of the same type is stored directly; any other enum type is converted by
                // its underlying number.
                if (Equals(enumValue.GetType(), enumType))
                {
                    SetEnum(enumValue);
                    break;
                }

                SetEnum((Enum) Enum.ToObject(enumType, enumValue));
                break;
            }
            case 20:
                // The cast to long truncates toward zero, so 2.7 becomes member value 2; the float
                // case at 172 behaves the same.
                SetEnum((Enum) Enum.ToObject(value.GetType(), (long) ((DoubleValue) other).GetValue()));
                break;
            case 18:
                SetEnum((Enum) Enum.ToObject(value.GetType(), ((UShortValue) other).GetValue()));
                break;
            case 16:
                SetBoxedValue(((StringValue) other).GetValue());
                break;
            case 15:
                SetEnum((Enum) Enum.ToObject(value.GetType(), ((ShortValue) other).GetValue()));
                break;
            case 14:
                SetEnum((Enum) Enum.ToObject(value.GetType(), ((LongValue) other).GetValue()));
                break;
            case 10:
                SetEnum((Enum) Enum.ToObject(value.GetType(), (long) ((FloatValue) other).GetValue()));
                break;
            case 8:
                SetEnum((Enum) Enum.ToObject(value.GetType(), ((UIntValue) other).GetValue()));
                break;
            case 4:
                SetEnum((Enum) Enum.ToObject(value.GetType(), ((IntValue) other).GetValue()));
                break;
            case 1:
                SetEnum((Enum) Enum.ToObject(value.GetType(), ((ByteValue) other).GetValue()));
                break;
            default:
                // Type codes not listed here cannot be converted and raise an exception.
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    public override ValueWrapper Clone()
    {
        // The copy keeps both the current value and the name.
        var clone = new EnumWrapper(value);
        clone.SetName(GetName());
        return clone;
    }
}
