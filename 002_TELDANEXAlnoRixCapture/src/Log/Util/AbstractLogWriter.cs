/*
 * Holds the appender and formatter handed in at construction for log writer subclasses; subclasses
 * alone can read or replace the formatter, while any caller can read or replace the appender.
 */
using System;

namespace TELDANEX.AlnoRix.Capture.Log.Util
{
    /// <summary>
    /// ログ出力抽象クラス
    /// </summary>
    public abstract class AbstractLogWriter : LogWriter
    {
        #region フィールド

        /// <summary>
        /// アペンダーオブジェクト
        /// </summary>
        private Appender appender;

        /// <summary>
        /// ログ出力オブジェクト
        /// </summary>
        private LogFormatter formatter;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Neither argument is checked, so a null appender or formatter is stored as given and
        /// stays until a setter replaces it.
        /// </summary>
        public AbstractLogWriter(Appender appender, LogFormatter formatter)
        {
            this.appender = appender;
            this.formatter = formatter;
            conLock = new Object();

        }
        #endregion

        #region アクセサ
        /// <summary>
        /// LogFormatterを取得／設定する
        /// </summary>
        protected LogFormatter LogFormatter
        {
            get { return formatter; }
            set { formatter = value; }
        }

        /// <summary>
        /// Appenderを取得／設定する
        /// </summary>
        public Appender Appender
        {
            get { return appender; }
            set { appender = value; }
        }
        #endregion
    }
}
