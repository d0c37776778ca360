namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Windows.Controls;

    /// <summary>Validation Rule class.</summary>
    public class IntValidationRuleForNumeric : IntValidationRule
    {
        /// <summary>
        /// Validate values of controls which have focus.
        /// </summary>
        /// <param name="value">Value of controls.</param>
        /// <param name="cultureInfo">Language.</param>
        /// <returns>If value is a number within MINNUM-MAXNUM, ValidationResult is true else is false.</returns>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            long temp;
            // A plain "0" and negative values are allowed here; "-0" still parses, and "007" or
            // "+3" are rejected.
            if (!long.TryParse(value.ToString(), out temp) || ((!value.ToString().Equals("0") && value.ToString().StartsWith("0")
                || value.ToString().StartsWith("+"))))
            {
                // Sets the flag shared with IntValidationRule, so readers cannot tell which of the
                // two rules failed.
                IntValidationRule.IsNumberValidWrong = true;
                return new ValidationResult(false, value);
            }

            // Same range gate as the base rule: both bounds at zero or an inverted pair skip the
            // check, so -5 passes with the defaults.
            if (MAXNUM != 0
                && MAXNUM > MINNUM)
            {
                if (temp > MAXNUM || temp < MINNUM)
                {
                    IntValidationRule.IsNumberValidWrong = true;
                    return new ValidationResult(false, value);
                }
            }

            IntValidationRule.IsNumberValidWrong = false;
            return ValidationResult.ValidResult;
        }
    }
}
