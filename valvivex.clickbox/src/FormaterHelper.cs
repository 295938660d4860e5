/*
 * Formats phone numbers and postal codes by removing spaces and regrouping the digits with regular
 * expressions; null or empty input gives an empty string, and a regex failure is only logged.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;

namespace valvivex.clickbox {

    internal static class FormaterHelper {
        internal static string FormatPhoneNumber(string input) {
            if (Helper.IsNullOrEmpty(input)) return "";

            if (input.Length < 9) { return input; }
            bool isSlovakia = CultureInfo.CurrentCulture.Name.StartsWith("sk", StringComparison.OrdinalIgnoreCase);
            input = input.Replace(" ", "");
            // After spaces are removed, a number of exactly nine characters gets +421 when the
            // culture name starts with sk, otherwise +420; a leading 00 becomes +.
            if (input.Length == 9) {
                if (isSlovakia) {
                    input = "+421" + input;
                } else {
                    input = "+420" + input;
                }
            } else if (input.StartsWith("00", StringComparison.Ordinal)) {
                input = "+" + input.Substring(2);
            }
            try {
                // E.g. 00420123456789 becomes +420123456789 and then +420 123 456 789, since the
                // plus sign is not a digit.
                input = Regex.Replace(input, @"(\d{3})(\d{3})(\d{3})(\d{3})", @"$1 $2 $3 $4");
            } catch (Exception err) {
                Logger.Exception(err, false);
            }
            
            return input;
        }

        internal static string FormatPSC(string input) {
            if (Helper.IsNullOrEmpty(input)) return "";
            if (input.Length < 5) { return input; }
            input = input.Replace(" ", "");
            try {
                // E.g. 12345 and 123 45 both become 123 45.
                input = Regex.Replace(input, @"(\d{3})(\d{2})", @"$1 $2");
            } catch (Exception err) {
                Logger.Exception(err, false);
            }
            return input;
        }
    }
}
