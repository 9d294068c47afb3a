// Stand-in for the phone's share sheet, which can't run here: it writes the text and the address
// that would be shared.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string text, string url)
    {
        Console.WriteLine("ShareURL \"" + text + "\" " + url);
    }
}
