using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using System.IO;
using Sunshine.Classes;
using System.Linq;



namespace Sunshine.Classes
{
    // State object for receiving data from the remote device.
    public class StateObject
    {
        public Socket workSocket = null;
        public const int BufferSize = 8192;
        public byte[] buffer = new byte[BufferSize];
        public StringBuilder sb = new StringBuilder();
    }

    //=== Client  ---
    public class AsynchronousClient
    {
        /// <summary>
        /// Holds the text of the reply read so far; GetResult returns this value.
        /// </summary>
        private string result = String.Empty;

        // ManualResetEvent instances signal completion.  
        private ManualResetEvent connectDone =
            new ManualResetEvent(false);
        private ManualResetEvent sendDone =
            new ManualResetEvent(false);
        private ManualResetEvent receiveDone =
            new ManualResetEvent(false);

        // The response from the remote device.  
        private String response = String.Empty;

        /// <summary>
        /// Returns the reply read so far. It is empty until a reply with at least one byte has been
        /// read.
        /// </summary>
        public string GetResult()
        {
            return result;
        }

        /// <summary>
        /// Sends one colon-separated request to the photo service on port 12345 and blocks until
        /// the reply ends. Because colon is the separator, a field that contains a colon splits
        /// into extra fields on the wire.
        /// </summary>
        public void GetBiometricPhoto(string inpPathF, string outTypef, string outQrf, string inDekupeMode, string choosenCountryName)
        {
            // Each request starts with its events unset and no reply.
            connectDone.Reset();
            sendDone.Reset();
            receiveDone.Reset();
            result = String.Empty;
            Socket client = null;
            try
            {
                // Establish the remote endpoint for the socket.  
                IPHostEntry ipHostInfo = Dns.GetHostEntry(Dns.GetHostName());
                IPAddress ipAddress = null;

                // Takes the first local address whose text begins with one of these fragments.
                for (int i = 0; i < ipHostInfo.AddressList.Count(); i++)
                {
                    if (ipHostInfo.AddressList[i].ToString().StartsWith("192") ||
                        ipHostInfo.AddressList[i].ToString().StartsWith("127") ||
                        ipHostInfo.AddressList[i].ToString().StartsWith("172") ||
                        ipHostInfo.AddressList[i].ToString().StartsWith("10.34"))
                    {
                        ipAddress = ipHostInfo.AddressList[i];
                        break;
                    }
                }
            
                // If no address matched, ipAddress is still null here. The exception is caught
                // below, so the call returns with an empty result.
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, 12345);

                // Create a TCP/IP socket.  
                client = new Socket(ipAddress.AddressFamily,
                    SocketType.Stream, ProtocolType.Tcp);

                // Connect to the remote endpoint.  
                client.BeginConnect(remoteEP,
                    new AsyncCallback(ConnectCallback), client);
                // Blocks until ConnectCallback sets the event. A failed connect sets it too, and the
                // send that follows fails.
                connectDone.WaitOne();

                // Send the request to the remote device.  
                Send(client, inpPathF + ":" + outTypef + ":" + outQrf + ":" + inDekupeMode + ":" + choosenCountryName);
                // The send must complete before Receive starts, so the request is fully on the
                // wire before the reply is read.
                sendDone.WaitOne();

                // Receive the response from the remote device.  
                Receive(client);
                // Returns only after the peer closes its side, because ReceiveCallback sets the
                // event on a zero-byte read.
                receiveDone.WaitOne();

                // Release the socket.  
                client.Shutdown(SocketShutdown.Both);
                client.Close();

            }
            catch (Exception e)
            {
                // Errors are written to the console only; callers see them only through the result.
                Console.WriteLine(e.ToString());
                client?.Close();
            }
        }

        /// <summary>
        /// Completes the connect started by BeginConnect and wakes the waiting caller.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.  
                Socket client = (Socket)ar.AsyncState;

                // Complete the connection.  
                client.EndConnect(ar);

