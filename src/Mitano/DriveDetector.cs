using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Mitano
{
    /// <summary>
    /// Raises DeviceArrived and DeviceRemoved for the volumes named in the WM_DEVICECHANGE
    /// messages that the main window hands it.
    /// </summary>
    public class DriveDetector
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 0x0002;

        public event DriveDetectorEventHandler DeviceArrived;
        public event DriveDetectorEventHandler DeviceRemoved;

        public void WndProc(ref Message m)
        {
            if (m.Msg != WM_DEVICECHANGE || m.LParam == IntPtr.Zero)
                return;

            int kind = m.WParam.ToInt32();
            if (kind != DBT_DEVICEARRIVAL && kind != DBT_DEVICEREMOVECOMPLETE)
                return;

            // DEV_BROADCAST_VOLUME: size, device type, reserved, unit mask, flags.
            if (Marshal.ReadInt32(m.LParam, 4) != DBT_DEVTYP_VOLUME)
                return;

            DriveDetectorEventArgs e = new DriveDetectorEventArgs();
            e.Drive = driveFromMask(Marshal.ReadInt32(m.LParam, 12));

            DriveDetectorEventHandler handler = (kind == DBT_DEVICEARRIVAL ? DeviceArrived : DeviceRemoved);
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Bit 0 of the unit mask is drive A, bit 4 drive E; the lowest bit set gives "E:\".
        /// </summary>
        private static string driveFromMask(int UnitMask)
        {
            int i = 0;
            while (i < 25 && (UnitMask & (1 << i)) == 0)
                i++;

            return (char)('A' + i) + @":\";
        }
    }
}
