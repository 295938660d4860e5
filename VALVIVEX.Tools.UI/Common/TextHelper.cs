using System;
using System.Text;

namespace VALVIVEX.Tools.UI.Common
{
    /// <summary>
    /// Texts shown to the user.
    /// </summary>
    public static class TextHelper
    {
        /// <summary>
        /// The message of the exception followed by the messages of its inner exceptions, one a line,
        /// each only once.
        /// </summary>
        public static string FormatExceptionMessage(Exception exception)
        {
            if (exception == null)
                return string.Empty;
            var sb = new StringBuilder();
            string last = null;
            for (var e = exception; e != null; e = e.InnerException)
            {
                string message = e.Message?.Trim();
                if (string.IsNullOrEmpty(message) || message == last)
                    continue;
                if (sb.Length > 0)
                    sb.AppendLine();
                sb.Append(message);
                last = message;
            }
            return sb.ToString();
        }
    }
}
