// Stand-in for the Windows USB HID library and the anemometer behind it. The meter is a text file
// named by the environment variable USB_HID_DEVICE and is plugged in while that file exists. The
// file holds reply blocks separated by blank lines, each line one 64-byte input report in hex. A
// report sent with SendData is answered by the next block whose first line begins with the
// report's command bytes (1 and 2), such blocks taken in turn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace UsbLibrary
{
    public class DataRecievedEventArgs : EventArgs
    {
        public byte[] data;

        public DataRecievedEventArgs(byte[] data)
        {
            this.data = data;
        }
    }

    public class UsbHidPort : IDisposable
    {
        private bool present;
        private System.Windows.Forms.Timer presenceTimer;

        public int VendorId { get; set; }
        public int ProductId { get; set; }

        /// <summary>The meter while it is plugged in, else null.</summary>
        public SpecifiedDevice SpecifiedDevice { get; private set; }

        public event EventHandler<DataRecievedEventArgs> OnDataRecieved;
        public event EventHandler OnDataSend;
        public event EventHandler OnDeviceArrived;
        public event EventHandler OnDeviceRemoved;
        public event EventHandler OnSpecifiedDeviceArrived;
        public event EventHandler OnSpecifiedDeviceRemoved;

        /// <summary>Raises the arrived or removed events when the meter's presence has changed since the last check.</summary>
        public void CheckDevicePresent()
        {
            string path = Environment.GetEnvironmentVariable("USB_HID_DEVICE");
            bool now = !string.IsNullOrEmpty(path) && File.Exists(path);
            if (now == present) return;
            present = now;
            if (now)
            {
                SpecifiedDevice = new SpecifiedDevice(this, path);
                OnDeviceArrived?.Invoke(this, EventArgs.Empty);
                OnSpecifiedDeviceArrived?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                SpecifiedDevice = null;
                OnDeviceRemoved?.Invoke(this, EventArgs.Empty);
                OnSpecifiedDeviceRemoved?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// There are no plug-and-play window messages here: a timer on the window's thread checks
        /// the meter's presence once a second in their place.
        /// </summary>
        public void RegisterHandle(IntPtr handle)
        {
            presenceTimer?.Dispose();
            presenceTimer = new System.Windows.Forms.Timer { Interval = 1000 };
            presenceTimer.Tick += (sender, e) => CheckDevicePresent();
            presenceTimer.Start();
            Control window = Control.FromHandle(handle);
            if (window != null) window.HandleDestroyed += (sender, e) => presenceTimer.Stop();
        }

        public void ParseMessages(ref Message m)
        {
        }

        /// <summary>Releases the meter; plugging it in again is still noticed.</summary>
        public void Dispose()
        {
            SpecifiedDevice = null;
        }

        internal void Received(byte[] report)
        {
            OnDataRecieved?.Invoke(this, new DataRecievedEventArgs(report));
        }

        internal void Sent()
        {
            OnDataSend?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SpecifiedDevice
    {
        private readonly UsbHidPort port;
        private readonly string path;
        private readonly Dictionary<int, int> turns = new Dictionary<int, int>();

        internal SpecifiedDevice(UsbHidPort port, string path)
        {
            this.port = port;
            this.path = path;
        }

        /// <summary>
        /// Sends a 65-byte output report (report ID first). The reply block's reports are raised
        /// through OnDataRecieved from a background thread, each 65 bytes with report ID 0 first.
        /// </summary>
        public void SendData(byte[] data)
        {
            List<List<byte[]>> blocks = File.ReadAllText(path).Replace("\r", "")
                .Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(block => block.Split('\n').Where(line => line.Trim().Length > 0).Select(Report).ToList())
                .Where(block => block.Count > 0 && block[0][1] == data[1] && block[0][2] == data[2])
                .ToList();
            port.Sent();
            if (blocks.Count == 0) return;
            int command = data[1] << 8 | data[2];
            turns.TryGetValue(command, out int turn);
            turns[command] = turn + 1;
            List<byte[]> reply = blocks[turn % blocks.Count];
            new Thread(() => reply.ForEach(port.Received)) { IsBackground = true }.Start();
        }

        private static byte[] Report(string line)
        {
            byte[] report = new byte[65];
            string[] hex = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < hex.Length && i < 64; i++)
                report[i + 1] = byte.Parse(hex[i], NumberStyles.HexNumber);
            return report;
        }
    }
}
