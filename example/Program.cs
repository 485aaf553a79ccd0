// Example: plays the host's part and no more. It loads ZWBlocks.dll from its own folder, calls
// Initialize, runs the command named on its command line, then Terminate.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ZwSoft.ZwCAD.Runtime;

static class Program
{
    static void Main(string[] args)
    {
        Assembly plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZWBlocks.dll"));
        IExtensionApplication module = (IExtensionApplication)Activator.CreateInstance(
            plugin.GetTypes().First(t => typeof(IExtensionApplication).IsAssignableFrom(t)));
        module.Initialize();
        plugin.GetTypes().SelectMany(t => t.GetMethods())
            .First(m => m.GetCustomAttribute<CommandMethodAttribute>()?.GlobalName == args[0])
            .Invoke(null, null);
        module.Terminate();
    }
}
