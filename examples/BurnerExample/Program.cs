using System;
using Syromex.Burner;

namespace BurnerExample
{
    /// <summary>
    /// Creates the COM class registered under RemoteMediaBurner.CLSID_RemoteMediaBurner and prints
    /// what it got. A machine without COM, or without the class registered, prints the error.
    /// </summary>
    static class Program
    {
        static int Main()
        {
            Console.WriteLine("CLSID: " + RemoteMediaBurner.CLSID_RemoteMediaBurner);
            try
            {
                object burner = new RemoteMediaBurner();
                Console.WriteLine("Created: " + burner.GetType().FullName);
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Not created: " + ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
        }
    }
}
