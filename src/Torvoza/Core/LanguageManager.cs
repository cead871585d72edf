namespace Torvoza.Core
{
    /// <summary>Texts of the user interface, kept by module and key in the language table.</summary>
    public static class LanguageManager
    {
        public static string GetLanguage(string module, string key)
        {
            return GetLanguage(module, key, key);
        }

        /// <summary>The text for the key, or <paramref name="text"/> when the table has none.</summary>
        public static string GetLanguage(string module, string key, string text)
        {
            if (key == "") return text;
            System.Data.DataTable found = DbHelper.Query("select text from language where module = @p0 and key = @p1", module, key);
            return found.Rows.Count == 0 ? text : ConvertService.ConvertToString(found.Rows[0][0]);
        }
    }
}
