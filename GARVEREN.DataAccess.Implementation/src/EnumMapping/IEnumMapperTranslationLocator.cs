using System.Collections.Generic;

namespace GARVEREN.DataAccess.Implementation.EnumMapping
{
    /// <summary>
    /// Acts as a bridge between the <see cref="EnumMapper"/> and the local application.
    /// </summary>
    public interface IEnumMapperTranslationLocator
    {
        /// <summary>
        /// Gets a <see cref="string"/> translation from the local application that is mapped to a
        /// given <paramref name="key"/> value.
        /// </summary>
        /// <param name="key">The <see cref="string"/> key value associated with the <see cref="string"/> translation.</param>
        /// <returns>The <see cref="string"/> translation from the local application that is associated with the
        /// specified <paramref name="key"/> value.</returns>
        string GetString(string key);

        /// <summary>
        /// Gets a list of <see cref="string"/> translations from the local application that is mapped to
        /// a given <paramref name="key"/> value.
        /// </summary>
        /// <param name="key">The <see cref="string"/> key value associated with the list of <see cref="string"/> translations.</param>
        /// <returns>The list of <see cref="string"/> translations from the local application that is associated with the
        /// specified <paramref name="key"/> value.</returns>
        IReadOnlyList<string> GetTranslations(string key);
    }
}
