using System;
using System.Diagnostics;
using System.IO;
using VideoConverter.DataCollect;
using ZALRELIN.Common;
using ZALRELIN.Configuration;
using ZALRELIN.UI.DataCollectUtil;

namespace ZalrelinExample
{
    /// <summary>
    /// Usage: ZalrelinExample.exe INI. Counts the runs in INI's [Product] section, logs through
    /// Loger to the console and hands a data-collect record to an ABTest callback.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            string path = args.Length > 0 ? args[0] : "example.ini";
            IniConfig conf = new IniConfig(path);
            int runs = conf.ReadInt("Product", "Runs", 0) + 1;
            conf.WriteInt("Product", "Runs", runs);
            Loger.WriteLine("Runs=" + runs + " in " + Path.GetFullPath(path), LogLevel.Error);

            BaseDataInfo info = new BaseDataInfo { ProductName = conf.ReadValue("Product", "Name", "Example"), InstallTime = DateTime.Now };
            ABTest_StrCb report = text => Console.WriteLine(UserDataCategory.ProductInfo + " via " + UserDataCollectMethod.udctNone + ": " + text);
            report(info.ProductName + " installed " + info.InstallTime.ToShortDateString());
        }
    }
}
