/*
 * Reads telemetry settings once from an XML string resource when the singleton is built, and
 * forwards events and exceptions to an Application Insights TelemetryClient. The constructor
 * parses the resource and keeps the QA and production instrumentation keys plus a map from event
 * id to event name. Nothing is sent until a caller passes a non-empty key to
 * SetInstrumentationKey, which turns tracking on. The TrackEvent overloads send only ids found in
 * the map, while TrackException sends whenever tracking is on. The Set and Track methods catch and
 * log their own exceptions through LogWriter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.ApplicationInsights;

namespace Tortaza.SmartOffice.Client.SODI
{
    class ConfigHelper
    {
        /// <summary>
        /// Created when the type is initialized, so any object returned by Instance has already run
        /// its constructor and thus LoadConfig.
        /// </summary>
        private static readonly ConfigHelper _instance = new ConfigHelper();

        private bool _loadsuccess;
        /// <summary>
        /// Stays false until SetInstrumentationKey receives a non-empty key, and every Track method
        /// checks it first.
        /// </summary>
        private bool _useTelemetry;
        private string _instrumentationKeyQA = string.Empty;
        private string _instrumentationKeyProd = string.Empty;

        public static ConfigHelper Instance
        {
            get
            {
                return _instance;
            }
        }

        //prevent direct instantiation
        private ConfigHelper()
        {
            try
            {
                LoadConfig();
            }
            catch (Exception ex) 
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        //This function processes the xml and loads all the settings.
        private void LoadConfig()
        {
            // Once the telemetry section has been found, the guard turns repeat calls into no-ops.
            // A failed parse leaves the flag false.
            if(!_loadsuccess)
            {
                 try
                {
                    System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Parse(Resources.NordaVikResource.config);
                    if (doc != null)
                    {
                        // Only the first telemetry element is used. _loadsuccess is set only when
                        // that element exists, so a resource without it counts as a failed load
                        // even though parsing worked.
                        System.Xml.Linq.XElement nodes = (from element in doc.Descendants("telemetry")
                                                          select element).FirstOrDefault();
                        if (nodes != null)
                        {
                            if (nodes.Descendants("InstrumentationKeyQA").FirstOrDefault() != null)
                            {
                                _instrumentationKeyQA = nodes.Descendants("InstrumentationKeyQA").FirstOrDefault().Value;
                            }
                            if (nodes.Descendants("InstrumentationKeyPROD").FirstOrDefault() != null)
                            {
                                _instrumentationKeyProd = nodes.Descendants("InstrumentationKeyPROD").FirstOrDefault().Value;
                            }

                            System.Xml.Linq.XElement events = (from element in nodes.Descendants("events")
                                                               select element).FirstOrDefault();
                            if (events != null)
                            {
                                // This replaces the empty map from the field initializer. Field
                                // initializers run before the constructor body, so this assignment
                                // survives even though the field is declared further down.
                                _telemetryEventMap = GetTelemetryEventMap(events);
                            }
                            _loadsuccess = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Instance.LogException(ex);
                }
            }           
        }

        public void SetInstrumentationKey(string Key)
        {
            try
            {
                // Null or empty turns tracking off but leaves any key set earlier in place. Any
                // other string turns tracking on.
                _useTelemetry = string.IsNullOrEmpty(Key) ? false : true;
                if (_useTelemetry)
                {
                    // The key goes on the process-wide active configuration, not on this class
                    // alone.
                    Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration.Active.InstrumentationKey = Key;
                }
            }
            catch (Exception ex) 
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        public bool LoadSuccess
        {
            get
            {
                return _loadsuccess;
            }
        }

        public string InstrumentationKeyQA
        {
            get
            {
                return _instrumentationKeyQA;
            }
        }

        public string InstrumentationKeyProd
        {
            get
            {
                return _instrumentationKeyProd;
            }
        }

        //send the custom events map data
        private Dictionary<string, string> _telemetryEventMap = new Dictionary<string, string>();
        /// <summary>
        /// Returns the live dictionary, so callers that change it also change which ids the
        /// TrackEvent overloads accept.
        /// </summary>
        public Dictionary<string, string> TelemetryEventMap
        {
            get
            {
                return _telemetryEventMap;
            }
        }

        /// <summary>
        /// Each child element of events gives one pair. For example, a child with id="INSTALLED"
        /// and text Installed yields map["INSTALLED"] = "Installed". A repeated id keeps the last
        /// text. A child with no id attribute makes Attribute return null and throws, and the catch
        /// then returns the pairs read before it.
        /// </summary>
        private Dictionary<string, string> GetTelemetryEventMap(System.Xml.Linq.XElement xelement)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            try
            {
                System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> elements = xelement.Elements();
                foreach (System.Xml.Linq.XElement element in elements)
                {
                    string key = element.Attribute("id").Value;
                    string value = element.Value;
                    //.....setting value in Dictionary........// 
                    map[key] = value;
                }
            }

            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return map;
        }

        private TelemetryClient _telemetry = new TelemetryClient();

        public void TelemetryFlush()
        {
            _telemetry.Flush();
        }

        public void TrackEvent(string eventID)
        {
            // An empty name makes the next overload send the mapped name for eventID.
            this.TrackEvent(eventID, String.Empty);
        }

        public void TrackEvent(string eventID, string eventName)
        {
            try
            {
                // eventID must be a map key even when eventName is supplied. Unknown ids are
                // dropped without any log entry.
                if (_useTelemetry && _telemetryEventMap.ContainsKey(eventID))
                {
                    // A non-empty eventName overrides the map. With map["X"] = "Setup",
                    // TrackEvent("X", "") sends Setup and TrackEvent("X", "Retry") sends Retry.
                    string eventId = eventName;
                    if (string.IsNullOrEmpty(eventId))
                    {
                        eventId = _telemetryEventMap[eventID];
                    }
                    LogWriter.Instance.LogMessage("Adding telemetry event: " + eventName);

                    _telemetry.TrackEvent(eventId, null, null);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }      
        }

        public void TrackEvent(string eventID, Dictionary<string, string> properties, Dictionary<string, double> measurements)
        {
            try
            {
                if (_useTelemetry && _telemetryEventMap.ContainsKey(eventID))
                {
                    string eventId = _telemetryEventMap[eventID];
                    _telemetry.TrackEvent(eventId, properties, measurements);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        public void TrackEvent(string eventID, string customString, Dictionary<string, string> properties, Dictionary<string, double> measurements)
        {
            try
            {
                if (_useTelemetry && _telemetryEventMap.ContainsKey(eventID))
                {
                    string eventId = _telemetryEventMap[eventID];
                    // Joined with one space: mapped "Setup" plus customString "Done" gives "Setup
                    // Done". A null customString leaves a trailing space.
                    eventId += " " + customString;
                    _telemetry.TrackEvent(eventId, properties, measurements);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            
        }        

        public void TrackException(Exception ex)
        {
            try
            {
                // Unlike the event overloads, exceptions are not filtered by the map; only the
                // enabled flag is checked.
                if (_useTelemetry)
                {
                    _telemetry.TrackException(ex, null, null);
                }
            }
            catch (Exception ex2)
            {

                LogWriter.Instance.LogException(ex2);

            }
        }

        public void TrackException(Exception ex, Dictionary<string, string> properties, Dictionary<string, double> measurements)
        {
            try
            {
                if (_useTelemetry)
                {
                    _telemetry.TrackException(ex, properties, measurements);
                }
            }
            catch (Exception ex2)
            {

                LogWriter.Instance.LogException(ex2);

            }
        }
    }
}
