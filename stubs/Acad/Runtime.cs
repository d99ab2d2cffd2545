// Stand-in for AutoCAD's runtime namespace: written from the plug-in's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; private set; }
    }

    public enum ErrorStatus { OK = 0, NotApplicable = 3, InvalidInput = 5, KeyNotFound = 52, WasErased = 84, NullObjectId = 91, InvalidIndex = 4, WrongObjectType = 56 }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus status) : base(status.ToString()) { ErrorStatus = status; }
        public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
        public ErrorStatus ErrorStatus { get; private set; }
    }

    public class DisposableWrapper : IDisposable
    {
        public bool IsDisposed { get; private set; }
        public void Dispose() { if (!IsDisposed) { IsDisposed = true; DeleteUnmanagedObject(); } }
        /// <summary>
        /// Empty here, so disposing only sets IsDisposed; in AutoCAD, disposing a wrapper deletes
        /// or closes the native object it wraps.
        /// </summary>
        protected virtual void DeleteUnmanagedObject() { }
        public static bool operator ==(DisposableWrapper a, DisposableWrapper b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b)); }
        public static bool operator !=(DisposableWrapper a, DisposableWrapper b) { return !(a == b); }
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class RXObject : DisposableWrapper
    {
        public static RXClass GetClass(Type type) { return RXClass.For(type); }
        public RXClass GetRXClass() { return RXClass.For(GetType()); }
    }

    /// <summary>The DXF name of a stand-in class, used by selection filters and the drawing file.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DxfNameAttribute : Attribute
    {
        public DxfNameAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class RXClass : RXObject
    {
        static readonly Dictionary<Type, RXClass> classes = new Dictionary<Type, RXClass>();
        RXClass(Type type) { ManagedType = type; }
        public static RXClass For(Type type)
        {
            lock (classes)
            {
                RXClass c;
                if (!classes.TryGetValue(type, out c)) classes[type] = c = new RXClass(type);
                return c;
            }
        }
        public Type ManagedType { get; private set; }
        /// <summary>
        /// The name is AcDb plus the managed type's name, so DBDictionary gives AcDbDBDictionary,
        /// while AutoCAD names that class AcDbDictionary.
        /// </summary>
        public string Name { get { return "AcDb" + ManagedType.Name; } }
        public string DxfName
        {
            get
            {
                var a = ManagedType.GetCustomAttribute<DxfNameAttribute>(false);
                return a != null ? a.Name : ManagedType.Name.ToUpperInvariant();
            }
        }
        public bool IsDerivedFrom(RXClass other) { return other.ManagedType.IsAssignableFrom(ManagedType); }
    }
}
