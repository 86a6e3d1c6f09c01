/*
 * Prints MainVersion once, then treats each command-line argument as a configuration name. It
 * reports and skips unknown names. For each found name, it makes that configuration the current
 * one and prints all its public instance properties by reflection.
 */
using System;
using System.Reflection;
using WpfApp.Operation;

namespace WpfApp.Example
{
    /// <summary>
    /// 按名称查找配置，设为当前配置并打印其值
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: dotnet run --project example -- NAME...");
                return;
            }
            Console.WriteLine("MainVersion: " + AppCfg.MainVersion);
            foreach (string name in args)
            {
                AppCfg appcfg = AppCfg.GetAppConfig(name);
                if (appcfg == null)
                {
                    Console.WriteLine("No configuration is named " + name);
                    continue;
                }
                // The printing loop reads values through CurrentAppConfig, so this assignment must
                // come before it.
                AppCfg.CurrentAppConfig = appcfg;
                Console.WriteLine();
                foreach (PropertyInfo property in typeof(AppCfg).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    Console.WriteLine(property.Name + ": " + property.GetValue(AppCfg.CurrentAppConfig));
                }
            }
        }
    }
}
