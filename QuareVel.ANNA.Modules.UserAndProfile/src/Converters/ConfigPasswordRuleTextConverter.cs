/*
 * Turns a PasswordComplexity value into the localized rule description shown in the configuration
 * view, with one resource string for each known complexity level.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using QuareVel.ANNA.Modules.UserAndProfile.Resources;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Modules.UserAndProfile.Converters
{
    public class ConfigPasswordRuleTextConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // A non-null value must be a boxed PasswordComplexity, because the unboxing cast
            // throws for any other type.
            if ((PasswordComplexity)value == PasswordComplexity.None)
                return StringResources.Config_NoPasswordRules_TextBlock_Text;
            if ((PasswordComplexity)value == PasswordComplexity.Simple)
                return StringResources.Config_PasswordRuleSimple_TextBlock_Text;
            if ((PasswordComplexity)value == PasswordComplexity.Complex)
                return StringResources.Config_PasswordRuleComplex_TextBlock_Text;

            // Any other PasswordComplexity value yields null, so no rule text is shown.
            return null;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
