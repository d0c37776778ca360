/*
 * Holds one string, given to the constructor and stored in the public _mark property, with debug
 * log lines around the assignment.
 */
using System;
using System.Windows;

using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.IO.Pipes;
using TELDANEX.AlnoRix.Capture.Properties;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ConfigToolButtonlViewModel : WorkspaceViewModel
    {
        #region The name of the icon strings
        /// <summary>
        /// Public auto-property with a setter, so the string can be replaced after construction;
        /// nothing in this class reads it.
        /// </summary>
        public string _mark { get; set; }
        #endregion

        #region constructor

        /// <summary>
        /// Takes the mark string as is; null or empty values are stored without any check.
        /// </summary>
        public ConfigToolButtonlViewModel(string mark)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigToolButtonlViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            _mark = mark;
            LoggerPSC.Default.Debug(String.Format("ConfigToolButtonlViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

    }
}
