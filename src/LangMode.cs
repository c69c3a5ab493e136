/// <summary>
/// The index of each language in LocalizeValue.transValue. English is 0, the fallback.
/// </summary>
public enum LangMode
{
    English,
    Korean,
    Chinese,
    Japanese
}
