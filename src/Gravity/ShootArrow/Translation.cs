namespace Gravity.ShootArrow
{
    /// <summary>
    /// One text of a language table (LanguageContainer), reachable by its TranslationID number or
    /// by its key.
    /// </summary>
    public class Translation
    {
        public int ID;
        public string Key;
        public string Text;
    }

    /// <summary>
    /// Row of TranslationKeyContainer: a text key and the number it stands for.
    /// </summary>
    public class TranslationKey
    {
        public string Key;
        public int ID;
    }

    /// <summary>
    /// Row of TranslationValueContainer: the text for a number in one language.
    /// </summary>
    public class TranslationValue
    {
        public int ID;
        public string Text;
    }
}
