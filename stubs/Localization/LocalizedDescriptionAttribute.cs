// Stand-in for the localization library's LocalizedDescriptionAttribute, which is not part of
// this project. It holds no texts of its own: the description is read from the resource class.
using System;
using System.ComponentModel;
using System.Reflection;

namespace MastercamExtensions.Localization;

/// <summary>
/// A description whose text is the static string property named <c>resourceKey</c> of
/// <c>resourceType</c>; null when that class has no such property.
/// </summary>
public class LocalizedDescriptionAttribute : DescriptionAttribute
{
    private readonly Type resourceType;
    private readonly string resourceKey;

    public LocalizedDescriptionAttribute(Type resourceType, string resourceKey)
    {
        this.resourceType = resourceType;
        this.resourceKey = resourceKey;
    }

    public override string Description =>
        resourceType.GetProperty(resourceKey, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as string;
}
