/// <summary>
/// Treats a null weak reference as invalid instead of dereferencing it.
/// </summary>
internal static class WeakReferenceUtility
{
	public static bool IsValid<T>(Svelto.DataStructures.WeakReference<T> reference) where T : class
	{
		return reference != null && reference.IsValid;
	}
}
