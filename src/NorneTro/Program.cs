/*
 * Starts the desktop program: it raises process priority, records the startup directory and sets
 * shared DataAcquisition flags, then runs one of three forms chosen by the mode value.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;




namespace NorneTro
{
    static class Program
    {
        public static string working_path;
        /// <summary>
        /// All three forms are built when the class is first used, even though Main shows only one
        /// of them.
        /// </summary>
        public static NewExperiment NorneTroForm = new NewExperiment();
        public static TraceNewExperiment NeuroTraceForm = new TraceNewExperiment();
        public static CardioExperiment CardioForm = new CardioExperiment();


        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Control.CheckForIllegalCrossThreadCalls = false;
            Process.GetCurrentProcess().PriorityBoostEnabled = true;
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.RealTime;
            // Saved once at startup, so later changes to the current directory do not alter it.
            working_path = System.IO.Directory.GetCurrentDirectory();
            DataAcquisition.EndAll = 1;
            // With the value fixed at 0, only the trace branch below runs.
            DataAcquisition.TraceOrCometOrCardio = 0;  //0, Trace;   1,  Comet;   2, cardio
            if (DataAcquisition.TraceOrCometOrCardio == 1)
            {
                About.VersionCode = "NorneTro : Version 2.46,  November 26 ,  2012";
                Application.Run(NorneTroForm);
                
            }
            if (DataAcquisition.TraceOrCometOrCardio == 0)
            {
                About.VersionCode = "NeuroTrace : Version 1.84,  November 26 ,  2012";
                Application.Run(NeuroTraceForm);
            }
            // This branch sets no About.VersionCode.
            if (DataAcquisition.TraceOrCometOrCardio == 2)
                Application.Run(CardioForm);
        }

    }
}
