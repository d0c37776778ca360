/*
 * Holds the settings for a timed message window: show-up, holding and close durations in seconds,
 * a title, content and a transparency switch. Values come from defaults, from typed constructor
 * arguments, or from a string array whose last six entries are read by position. Derived
 * properties turn AllowTransparent into a window style and a background brush, and turn the
 * show-up and close seconds into animation key times. CopyTo lets the string-array constructor
 * build a temporary instance and move its values into itself.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TELDANEX.AlnoRix.Capture.AdminTool
{
    public class Arguments
    {
        const int DEFAULT_SHOWUP_TIME = 1;
        const int DEFAULT_HOLDING_TIME = 10;
        const int DEFAULT_CLOSE_TIME = 1;
        const string DEFAULT_TITLE = "Message";
        const string DEFAULT_CONTENT = @"CommandLineHelp:
        1 ShowupTime
        2 HoldTime
        3 CloseTime
        4 Title
        5 Content
        6 AllowTransparent";

        public int ShowupTime { get; internal set; }
        public int HoldingTime { get; internal set; }
        public int CloseTime { get; internal set; }
        public string Title { get; internal set; }
        public object Content { get; internal set; }

        public bool AllowTransparent { get; internal set; }

        public WindowStyle WindowStyle
        {
            get
            {
                return AllowTransparent ? WindowStyle.None : WindowStyle.SingleBorderWindow;
            }
        }

        public Brush Background
        {
            get
            {
                return AllowTransparent ? Brushes.Transparent : Brushes.White;
            }
        }

        /// <summary>
        /// Seconds become a KeyTime built from a TimeSpan with zero hours and minutes. For example,
        /// a ShowupTime of 1 gives 00:00:01, and 90 rolls over to 00:01:30.
        /// </summary>
        public KeyTime ShowupKeyTime
        {
            get
            {
                return KeyTime.FromTimeSpan(new TimeSpan(0, 0, ShowupTime));
            }
        }

        public KeyTime CloseKeyTime
        {
            get
            {
                return KeyTime.FromTimeSpan(new TimeSpan(0, 0, CloseTime));
            }
        }

        public Arguments()
            : this(DEFAULT_SHOWUP_TIME, DEFAULT_HOLDING_TIME, DEFAULT_CLOSE_TIME, DEFAULT_TITLE, DEFAULT_CONTENT)
        {
        }

        /// <summary>
        /// With 6 or 7 entries, the last six are read in order; with 7, the first entry is skipped
        /// because the start index argsCount - 6 is 1. For example,
        /// {"2","5","1","Hi","Text","true"} gives 2, 5 and 1 seconds, title "Hi", content "Text"
        /// and transparency on. Any other count gives the parameterless defaults.
        /// </summary>
        public Arguments(params string[] args)
        {
            int argsCount = args.Length;
            int offset = 0;

            int showTimeHolding = DEFAULT_HOLDING_TIME;
            int showTimeClose = DEFAULT_CLOSE_TIME;

            int showTimeShow = DEFAULT_SHOWUP_TIME;


            bool allowTransparent = false;

            if (6 == argsCount || 7 == argsCount)
            {
                // int.TryParse writes 0 on failure, so a non-numeric time gives 0 seconds, not the
                // default set above. In the same way, bool.TryParse gives false.
                int.TryParse(args[offset + argsCount - 6], out showTimeShow);
                int.TryParse(args[offset + argsCount - 5], out showTimeHolding);
                int.TryParse(args[offset + argsCount - 4], out showTimeClose);

                bool.TryParse(args[offset + argsCount - 1], out allowTransparent);
                // A constructor can't pick another constructor at run time, so a temporary
                // instance is built and copied into this one.
                new Arguments(showTimeShow, showTimeHolding, showTimeClose,
                    args[offset + argsCount - 3],
                    args[offset + argsCount - 2], allowTransparent
                    ).CopyTo(this);

            }
            else
                new Arguments().CopyTo(this);
        }

        public Arguments(
            int showupTime,
            int holdingTime,
            int closeTime,
            string title,
            object content
            )
        {
            this.ShowupTime = showupTime;
            this.HoldingTime = holdingTime;
            this.CloseTime = closeTime;
            this.Title = title;
            this.Content = content;

            this.AllowTransparent = false;
        }

        public Arguments(
            int showupTime,
            int holdingTime,
            int closeTime,
            string title,
            object content,
            bool allowTransparent
            )
            : this(showupTime, holdingTime, closeTime, title, content)
        {
            this.AllowTransparent = allowTransparent;
        }

        /// <summary>
        /// Does nothing for null. Otherwise it overwrites all six properties of the target, and
        /// Content is copied as a reference.
        /// </summary>
        public void CopyTo(Arguments args)
        {
            if (args == null)
                return;
            args.ShowupTime = this.ShowupTime;
            args.HoldingTime = this.HoldingTime;
            args.CloseTime = this.CloseTime;
            args.Title = this.Title;
            args.Content = this.Content;
            args.AllowTransparent = this.AllowTransparent;
        }
    }
}
