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
    /// Rows of TranslationKeyContainer and TranslationValueContainer. Localization reads the
    /// language tables only, so these rows carry nothing.
    /// </summary>
    public class TranslationKey
    {
    }

    public class TranslationValue
    {
    }
}
