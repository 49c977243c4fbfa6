using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using FTRestore.Entities;

namespace FTRestore.Controls
{
    /// <summary>Sends CAT commands to a radio over its serial port and reads its answers.</summary>
    public class CatPort : IDisposable
    {
        #region Data Members

        private readonly SerialPort _port;
        private readonly ResponseTimer _timer = new ResponseTimer();
        private readonly StringBuilder _received = new StringBuilder();

        #endregion

        #region Constructor

        /// <summary>Opens the serial port of the given settings.</summary>
        public CatPort(PortSettings settings)
        {
            _port = new SerialPort(settings.PortName, settings.BaudRate, Parity.None, 8, settings.StopBits)
            {
                Handshake = settings.Handshake
            };
            _port.Open();
            Timeout = 1000;
        }

        #endregion

        #region Public Methods

        /// <summary>Milliseconds to wait for an answer.</summary>
        public double Timeout { get; set; }

        /// <summary>Sends a command that the radio does not answer.</summary>
        public void Send(string command)
        {
            _port.Write(command);
        }

        /// <summary>Sends a command and returns the answer up to its ';', or null when none comes in time.</summary>
        public string Query(string command)
        {
            _port.DiscardInBuffer();
            _received.Clear();
            Send(command);
            return Read();
        }

        /// <summary>Returns the next answer up to its ';', or null when none comes in time.</summary>
        public string Read()
        {
            _timer.Start(Timeout);
            while (true)
            {
                if (_port.BytesToRead > 0) _received.Append(_port.ReadExisting());
                var text = _received.ToString();
                int end = text.IndexOf(';');
                if (end >= 0)
                {
                    _received.Remove(0, end + 1);
                    return text.Substring(0, end + 1);
                }
                if (_timer.Elapsed) return null;
                Thread.Sleep(2);
            }
        }

        /// <summary>Asks the radio for its ID and returns its model; Unsupported when none answers.</summary>
        public Enums.Model GetModel()
        {
            switch (Query("ID;"))
            {
                case "ID0583;": return Enums.Model.FtDx1200;
                case "ID0462;": return Enums.Model.FtDx3000;
                case "ID0362;": return Enums.Model.FtDx5000;
                case "ID0650;": return Enums.Model.Ft891;
                case "ID0570;": return Enums.Model.Ft991;
            }
            return Enums.Model.Unsupported;
        }

        /// <summary>Closes the port.</summary>
        public void Dispose()
        {
            _port.Close();
        }

        #endregion
    }
}
