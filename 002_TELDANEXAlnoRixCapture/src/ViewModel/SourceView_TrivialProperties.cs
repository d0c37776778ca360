/*
 * Supplies layout sizes for a source view: a title row height, a value row height, an option area
 * height and an option width. All four are chosen once, in the constructor, from the global
 * language-style flags, so some languages get larger sizes than the defaults. The properties are
 * plain get/set with no change notification, so setting one later does not by itself update
 * anything bound to it.
 */
using System.Windows;
using log4net;
using TELDANEX.AlnoRix.Capture.Model;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class SourceView_TrivialProperties
    {
        #region 字段
        /// <summary>
        /// The constructor overwrites all four initial values, so these initializers have no effect
        /// on a constructed instance.
        /// </summary>
        private double paraTitleRowHeight = 30;
        private double paraValueRowHeight = 90;
        private double displayOptionHeight = 80;
        private double optionWidth = 80;

        #endregion

        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        public SourceView_TrivialProperties()
        {
			// Defaults are set first because each language branch overrides only some sizes. For
			// example, German yields title 30, value 100, option height 85 and width 100.
			this.ParaTitleRowHeight = 30;
			this.ParaValueRowHeight = 80;
			this.DisplayOptionHeight = 80;
			this.OptionWidth = 80;

			//西班牙语
            if ((bool)GlobalVariablesModel.LANGUAGESTYLE.m_bSpanishStyle)
            {
				this.ParaTitleRowHeight = 45;
                this.ParaValueRowHeight = 100;
                this.DisplayOptionHeight = 100;
			}
			//法语
            else if ((bool)GlobalVariablesModel.LANGUAGESTYLE.m_bFrenchStyle)
            {
                this.ParaTitleRowHeight = 45;
                this.ParaValueRowHeight = 90;
                this.DisplayOptionHeight = 90;
            }
            //俄语
            else if ((bool)GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle)
            {
                this.ParaValueRowHeight = 100;
                this.DisplayOptionHeight = 90;
            }
            //意大利语
            else if ((bool)GlobalVariablesModel.LANGUAGESTYLE.m_bItalianStyle)
            {
                this.ParaValueRowHeight = 100;
                this.DisplayOptionHeight = 90;
            }
            //德语
            else if ((bool)GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle)
			{
				this.ParaValueRowHeight = 100;
				this.DisplayOptionHeight = 85;
				this.OptionWidth = 100;
			}
			//葡萄牙语
            else if ((bool)GlobalVariablesModel.LANGUAGESTYLE.m_bPortugueseStyle)
            {
                this.ParaValueRowHeight = 110;
                this.DisplayOptionHeight = 90;
            }
			//土耳其语
			else if ((bool)GlobalVariablesModel.LANGUAGESTYLE.m_bTurkishStyle)
			{
				// Turkish keeps the default title height 30 and value height 80.
				this.DisplayOptionHeight = 90;
				this.OptionWidth = 100;
			}

        }
        #endregion

        #region 窗体属性

        /// <summary>
        /// ParaTitleRowHeight
        /// </summary>
        public double ParaTitleRowHeight
        {
            get { return paraTitleRowHeight; }
            set
            {
				paraTitleRowHeight = value;
            }
        }

		public double ParaValueRowHeight
		{
			get { return paraValueRowHeight; }
			set
			{
				paraValueRowHeight = value;
			}
		}



		public double DisplayOptionHeight
		{
			get { return displayOptionHeight; }
			set
			{
				displayOptionHeight = value;
			}
		}

		public double OptionWidth
		{
			get { return optionWidth; }
			set
			{
				optionWidth = value;
			}
		}
		
		#endregion

    }

}
