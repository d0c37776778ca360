/*
 * Holds shortcut-related caption strings, one property per category label, button caption or
 * action label, all plain strings marked as data members. The constructor sets each of the 35
 * properties to an empty string, so a fresh instance has no null caption and callers fill in only
 * the text they need.
 */
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    public class ShortcutStrings
    {
        /// <summary>
        /// No DataMember here sets a Name, so each property's serialized member name is its own
        /// name; renaming any of them, whatever its spelling, changes the stored form, and older
        /// data will no longer fill that property.
        /// </summary>
        [DataMember]
        public string m_strLabelCateProfileList { get; set; }

        [DataMember]
        public string m_strNavigateReview { get; set; }

        [DataMember]
        public string m_strLabelCateToolbar { get; set; }

        [DataMember]
        public string m_strLabelCateImageOperation { get; set; }

        [DataMember]
        public string m_strLabelCateIndexFieldPanel { get; set; }

        [DataMember]
        public string m_strLabelCateIndexDrawZone { get; set; }

        [DataMember]
        public string m_strLabelIndexBatchOperation { get; set; }

        [DataMember]
        public string m_strLabelSKNewProfile { get; set; }

        /// <summary>
        /// Prefixes vary between m_strbtn, m_strButton and m_strLabel, yet every property is a
        /// plain string with no behaviour, so the prefix carries no meaning inside this class.
        /// </summary>
        [DataMember]
        public string m_strbtnEditDoc { get; set; }

        [DataMember]
        public string m_strButtonRef { get; set; }

        [DataMember]
        public string m_strButtonDelete { get; set; }

        [DataMember]
        public string m_strButtonLiteralCopy { get; set; }

        [DataMember]
        public string m_strButtonLiteralPaste { get; set; }

        [DataMember]
        public string m_strButtonLiteralCut { get; set; }

        [DataMember]
        public string m_strButtonLiteralUndo { get; set; }

        [DataMember]
        public string m_strButtonLiteralRedo { get; set; }

        [DataMember]
        public string m_strButtonLiteralLarger { get; set; }

        [DataMember]
        public string m_strButtonLiteralSmaller { get; set; }

        /// <summary>
        /// Page labels come in pairs (previous and next page, previous and next document page,
        /// first and last document); each side of a pair is its own string and needs its own text.
        /// </summary>
        [DataMember]
        public string m_strLabelPrevPage { get; set; }

        [DataMember]
        public string m_strLabelNextPage { get; set; }

        [DataMember]
        public string m_strLabelSKSelcetAllImage { get; set; }

        [DataMember]
        public string m_strLabelSKNextField { get; set; }

        [DataMember]
        public string m_strLabelSKPreField { get; set; }

        [DataMember]
        public string m_strLabelNextDocPage { get; set; }

        [DataMember]
        public string m_strLabelPrevDocPage { get; set; }

        [DataMember]
        public string m_strLabelSKLastDoc { get; set; }

        [DataMember]
        public string m_strLabelSKFirstDoc { get; set; }

        [DataMember]
        public string m_strLabelSKOpenCL { get; set; }

        [DataMember]
        public string m_strLabelSKSwitchViewer { get; set; }

        [DataMember]
        public string m_strLabelSKSelectCurrentZone { get; set; }

        [DataMember]
        public string m_strLabelSKSelectAllZones { get; set; }

        [DataMember]
        public string m_strLabelSKGetOutDrawZone { get; set; }

        [DataMember]
        public string m_strbtnCompleteBatch { get; set; }

        [DataMember]
        public string m_strButtonSuspend { get; set; }

        [DataMember]
        public string m_strbtnCancelBatch { get; set; }

        /// <summary>
        /// Every caption starts as string.Empty, not null, so concatenation, Length or comparison
        /// on a fresh instance needs no null check; an empty caption, though, cannot be told apart
        /// from one deliberately set to empty.
        /// </summary>
        public ShortcutStrings()
        {
            m_strLabelCateProfileList = string.Empty;
            m_strNavigateReview = string.Empty;
            m_strLabelCateToolbar = string.Empty;
            m_strLabelCateImageOperation = string.Empty;
            m_strLabelCateIndexFieldPanel = string.Empty;
            m_strLabelCateIndexDrawZone = string.Empty;
            m_strLabelIndexBatchOperation = string.Empty;
            m_strLabelSKNewProfile = string.Empty;
            m_strbtnEditDoc = string.Empty;
            m_strButtonRef = string.Empty;
            m_strButtonDelete = string.Empty;
            m_strButtonLiteralCopy = string.Empty;
            m_strButtonLiteralPaste = string.Empty;
            m_strButtonLiteralCut = string.Empty;
            m_strButtonLiteralUndo = string.Empty;
            m_strButtonLiteralRedo = string.Empty;
            m_strButtonLiteralLarger = string.Empty;
            m_strButtonLiteralSmaller = string.Empty;
            m_strLabelPrevPage = string.Empty;
            m_strLabelNextPage = string.Empty;
            m_strLabelSKSelcetAllImage = string.Empty;
            m_strLabelSKNextField = string.Empty;
            m_strLabelSKPreField = string.Empty;
            m_strLabelNextDocPage = string.Empty;
            m_strLabelPrevDocPage = string.Empty;
            m_strLabelSKLastDoc = string.Empty;
            m_strLabelSKFirstDoc = string.Empty;
            m_strLabelSKOpenCL = string.Empty;
            m_strLabelSKSwitchViewer = string.Empty;
            m_strLabelSKSelectCurrentZone = string.Empty;
            m_strLabelSKSelectAllZones = string.Empty;
            m_strLabelSKGetOutDrawZone = string.Empty;
            m_strbtnCompleteBatch = string.Empty;
            m_strButtonSuspend = string.Empty;
            // This last assignment matches the last property; a property added to the class must
            // also be set here, or it starts null, unlike the others.
            m_strbtnCancelBatch = string.Empty;


        }
    }
}
