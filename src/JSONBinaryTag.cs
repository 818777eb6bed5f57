/*
 * Numbers seven tag kinds from 1 upward, so no member is zero.
 */
using System;

namespace ConfigPritetro
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class,
        Value,
        IntValue,
        DoubleValue,
        BoolValue,
        FloatValue
    }
}