                // Signal that the connection has been made.  
                connectDone.Set();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                connectDone.Set();
            }
        }

        /// <summary>
        /// Starts the first read. Further reads are chained from ReceiveCallback.
        /// </summary>
        private void Receive(Socket client)
        {
            try
            {
                // Create the state object.  
                StateObject state = new StateObject();
                state.workSocket = client;

                // Begin receiving the data from the remote device.  
                client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                    new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                receiveDone.Set();
            }
        }

        /// <summary>
        /// Keeps reading until the peer closes. Every non-empty chunk is appended to the buffer, and
        /// result holds the text read so far.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the state object and the client socket   
                // from the asynchronous state object.  
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;

                // Read data from the remote device.  
                int bytesRead = client.EndReceive(ar);

                // A zero-byte read means the peer closed the connection. That is the only
                // condition that ends the receive loop.
                if (bytesRead > 0)
                {
                    // There might be more data, so store the data received so far.  
                    state.sb.Append(Encoding.ASCII.GetString(state.buffer, 0, bytesRead));
                    // The reply is decoded as ASCII, while requests are sent as UTF-8.
                    result = state.sb.ToString();

                    // Get the rest of the data.  
                    client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                        new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    // All the data has arrived; put it in response.  
                    if (state.sb.Length > 1)
                    {
                        // A reply of a single character is not copied into response.
                        response = state.sb.ToString();
                    }
                    // Signal that all bytes have been received.  
                    receiveDone.Set();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                receiveDone.Set();
            }
        }

        /// <summary>
        /// Sends the whole string in one BeginSend. Completion is signalled through sendDone.
        /// </summary>
        private void Send(Socket client, String data)
        {
            // Convert the string data to byte data using UTF8 encoding.  
            byte[] byteData = Encoding.UTF8.GetBytes(data);

            // Begin sending the data to the remote device.  
            client.BeginSend(byteData, 0, byteData.Length, 0,
                new AsyncCallback(SendCallback), client);
        }

        /// <summary>
        /// Completes the send and wakes the caller waiting on sendDone.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.  
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.  
                int bytesSent = client.EndSend(ar);

                // Signal that all bytes have been sent.  
                sendDone.Set();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                sendDone.Set();
            }
        }

        /// <summary>
        /// Sends one printer job to the local printer service on port 11111, then waits for its
        /// reply. The reply text is left in result.
        /// </summary>
        public void KodakSocket(KODAK_REQUEST _request, string filePath = "", int locx = 0, int locy = 0, int count = 1, bool wait = true, bool multicut = false)
        {
            connectDone.Reset();
            sendDone.Reset();
            receiveDone.Reset();
            result = String.Empty;
            Socket client = null;
            try
            {
                // Establish the remote endpoint for the socket.  
                // This uses port 11111 on the local computer.  

                IPHostEntry ipHostInfo = Dns.GetHostEntry("localhost");
                // This is the preferred address. The first address for localhost is used only when
                // the lookup does not list it.
                IPAddress ipAddress = IPAddress.Loopback;

                if (!ipHostInfo.AddressList.Contains(IPAddress.Loopback))
                {
                    ipAddress = ipHostInfo.AddressList[0];
                }
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, 11111);

                // Create a TCP/IP socket.  
                client = new Socket(ipAddress.AddressFamily,
                    SocketType.Stream, ProtocolType.Tcp);

                // Connect to the remote endpoint.  
                client.BeginConnect(remoteEP,
                    new AsyncCallback(ConnectCallback), client);
                connectDone.WaitOne();

                // Send the request to the remote device.  
                switch (_request)
                {
                    case KODAK_REQUEST.CHECK:
                        // Each request is the text job=<name>, and the caller waits for the send
                        // before reading the reply.
                        Send(client, "job=check");
                        sendDone.WaitOne();
                        break;
                    case KODAK_REQUEST.SEARCH:
                        Send(client, "job=search");
                        sendDone.WaitOne();
                        break;
                    case KODAK_REQUEST.PREHEAT:
                        Send(client, "job=preheat");
                        sendDone.WaitOne();
                        break;
                    case KODAK_REQUEST.PAPER:
                        Send(client, "job=paper");
                        sendDone.WaitOne();
                        break;
                    case KODAK_REQUEST.PRINTCOUNT:
                        Send(client, "job=printcount");
                        sendDone.WaitOne();
                        break;
                    case KODAK_REQUEST.PWINFO:
                        Send(client, "job=pwinfo");
                        sendDone.WaitOne();
                        break;
                    case KODAK_REQUEST.INK:
                        Send(client, "job=ink");
                        sendDone.WaitOne();
                        break;
                    case KODAK_REQUEST.PRINT:
                        // Builds a query string from the arguments. For example, copies 2 at
                        // location 10,20 gives &locx=10&locy=20&copies=2&wait=True&multicut=False.
                        // bool.ToString writes True or False, with a capital first letter.
                        Send(client, "job=print&filePath=" + filePath + "&locx=" + locx.ToString() + "&locy=" + locy.ToString() + "&copies=" + count.ToString()+"&wait="+wait.ToString()+"&multicut="+multicut.ToString());
                        sendDone.WaitOne();
                        break;
                    // An unknown request sends nothing, but the method still waits for a reply.
                    default:
                        break;
                }


                // Receive the response from the remote device.  
                Receive(client);
                receiveDone.WaitOne();

                // Release the socket.  
                client.Shutdown(SocketShutdown.Both);
                client.Close();

            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                client?.Close();
            }
        }
    }
}
