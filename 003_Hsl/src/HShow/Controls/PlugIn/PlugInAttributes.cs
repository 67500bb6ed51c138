using System;

namespace HShow.Controls.PlugIn
{
    /// <summary>
    /// The facts a plug-in class states about itself; the host reads each one with
    /// GetCustomAttributes and takes its text through ToString.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class PlugInTextAttribute : Attribute
    {
        private readonly string value;

        protected PlugInTextAttribute(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PlugInNameAttribute : PlugInTextAttribute
    {
        public PlugInNameAttribute(string value) : base(value) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PlugInVersionAttribute : PlugInTextAttribute
    {
        public PlugInVersionAttribute(string value) : base(value) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PlugInDescAttribute : PlugInTextAttribute
    {
        public PlugInDescAttribute(string value) : base(value) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PlugInCertificationKeyAttribute : PlugInTextAttribute
    {
        public PlugInCertificationKeyAttribute(string value) : base(value) { }
    }

    /// <summary>
    /// Thrown while loading a plug-in class that lacks one of the attributes above.
    /// </summary>
    public class PlugInNotValidException : Exception
    {
        public Type PlugInType { get; private set; }

        public PlugInNotValidException(Type type, string message)
            : base(string.Format("{0}: {1}", type.FullName, message))
        {
            PlugInType = type;
        }
    }
}
