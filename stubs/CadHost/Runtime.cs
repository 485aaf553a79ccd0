// Host stand-in: the CAD host's runtime types that the plug-in uses. Utils does nothing here.
using System;

namespace ZwSoft.ZwCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public enum ErrorStatus { CouldNotModifyObjects }
}

namespace ZwSoft.ZwCAD.Internal
{
    public static class Utils
    {
        public static void SetUndoMark(bool start) { }
        public static void SetFocusToDwgView() { }
    }
}
