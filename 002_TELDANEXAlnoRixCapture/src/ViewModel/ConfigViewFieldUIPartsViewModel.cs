/*
 * Backs one index field part in the configuration view. It exposes the field's name, quality text
 * and two highlight flags as bindable properties, plus an Index number and a weak link to its
 * view. Each setter raises a change notification on every set. Nothing in this class reads the
 * values; they only carry state between the view part and whatever code fills them.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Index항목UIPartsViewModel
    /// </summary>
    public class ConfigViewFieldUIPartsViewModel : ViewModelBase
    {
        #region Handler
        /// <summary>
        /// Weak reference, so this view model does not keep the view part alive. The getter returns
        /// null before assignment or after collection, and setting null clears it.
        /// </summary>
        private WeakReference _viewHolder;
        public View.UIParts.ConfigViewFieldUIParts view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as View.UIParts.ConfigViewFieldUIParts;
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }
        #endregion Handler

        /// <summary>
        /// Index항목번호
        /// </summary>
        public Int32 Index { get; set; }

        /// <summary>
        /// Index항목명
        /// </summary>
        private string indexFieldName = string.Empty;
        /// <summary>
        /// Starts as an empty string rather than null, and the setter raises IndexFieldName even
        /// when the new value equals the old one.
        /// </summary>
        public string IndexFieldName
        {
            get { return indexFieldName; }
            set
            {
                indexFieldName = value;
                OnPropertyChanged("IndexFieldName");
            }
        }
        /// <summary>
        /// Index항목품위
        /// </summary>
        private string indexFieldQuaility = string.Empty;
        /// <summary>
        /// Same pattern as IndexFieldName: it starts empty and notifies on every set.
        /// </summary>
        public string IndexFieldQuaility
        {
            get { return indexFieldQuaility; }
            set
            {
                indexFieldQuaility = value;
                OnPropertyChanged("IndexFieldQuaility");
            }
        }

        /// <summary>
        /// 항목명Label 강조폭/높이변화 true:강조 false:강조해제
        /// </summary>
        private bool adornerVisible;
        /// <summary>
        /// Highlight flag for the field-name label, defaulting to false; each set raises
        /// AdornerVisible whether or not the value changed.
        /// </summary>
        public bool AdornerVisible
        {
            get { return adornerVisible; }
            set
            {
                adornerVisible = value;
                OnPropertyChanged("AdornerVisible");
            }
        }

        /// <summary>
        /// 항목품위Label 강조폭/높이변화 true:강조 false:강조해제
        /// </summary>
        private bool adornerVisibleAfter;
        /// <summary>
        /// Highlight flag for the quality label, separate from AdornerVisible so the two labels can
        /// be switched independently.
        /// </summary>
        public bool AdornerVisibleAfter
        {
            get { return adornerVisibleAfter; }
            set
            {
                adornerVisibleAfter = value;
                OnPropertyChanged("AdornerVisibleAfter");
            }
        }

    }
}
