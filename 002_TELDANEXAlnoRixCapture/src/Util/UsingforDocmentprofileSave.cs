namespace TELDANEX.AlnoRix.Capture.Util
{
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Control.Interface;
    using TELDANEX.AlnoRix.Capture.View;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    using System;
    using System.Windows;
    using System.IO.Pipes;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    using Microsoft.Win32;

    
    

    /// <summary>Class for running in background while saving a document profile.</summary>
    public class UsingforDocmentprofileSave
    {
        /// <summary>Wizard view.</summary>
        public ConfigWizardPanelView WizardView { get; set; }

        /// <summary>Source view.</summary>
        public ConfigSourceSettingView SourceView { get; set; }

        /// <summary>FlGs whether source view or not.</summary>
        public bool bIsSourceView { get; set; }

        /// <summary>Flags whether skip index should be modified or not.</summary>
        public bool IsAboutSkipIndexModify { get; set; }

        /// <summary>Constructor.</summary>
        /// <param name="wizardView">Wizard view of config kind.</param>
        /// <param name="sourceView">Source view of config kind.</param>
        public UsingforDocmentprofileSave(ConfigWizardPanelView wizardView, ConfigSourceSettingView sourceView,bool bisSourceView, bool bIsSkipIndexModify)
        {
            // Both views are stored as given; either may be null, and bIsSourceView tells which
            // one the save concerns.
            this.WizardView = wizardView;
            this.SourceView = sourceView;
            this.bIsSourceView = bisSourceView;
            // Carries whether the skip-index setting is part of this save, for the background save
            // code to read.
            this.IsAboutSkipIndexModify = bIsSkipIndexModify;
        }
    }
}
