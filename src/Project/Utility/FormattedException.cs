/*
 * Exception whose message joins two looked-up strings, the code and the given message.
 */
using System;

sealed class FormattedException : Exception
{
    public FormattedException(int code, string message)
        : base(string.Concat(StringLookup.Get(-1237757689), code.ToString(), StringLookup.Get(-1237757610), message))
    {
    }
}
