using System;
using System.IO.Ports;

namespace FTRestore.Controls
{
    /// <summary>Settings of the serial CAT port of a radio.</summary>
    [Serializable]
    public class PortSettings
    {
        public PortSettings()
        {
            PortName = "COM1";
            BaudRate = 4800;
            StopBits = StopBits.One;
            Handshake = Handshake.None;
        }

        /// <summary>Name or path of the serial port.</summary>
        public string PortName { get; set; }
        /// <summary>Bits per second.</summary>
        public int BaudRate { get; set; }
        public StopBits StopBits { get; set; }
        public Handshake Handshake { get; set; }
    }
}
