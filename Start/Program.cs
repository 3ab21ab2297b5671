// The start: boots the client as Unity would and drives its frames until the game quits, or for
// the number of seconds given as the first argument.
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : float.MaxValue;
        Host.Boot();
        EngineHost.RunUntil(() => Application.QuitRequested, seconds);
        return 0;
    }
}
