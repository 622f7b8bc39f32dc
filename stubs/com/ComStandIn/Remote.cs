// Stand-in for COM's cross-process marshaling of objects in the Running Object Table: the
// owner serves its registered objects on a loopback port; other processes get a proxy that
// can be cast to the interface they ask for and forwards each call (method name + arguments).
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace ComStandIn
{
    static class Server
    {
        static TcpListener _listener;

        /// <summary>Starts serving once per process, gives the port.</summary>
        public static int Start()
        {
            lock (typeof(Server))
            {
                if (_listener == null)
                {
                    _listener = new TcpListener(IPAddress.Loopback, 0);
                    _listener.Start();
                    new Thread(Accept) { IsBackground = true }.Start();
                }
                return ((IPEndPoint)_listener.LocalEndpoint).Port;
            }
        }

        static void Accept()
        {
            while (true)
            {
                TcpClient client = _listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>One call: { cookie, method name, arguments } in, { result, error } out.</summary>
        static void Serve(TcpClient client)
        {
            try { Answer(client); }
            catch (Exception) { } // a caller that went away; an exception here would end the process
        }

        static void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var formatter = new BinaryFormatter();
                object[] call = (object[])formatter.Deserialize(stream);
                object result = null;
                string error = null;
                try
                {
                    object target;
                    lock (Rot.Objects)
                    {
                        if (!Rot.Objects.TryGetValue((int)call[0], out target)) throw new COMException("The object is not registered.", unchecked((int)0x800401E3)); // MK_E_UNAVAILABLE
                    }
                    object[] args = (object[])call[2];
                    MethodInfo method = target.GetType().GetMethods()
                        .First(m => m.Name == (string)call[1] && m.GetParameters().Length == args.Length);
                    result = method.Invoke(target, args);
                }
                catch (Exception ex)
                {
                    error = (ex is TargetInvocationException ? ex.InnerException : ex).Message;
                }
                formatter.Serialize(stream, new object[] { result, error });
            }
        }
    }

    /// <summary>Proxy of an object registered by another process.</summary>
    class RemoteObject : RealProxy, IRemotingTypeInfo
    {
        readonly int _port, _cookie;

        public RemoteObject(int port, int cookie) : base(typeof(MarshalByRefObject))
        {
            _port = port;
            _cookie = cookie;
        }

        public string TypeName { get; set; }

        /// <summary>
        /// Any interface cast succeeds on this proxy, whereas a COM proxy yields only interfaces
        /// the remote object answers QueryInterface for; an absent method fails only when called.
        /// </summary>
        public bool CanCastTo(Type fromType, object o) { return fromType.IsInterface; }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            try
            {
                object[] answer;
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, _port);
                    using (NetworkStream stream = client.GetStream())
                    {
                        var formatter = new BinaryFormatter();
                        formatter.Serialize(stream, new object[] { _cookie, call.MethodName, call.Args });
                        answer = (object[])formatter.Deserialize(stream);
                    }
                }
                // Only the error message comes back: this COMException lacks the owner's error
                // code, which COM would return as the call's HRESULT.
                if (answer[1] != null) throw new COMException((string)answer[1]);
                // Out and ref arguments are not sent back, unlike COM marshaling.
                return new ReturnMessage(answer[0], null, 0, call.LogicalCallContext, call);
            }
            catch (SocketException)
            {
                return new ReturnMessage(new COMException("The RPC server is unavailable.", unchecked((int)0x800706BA)), call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }
    }
}
