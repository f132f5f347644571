/*
 * Declares a COM import class, so constructing it asks COM to create the coclass registered under
 * this GUID.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;

namespace Syromex.Burner
{
    [ComImport, Guid("DEF255FE-288E-48DE-ADA8-9B60D7ED7A38"), ProgId("Syromex.Burner.RemoteMediaBurner"), ClassInterface(ClassInterfaceType.None)]
    public class RemoteMediaBurner
    {
        /// <summary>
        /// Holds the same GUID as the attribute; keep both identical.
        /// </summary>
        public const string CLSID_RemoteMediaBurner = "DEF255FE-288E-48DE-ADA8-9B60D7ED7A38";
    }
}
