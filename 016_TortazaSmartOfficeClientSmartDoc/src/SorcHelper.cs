/*
 * Wraps a COM object created from a ProgID as a process-wide singleton and reaches it only through
 * reflection. The private constructor creates the object, calls its Init with an int argument, and
 * binds GetStrByResourceId(string). IsInit becomes true only when every step succeeds. Until then,
 * lookups return an empty string.
 */
using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    class SorcHelper
    {
        object m_sorc = null;
        System.Reflection.MethodInfo m_MethodGetStrByResourceId = null;
        public bool IsInit
        {
            get { return m_init; }
        }
        bool m_init = false;
        /// <summary>
        /// Built during type initialization, so the COM setup runs at most once and its outcome
        /// never changes afterwards.
        /// </summary>
        private static readonly SorcHelper instance = new SorcHelper();
        public static SorcHelper Instance
        {
            
            get
            {
                return instance;
            }
        }

        private SorcHelper() 
        {
            try
            {
                Type t = Type.GetTypeFromProgID("SmartOffice.Sorc.EzSorc");
                // An unregistered ProgID yields null here, which leaves m_init false without
                // raising an exception.
                if (t != null)
                {
                    m_sorc = System.Activator.CreateInstance(t);

                    Type[] ptypes = new Type[1];
                    ptypes[0] = System.Type.GetType("System.Int32");
                    System.Reflection.MethodInfo m = t.GetMethod("Init", ptypes);
                    if (m == null)
                        return;

                    object[] init = new object[1];
                    init[0] = 12;
                    int isInit = (int)m.Invoke(m_sorc, init);
                    // Any nonzero result from Init counts as failure, and the helper stays
                    // uninitialized.
                    if (isInit != 0)
                        return;

                    Type[] getptytpe = new Type[1];
                    getptytpe[0] = Type.GetType("System.String");
                    m_MethodGetStrByResourceId = t.GetMethod("GetStrByResourceId", getptytpe);
                    if (m_MethodGetStrByResourceId == null)
                        return;
                    m_init = true;
                }
            }
            catch (Exception ex)
            {
                // Creation and Init errors are logged and swallowed, so callers only ever see
                // IsInit false.
                m_init = false;
                Util.LogException(ex);
            }
        }

        public string GetStrByResourceId(string resid)
        {
            // Exceptions thrown by the COM call itself are not caught here and propagate to the
            // caller.
            if (m_init)
            {
                object[] param = new object[1];
                param[0] = resid;
                string ret = (string)m_MethodGetStrByResourceId.Invoke(m_sorc,param);
                return ret;
            }
            else
                return string.Empty;
        }
    }
}
