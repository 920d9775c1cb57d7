// Stand-in for the AutoCAD .NET API (Autodesk.AutoCAD.Runtime and Autodesk.AutoCAD.Colors): command attributes, the plug-in interface, errors, classes and colours.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        Session = 0x200000
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal)
        {
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class CommandClassAttribute : Attribute
    {
        public CommandClassAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class ExtensionApplicationAttribute : Attribute
    {
        public ExtensionApplicationAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>
    /// This stub carries only a message, whereas AutoCAD's exception also exposes an ErrorStatus
    /// value.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class RXObject
    {
        public static RXClass GetClass(Type type)
        {
            return new RXClass(type);
        }
    }

    public class RXClass
    {
        private readonly Type type;

        internal RXClass(Type type)
        {
            this.type = type;
        }

        public bool IsDerivedFrom(RXClass other)
        {
            return other.type.IsAssignableFrom(type);
        }
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock, ByColor, ByAci }

    /// <summary>
    /// The stored method, index and colour parts cannot be read back in this stub, whereas
    /// AutoCAD's Color exposes them through properties such as ColorMethod, ColorIndex, Red, Green
    /// and Blue.
    /// </summary>
    public class Color
    {
        private readonly ColorMethod colorMethod;
        private readonly short colorIndex;
        private readonly byte red, green, blue;

        private Color(ColorMethod colorMethod, short colorIndex, byte red, byte green, byte blue)
        {
            this.colorMethod = colorMethod;
            this.colorIndex = colorIndex;
            this.red = red;
            this.green = green;
            this.blue = blue;
        }

        public static Color FromRgb(byte red, byte green, byte blue)
        {
            return new Color(ColorMethod.ByColor, 0, red, green, blue);
        }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            return new Color(colorMethod, colorIndex, 0, 0, 0);
        }
    }
}
