using System;

// ReSharper disable once CheckNamespace
// Create this attribute class where the namespace doesn't match unity's (or microsoft's?)
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	/// <summary>
	/// The Type argument is accepted but not stored.
	/// </summary>
	public MonoPInvokeCallbackAttribute(Type type) { }
}
