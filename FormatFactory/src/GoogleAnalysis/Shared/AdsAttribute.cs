using System;

namespace GoogleAnalysis.Shared
{
    /// <summary>
    /// The text of an ad event.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AdsAttribute : Attribute
    {
        public AdsAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
