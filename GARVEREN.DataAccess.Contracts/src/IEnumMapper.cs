namespace GARVEREN.DataAccess.Contracts {

    /// <summary>
    /// Contract only: callers depend on the round trip between the EnumToString overloads and
    /// StringToEnum, so an implementation must accept the same Key:Translation text that it
    /// produces.
    /// </summary>
    internal interface IEnumMapper {

        /// <summary>
        /// Translate an enum to a string using the Key:Translation key pattern. If no translation
        /// can be found, it will humanize the enum value name.
        /// </summary>
        /// <typeparam name="T">Type of the enum to convert</typeparam>
        /// <param name="value">Enum value to translate</param>
        /// <returns>Translated enum value</returns>
        string EnumToString<T>(T value);

        /// <summary>
        /// Translate an enum to a string using the Key:Translation key pattern. If no translation
        /// can be found, it will humanize the enum value name.
        /// </summary>
        /// <param name="enumType">Type of the enum to convert</param>
        /// <param name="enumValue">Value of the enum to translate</param>
        /// <returns>Translated enum value</returns>
        string EnumToString(System.Type enumType, object enumValue);

        /// <summary>
        /// Translate an enum to a string using the Key:Translation key pattern
        /// </summary>
        /// <param name="enumType">Type of the enum to convert</param>
        /// <param name="enumValue">Value of the enum to translate</param>
        /// <param name="shouldHumanizeEnumValueWhenNoTranslationExists">If true, the enum value will be humanized if no translation could be found. Otherwise, the key will just be returned untranslated.</param>
        /// <returns>Translated enum value</returns>
        string EnumToString(System.Type enumType, object enumValue, bool shouldHumanizeEnumValueWhenNoTranslationExists);

        /// <summary>
        /// Track a string translation to the enum type it may represent
        /// </summary>
        /// <typeparam name="T">Generic type of the conversion to enum</typeparam>
        /// <param name="value">Human-friendly string in format of either A) Key-Translation pair, B) Key:Translation pair, or C) <see cref="T:EnumType"/></param>
        /// <returns>Enum type of <see cref="T:T"/></returns>
        T StringToEnum<T>(string value);

        /// <summary>
        /// Non-generic counterpart of StringToEnum&lt;T&gt;, for callers that know the enum type
        /// only at run time; the result is boxed and must be cast by the caller.
        /// </summary>
        object StringToEnum(System.Type enumType, string value);
    }
}
