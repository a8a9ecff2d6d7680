using System;

sealed class FormattedException : Exception
{
    public FormattedException(int code, string message)
        : base(string.Concat(StringLookup.akge(-1237757689), code.ToString(), StringLookup.akge(-1237757610), message))
    {
    }
}
