using System;
using System.IO.Ports;
using System.Threading;

namespace DM550_NOLCD
{
    /// <summary>
    /// The program's serial port. Mono never raises SerialPort.DataReceived, so this port raises its own
    /// DataReceived from a background thread while it is open and bytes wait to be read. Mono's
    /// ReceivedBytesThreshold throws when set, so the threshold is only kept here: the handler
    /// takes the bytes that wait, up to the length it expects.
    /// </summary>
    public class Comm : SerialPort
    {
        public new event SerialDataReceivedEventHandler DataReceived;

        public new int ReceivedBytesThreshold { get; set; }

        public new void Open()
        {
            base.Open();
            Thread poll = new Thread(Poll);
            poll.IsBackground = true;
            poll.Start();
        }

        private void Poll()
        {
            try
            {
                while (IsOpen)
                {
                    SerialDataReceivedEventHandler handler = DataReceived;
                    if (handler != null && BytesToRead > 0)
                        handler(this, null);
                    else
                        Thread.Sleep(1);
                }
            }
            catch (Exception)
            {
                // The port was closed under the poll: nothing more to raise.
            }
        }
    }
}
