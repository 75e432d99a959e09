using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Fight-mode TCP client. Packages are framed by NetPackage (4-byte big-endian length, then
/// sequence, reserved, command and UTF-8 text). Connecting and reading run on a background
/// thread; received packages wait in a queue until the next frame, when NetSocket_Receive hands
/// them to SocketMessageEvent on the game's thread. Sends made before the connection is up wait
/// for it; if the server cannot be reached they are dropped and the next send tries again.
/// </summary>
public class NetSocket {
    /// <summary>
    /// Port of the fight server, on the host of Util_Setting.Get_ServerUrl().
    /// </summary>
    public const int SocketPort = 9000;

    public delegate void DelegateSocketMessage(PackageCmd packageCmd);

    enum SOCKET_STATE
    {
        CLOSED = 0,
        CONNECTING,
        CONNECTED
    }

    static NetSocket _instance = null;

    private DelegateSocketMessage m_handler;
    private readonly object m_lock = new object();
    private SOCKET_STATE m_state = SOCKET_STATE.CLOSED;
    private TcpClient m_client;
    private NetworkStream m_stream;
    private List<byte[]> m_sendlist = new List<byte[]>();
    private Queue<PackageCmd> m_recvlist = new Queue<PackageCmd>();
    private GameObject m_receiveobj;

    public static NetSocket GetInstance()
    {
        if (_instance == null)
        {
            _instance = new NetSocket();
            _instance.Connect();
        }
        return _instance;
    }

    /// <summary>
    /// Handlers are called on the game's thread, one call per received package.
    /// </summary>
    public event DelegateSocketMessage SocketMessageEvent
    {
        add
        {
            m_handler += value;
            Check_ReceiveObj();
        }
        remove
        {
            m_handler -= value;
        }
    }

    #region .....发送
    public void SendMessage(byte[] _data)
    {
        Check_ReceiveObj();
        lock (m_lock)
        {
            if (m_state == SOCKET_STATE.CONNECTED)
            {
                try
                {
                    m_stream.Write(_data, 0, _data.Length);
                }
                catch (Exception e)
                {
                    Debug.Log("NetSocket send: " + e.Message);
                    Close_Client();
                }
                return;
            }

            m_sendlist.Add(_data);
            if (m_state == SOCKET_STATE.CLOSED)
                Connect();
        }
    }

    /// <summary>
    /// 关闭连接(未发送的包丢弃)
    /// </summary>
    public void Closed()
    {
        lock (m_lock)
        {
            m_sendlist.Clear();
            Close_Client();
        }
    }

    // m_lock must be held.
    void Close_Client()
    {
        if (m_client != null)
            m_client.Close();
        m_client = null;
        m_stream = null;
        m_state = SOCKET_STATE.CLOSED;
    }
    #endregion

    #region .....连接/接收
    void Connect()
    {
        lock (m_lock)
        {
            m_state = SOCKET_STATE.CONNECTING;
        }
        Thread tempthread = new Thread(Run_Socket);
        tempthread.IsBackground = true;
        tempthread.Start();
    }

    void Run_Socket()
    {
        TcpClient tempclient = new TcpClient();
        try
        {
            tempclient.Connect(new Uri(Util_Setting.Get_ServerUrl()).Host, SocketPort);
        }
        catch (Exception e)
        {
            Debug.Log("NetSocket connect: " + e.Message);
            tempclient.Close();
            lock (m_lock)
            {
                if (m_state == SOCKET_STATE.CONNECTING)
                {
                    m_sendlist.Clear();
                    m_state = SOCKET_STATE.CLOSED;
                }
            }
            return;
        }

        NetworkStream tempstream = tempclient.GetStream();
        lock (m_lock)
        {
            // Closed() while connecting: give the new connection up.
            if (m_state != SOCKET_STATE.CONNECTING)
            {
                tempclient.Close();
                return;
            }
            m_client = tempclient;
            m_stream = tempstream;
            m_state = SOCKET_STATE.CONNECTED;
            try
            {
                for (int i = 0; i < m_sendlist.Count; i++)
                    tempstream.Write(m_sendlist[i], 0, m_sendlist[i].Length);
            }
            catch (Exception e)
            {
                Debug.Log("NetSocket send: " + e.Message);
                Close_Client();
            }
            m_sendlist.Clear();
        }

        try
        {
            byte[] templength = new byte[4];
            while (Read_Full(tempstream, templength, 0, 4))
            {
                int tempsize = (templength[0] << 24) | (templength[1] << 16) | (templength[2] << 8) | templength[3];
                byte[] temppackage = new byte[4 + tempsize];
                templength.CopyTo(temppackage, 0);
                if (!Read_Full(tempstream, temppackage, 4, tempsize))
                    break;

                PackageCmd tempcmd = NetPackage.UnPackage(temppackage);
                lock (m_recvlist)
                {
                    m_recvlist.Enqueue(tempcmd);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("NetSocket receive: " + e.Message);
        }

        lock (m_lock)
        {
            if (m_client == tempclient)
                Close_Client();
        }
    }

    static bool Read_Full(NetworkStream _stream, byte[] _buffer, int _offset, int _count)
    {
        while (_count > 0)
        {
            int tempread = _stream.Read(_buffer, _offset, _count);
            if (tempread <= 0)
                return false;
            _offset += tempread;
            _count -= tempread;
        }
        return true;
    }

    // The receiver object lives across scenes; it is made again if something destroyed it.
    void Check_ReceiveObj()
    {
        if (m_receiveobj != null)
            return;
        m_receiveobj = new GameObject("NetSocket");
        m_receiveobj.AddComponent<NetSocket_Receive>();
        UnityEngine.Object.DontDestroyOnLoad(m_receiveobj);
    }

    /// <summary>
    /// Called each frame by NetSocket_Receive: hands every queued package to the handlers.
    /// </summary>
    internal void Dispatch_Message()
    {
        while (true)
        {
            PackageCmd tempcmd;
            lock (m_recvlist)
            {
                if (m_recvlist.Count == 0)
                    return;
                tempcmd = m_recvlist.Dequeue();
            }
            if (m_handler != null)
                m_handler(tempcmd);
        }
    }
    #endregion
}

/// <summary>
/// Hidden object that pumps NetSocket's received packages on the game's frame.
/// </summary>
public class NetSocket_Receive : MonoBehaviour {
    void Update()
    {
        NetSocket.GetInstance().Dispatch_Message();
    }
}
