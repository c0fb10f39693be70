/*
 * Event arguments carrying one progress message, fixed at construction and read-only afterwards.
 */
using System;

namespace GARVEREN.Services
{
    public class ProgressEventArgs : EventArgs
    {
        public string ProgressText { get; }

        public ProgressEventArgs(string progressText)
        {
            ProgressText = progressText;
        }
    }
}
