using System;

namespace FormatFactory.Utility;

/// <summary>
/// A language's display name and culture code.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class UserLanguageAttribute : Attribute
{
    public UserLanguageAttribute(string name, string cultureCode)
    {
        Name = name;
        CultureCode = cultureCode;
    }

    public string Name { get; }
    public string CultureCode { get; }
}
