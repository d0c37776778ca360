namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Windows.Controls;
    /// <summary>Validation Rule class.</summary>
    public class IntValidationRule : ValidationRule
    {
        /// <summary>
        /// Flags whether the last validated value was invalid.
        /// </summary>
        public static bool IsNumberValidWrong = false;

        /// <summary>
        /// Upper bound; it is applied only when it is non-zero and greater than MINNUM.
        /// </summary>
        public long MAXNUM { get; set; }

        public long MINNUM { get; set; }

        /// <summary>
        /// With both bounds at zero, the range check is skipped and any parsed long passes.
        /// </summary>
        public IntValidationRule()
        {
            MAXNUM = 0;
            MINNUM = 0;
        }

        /// <summary>
        /// Validate values of controls which have focus.
        /// </summary>
        /// <param name="value">Value of controls.</param>
        /// <param name="cultureInfo">Language.</param>
        /// <returns>If value is a number within MINNUM-MAXNUM, ValidationResult is true else is false.</returns>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            long temp;
            // Leading zeros and signs are rejected, so even "0" itself and every negative value
            // fail; "12" passes but "012" does not. A null value throws here.
            if (!long.TryParse(value.ToString(), out temp) || value.ToString().StartsWith("0")
                || value.ToString().StartsWith("+")|| value.ToString().StartsWith("-"))
            {
                // This static flag is shared by every instance and the subclass, so it reflects
                // whichever rule ran last.
                IsNumberValidWrong = true;
                return new ValidationResult(false, value);
            }

            // An inverted or equal pair, such as MIN 5 and MAX 5, turns the range check off
            // entirely.
            if (MAXNUM != 0
                && MAXNUM > MINNUM)
            {
                // Bounds are inclusive: with MIN 1 and MAX 100, both 1 and 100 pass.
                if (temp > MAXNUM || temp < MINNUM)
                {
                    IsNumberValidWrong = true;
                    return new ValidationResult(false, value);
                }
            }

            IsNumberValidWrong = false;
            return ValidationResult.ValidResult;
        }
    }
}
