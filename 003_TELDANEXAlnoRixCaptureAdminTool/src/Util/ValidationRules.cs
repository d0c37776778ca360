/*
 * WPF validation rules for whole-number text. The input must parse as a long, pass a check on its
 * first character, and fall within MINNUM..MAXNUM when a range is set. Each call also records its
 * outcome in the static IsNumberValidWrong, which every instance of both rules shares, so it
 * reflects only the most recent validation anywhere in the process.
 */
using System;
#region

using System.Globalization;
using System.Windows.Controls;

#endregion

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// テキスト判定ルール
    /// </summary>
	public class IntValidationRule : ValidationRule
    {

        /// <summary>
        /// 数値認証失敗
        /// </summary>
        public static bool IsNumberValidWrong = false;

        /// <summary>
        /// データの範囲
        /// </summary>
        public long MAXNUM
        {
            get;
            set;
        }

        /// <summary>
        /// データの範囲
        /// </summary>
        public long MINNUM
        {
            get;
            set;
        }

        /// <summary>
        /// Zero for both disables the range check in Validate until MAXNUM is set above MINNUM.
        /// </summary>
        public IntValidationRule()
        {
            MAXNUM = 0;
            MINNUM = 0;
        }

        /// <summary>
        /// Rejects any text starting with 0, + or -, so "0", "007" and "-5" fail while "15" passes.
        /// Because long.TryParse accepts surrounding whitespace, " 15" also passes. With MINNUM 1
        /// and MAXNUM 100, "150" then fails the range check.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            long result = 0;
            //先頭が0・符号でない数値の場合、正しいデータ。　それ以外、エラーのデータことを判定する。
            if (!long.TryParse(value.ToString(), out result) || value.ToString().StartsWith("0") || value.ToString().StartsWith("+") || value.ToString().StartsWith("-"))
            {
                IsNumberValidWrong = true;
                return new ValidationResult(false, value);
            }

            //範囲指定した場合
            if (MAXNUM != 0 && MAXNUM > MINNUM)
            {
                //範囲外の文字列が入力された場合
                if (result > MAXNUM || result < MINNUM)
                {
                    IsNumberValidWrong = true;
                    return new ValidationResult(false, value);
                }
            }
            
            IsNumberValidWrong = false;
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// テキスト判定ルールForPageNum
    /// </summary>
    public class IntValidationRuleForNumeric : IntValidationRule
    {
        /// <summary>
        /// Differs from the base rule only in the first check. Exactly "0" is accepted, other
        /// leading zeros and a leading + are rejected, and a leading - is allowed, so "-5" passes
        /// unless the range excludes it. By operator precedence the condition reads (not "0" and
        /// starts with 0) or starts with +.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            long result = 0;
            //「0」または先頭が0・「+」でない数値の場合、正しいデータ。　それ以外、エラーのデータことを判定する。
            if (!long.TryParse(value.ToString(), out result) || (!value.ToString().Equals("0") && value.ToString().StartsWith("0") || value.ToString().StartsWith("+")))
            {
                IsNumberValidWrong = true;
                return new ValidationResult(false, value);
            }

            //範囲指定した場合
            if (MAXNUM != 0 && MAXNUM > MINNUM)
            {
                //範囲外の文字列が入力された場合
                if (result > MAXNUM || result < MINNUM)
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
