using System.Security;
namespace ForumsBrowser {
    /// <summary>
    /// Класс расширения методов для Xml-строки.
    /// </summary>
    public static class XmlStringHelperExtensions {
        /// <summary>
        /// Экранирует строку в Xml-escape последовательность.
        /// </summary>
        public static string Escape(this string str) {
            // Replaces <, >, &, quote and apostrophe with XML entities; null input returns null.
            return SecurityElement.Escape(str);
        }
        /// <summary>
        /// Определяет, требуется ли экранировать Xml-строку.
        /// </summary>
        public static bool EscapeRequired(this string str) {
            // Escaping changes the string only if it contains <, >, &, quote or apostrophe; null
            // input yields false.
            return SecurityElement.Escape(str) != str;
        }
    }
}	
