// The host-side COM objects that Office hands to an add-in and that no stand-in assembly can type,
// because each add-in declares its own copy of the interface (IRibbonControl, IRibbonUI,
// CommandBars...): a transparent proxy that casts to any interface and answers each call from a
// property bag, as Office's own objects would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Examples.OfficeHost
{
    /// <summary>
    /// A host object: properties are kept in a bag (get_X/set_X), events in a delegate list
    /// (add_X/remove_X), named methods are handled by the given functions; Add/Item/Count/Delete
    /// make it a collection of child bags, as CommandBars/CommandBarControls are.
    /// </summary>
    class HostObject : RealProxy, IRemotingTypeInfo
    {
        /// <summary>
        /// Label returned by ToString and checked by the collection logic: only "CommandBars"
        /// creates missing named items, and "CommandBars", "CommandBar" and "CommandBarPopup"
        /// decide what Add creates.
        /// </summary>
        public readonly string Kind;
        /// <summary>
        /// Keys are property names without the get_/set_ prefix and are case-insensitive, so
        /// Set("Caption") answers get_caption as well.
        /// </summary>
        public readonly Dictionary<string, object> Props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A handler here takes precedence over every built-in answer in Invoke, including
        /// get_/set_ and collection calls.
        /// </summary>
        public readonly Dictionary<string, Func<object[], object>> Methods = new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keyed by event name without add_/remove_; each entry is the combined delegate of all
        /// subscribers.
        /// </summary>
        public readonly Dictionary<string, Delegate> Events = new Dictionary<string, Delegate>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Order matters: a numeric Item index is 1-based into this list, so Item(1) is
        /// Children[0].
        /// </summary>
        public readonly List<HostObject> Children = new List<HostObject>();
        /// <summary>
        /// Set by Add and by on-demand creation; Delete removes this object from it and does
        /// nothing when it is null.
        /// </summary>
        public HostObject Parent;
        object proxy;

        /// <summary>
        /// The proxy's apparent type is MarshalByRefObject; casts to the add-in's interfaces
        /// succeed through CanCastTo, and every call through the proxy arrives in Invoke.
        /// </summary>
        public HostObject(string kind) : base(typeof(MarshalByRefObject)) { Kind = kind; }
        /// <summary>
        /// Created once and cached, so every hand-out is the same proxy object and Equals in Invoke
        /// holds between them.
        /// </summary>
        public object Proxy => proxy ?? (proxy = GetTransparentProxy());
        public string TypeName { get; set; }
        /// <summary>Any interface the add-in declares for the object; not the framework's own (dynamic binding, serialization).</summary>
        public bool CanCastTo(Type fromType, object o) => fromType.Assembly != typeof(object).Assembly && fromType.Assembly != typeof(System.Linq.Enumerable).Assembly && fromType.Assembly != typeof(System.Uri).Assembly || fromType == typeof(System.Collections.IEnumerable);

        /// <summary>
        /// Returns this so that set-up calls can be chained.
        /// </summary>
        public HostObject Set(string name, object value) { Props[name] = value; return this; }
        public HostObject On(string name, Func<object[], object> f) { Methods[name] = f; return this; }

        /// <summary>Raises an event the add-in subscribed to (a button's Click), by-ref arguments included.</summary>
        public object[] Raise(string name, params object[] args)
        {
            // The add-in may have subscribed nothing yet; then nothing runs and null is returned.
            if (Events.TryGetValue(name, out var d) && d != null)
            {
                d.DynamicInvoke(args);
                // DynamicInvoke writes by-ref results back into args, so the caller reads them
                // from the returned array.
                return args;
            }
            return null;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            string name = call.MethodName;
            object[] args = call.Args;
            object ret = null;
            try
            {
                // Order of the checks matters: collection names come before the generic get_ rule,
                // so get_Item and get_Count aren't bag lookups; get_Controls returns the object
                // itself, so a bar's Controls.Add adds to that bar's Children; set_ takes the last
                // argument because indexed setters pass the value last; unknown calls get Default
                // of the return type.
                if (Methods.TryGetValue(name, out var f)) ret = f(args);
                else if (name == "GetType") ret = typeof(MarshalByRefObject);
                else if (name == "ToString") ret = Kind;
                else if (name == "GetHashCode") ret = GetHashCode();
                else if (name == "Equals") ret = args[0] != null && RemotingServices.IsTransparentProxy(args[0]) && RemotingServices.GetRealProxy(args[0]) == this;
                else if (name == "get_Controls") ret = Proxy;
                else if (name.StartsWith("add_")) Events[name.Substring(4)] = Delegate.Combine(Events.TryGetValue(name.Substring(4), out var d) ? d : null, (Delegate)args[0]);
                else if (name.StartsWith("remove_")) Events[name.Substring(7)] = Delegate.Remove(Events.TryGetValue(name.Substring(7), out var d) ? d : null, (Delegate)args[0]);
                else if (name == "get_Item" || name == "get_Count" || name == "Add" || name == "Delete" || name == "GetEnumerator" || name == "FindControl") ret = Collection(name, args, method.ReturnType);
                else if (name.StartsWith("get_")) ret = Props.TryGetValue(name.Substring(4), out var v) ? v : Default(method.ReturnType);
                else if (name.StartsWith("set_")) Props[name.Substring(4)] = args[args.Length - 1];
                else ret = Default(method.ReturnType);
            }
            catch (Exception ex)
            {
                // The exception travels back through the proxy and is thrown at the add-in's call
                // site, unwrapped from TargetInvocationException when wrapped.
                return new ReturnMessage(ex is TargetInvocationException t ? t.InnerException : ex, call);
            }
            // Handing back args as out-arguments lets handlers fill by-ref parameters for the
            // caller.
            return new ReturnMessage(ret, args, args.Length, call.LogicalCallContext, call);
        }

        object Collection(string name, object[] args, Type returnType)
        {
            switch (name)
            {
                case "get_Count": return Children.Count;
                // Enumerates a copy of the child proxies, so Delete during a foreach doesn't
                // disturb the loop.
                case "GetEnumerator": return Children.Select(c => c.Proxy).ToList().GetEnumerator();
                case "Delete": Parent?.Children.Remove(this); return null;
                case "FindControl":
                    // Searches every descendant, direct children first and then each child's
                    // subtree, and takes the first whose Tag or Caption equals any string argument
                    // exactly; null when none does.
                    return All().FirstOrDefault(c => args.Any(a => a is string s && (Equals(c.Props.GetValueOrDefault("Tag"), s) || Equals(c.Props.GetValueOrDefault("Caption"), s))))?.Proxy;
                case "Add":
                    // The first argument's string form picks the kind through ChildKind; a string
                    // first argument also becomes the child's Name.
                    var child = new HostObject(ChildKind(args)) { Parent = this };
                    if (args.Length > 0 && args[0] is string n) child.Set("Name", n);
                    Children.Add(child);
                    return child.Proxy;
                default:
                    object index = args.Length > 0 ? args[0] : null;
                    // A string key matches Name or Caption ignoring case; otherwise the index is
                    // 1-based, and a null or 0 index becomes -1 and finds nothing.
                    HostObject found = index is string key
                        ? Children.FirstOrDefault(c => string.Equals(c.Props.GetValueOrDefault("Name") as string, key, StringComparison.OrdinalIgnoreCase) || string.Equals(c.Props.GetValueOrDefault("Caption") as string, key, StringComparison.OrdinalIgnoreCase))
                        : Children.ElementAtOrDefault(Convert.ToInt32(index) - 1);
                    // A CommandBars collection creates a requested bar it lacks: Item("X") on an
                    // empty one adds a CommandBar named X and returns it.
                    if (found == null && index is string missing && Kind == "CommandBars")
                    {
                        found = new HostObject("CommandBar") { Parent = this }.Set("Name", missing);
                        Children.Add(found);
                    }
                    return found?.Proxy ?? throw new ArgumentException("No item " + index + " in " + Kind);
            }
        }

        /// <summary>
        /// Under a bar or popup, a first argument whose string form is "10" makes a CommandBarPopup
        /// and any other makes a CommandBarButton; any other collection makes "Item".
        /// </summary>
        string ChildKind(object[] args) => Kind == "CommandBars" ? "CommandBar" : Kind == "CommandBar" || Kind == "CommandBarPopup" ? (args.Length > 0 && Equals(Convert.ToString(args[0]), "10") ? "CommandBarPopup" : "CommandBarButton") : "Item";

        /// <summary>
        /// Recursive and lazy: all direct children first, then each child's descendants.
        /// </summary>
        public IEnumerable<HostObject> All() => Children.Concat(Children.SelectMany(c => c.All()));

        /// <summary>
        /// Void and reference types give null; value types give their zero value, so an int getter
        /// returns 0 and a bool getter false.
        /// </summary>
        static object Default(Type t) => t == typeof(void) || !t.IsValueType ? null : Activator.CreateInstance(t);
    }

    static class DictionaryExtensions
    {
        /// <summary>
        /// A missing key yields default(TV), null for the object bags above.
        /// </summary>
        public static TV GetValueOrDefault<TK, TV>(this Dictionary<TK, TV> d, TK key) => d.TryGetValue(key, out var v) ? v : default(TV);
    }
}
