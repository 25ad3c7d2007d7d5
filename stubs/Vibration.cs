// Stand-in for the phone's vibration plug-in: there is no phone here, so it prints the buzz.
using System;

public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
        Console.WriteLine("the phone vibrates for " + milliseconds + " ms");
    }
}
