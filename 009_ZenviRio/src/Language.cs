/*
 * Plain data pair of a culture name and a language value, both freely settable.
 */
namespace ZenviRio;

public class Language
{
    public string Culture { get; set; }
    public string Lang { get; set; }
}
