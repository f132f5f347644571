/*
 * Declares three void callback delegate types, taking a string, int or bool respectively.
 */
using System;

namespace VideoConverter.DataCollect
{
    public delegate void ABTest_StrCb(String para);
    public delegate void ABTest_IntCb(int para);
    public delegate void ABTest_BoolCb(bool para);
}
