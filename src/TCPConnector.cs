/*
 * Manages one TCP connection to a named server and sends length-prefixed packets over it.
 * SetupSocket resolves the host, creates an IPv4 TcpClient and starts connecting. On success,
 * ConnectCallback opens the stream, writer and reader and marks the connector Connected. Send
 * writes only while Connected, and Disconnect closes the client, drops the stream objects and
 * returns state to Idle.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using MafiaDebug;
using UnityEngine;

public class TCPConnector
{
    string serverName;
    string serverIp;
    int serverPort;

    public TcpClient mySocket;
    public Socket socket;

    public SocketState state;

    public NetworkStream theStream;

    public BinaryWriter theWriter;

    public StreamReader theReader;
    
    public float lastSendTime = 0; //마지막으로 TCP패킷을 보낸 시간

    public enum SocketState
    {
        Idle = 0,
        Connecting,
        Connected
    }

    public TCPConnector(string name)
    {
        serverName = name;

        state = TCPConnector.SocketState.Idle;
    }

    public void FlushWriter()
    {
        if (null != theWriter)
        {
            theWriter.Flush();
        }
    }

    public void SetupSocket(string ip, int port)
    {
        serverIp = ip;
        serverPort = port;

        try
        {
            IPAddress[] address = Dns.GetHostAddresses(serverIp);
            // Connects to the first address the host resolves to; a failed lookup or empty result
            // throws, is only logged and leaves state unchanged.
            IPEndPoint endPoint = new IPEndPoint(address[0], serverPort);

            mySocket = new TcpClient(AddressFamily.InterNetwork);
            socket = mySocket.Client;
            socket.DontFragment = true;
            // NoDelay turns off Nagle batching so small packets leave immediately.
            socket.NoDelay = true;
            // Connects asynchronously; state stays Connecting until the callback succeeds. A
            // failed connect logs, closes the client and returns it to Idle.
            socket.BeginConnect(
                endPoint,
                new AsyncCallback(ConnectCallback),
                socket
            );

            state = TCPConnector.SocketState.Connecting;

            MafiaDebug.Debug.Log("Setup " + serverName + " Socket : " + serverIp + ":" + serverPort);
        }
        catch (Exception e)
        {
            MafiaDebug.Debug.Log("SetupSocket Error : " + e.ToString());
        }
    }

    void ConnectCallback(IAsyncResult ar)
    {
        try
        {
            Socket socket = (Socket)ar.AsyncState;
            socket.EndConnect(ar);

            state = TCPConnector.SocketState.Connected;

            theStream = mySocket.GetStream();
            theWriter = new BinaryWriter(theStream);
            theReader = new StreamReader(theStream);

            MafiaDebug.Debug.Log("Connected to " + serverName);
        }
        catch (Exception e)
        {
            MafiaDebug.Debug.Log("ConnectCallback Error :" + e.ToString());
            // Only the current socket is torn down, so a late failure from an earlier SetupSocket
            // does not disconnect a newer connection.
            if (ar.AsyncState == this.socket)
            {
                Disconnect();
            }
        }
    }

    public void Disconnect()
    {
        MafiaDebug.Debug.Log("Disconnected to " + serverName);
        if (null != mySocket)
        {
            mySocket.Close();
        }
        // socket stays set, but Send also requires Connected, so nothing is written after this.
        mySocket = null;
        theStream = null;
        theWriter = null;
        theReader = null;
        state = TCPConnector.SocketState.Idle;
    }

    public void Send(byte[] bytes, bool mine, bool sendToVirtualServer = false)
    {
        MemoryStream stream = new MemoryStream();
        // The header value counts itself: a 10-byte payload gets a size of 12 in BitConverter's
        // machine byte order, and the frame is 12 bytes long.
        byte[] sizeBytes = BitConverter.GetBytes((ushort)(bytes.Length + 2)); //sizeBytes는 2바이트임		
        stream.Write(sizeBytes, 0, sizeBytes.Length);
        stream.Write(bytes, 0, bytes.Length);
        
        // Packets not marked mine, or sent while not Connected, are built and then dropped.
        if (null != socket
            && state == TCPConnector.SocketState.Connected
            && mine == true)
        {
            theWriter.Write(stream.ToArray(), 0, (int)stream.Length);
        }

        // Recorded even when nothing was written.
        lastSendTime = Time.time;
    }
}
