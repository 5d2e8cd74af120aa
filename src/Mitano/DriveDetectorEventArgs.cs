/*
 * Carries one drive event's letter, with cancel and hook flags that start out false.
 */
using System;

namespace Mitano
{
    public class DriveDetectorEventArgs : EventArgs	
    {
        public bool Cancel;
        public String Drive;
        public bool HookQueryRemove;

        public DriveDetectorEventArgs()
        {
            this.Cancel = false;
            this.Drive = "";
            this.HookQueryRemove = false;
        }
    }
}
