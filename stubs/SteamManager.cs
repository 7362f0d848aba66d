// Stand-in for Steamworks.NET's SteamManager script: no Steam client runs here, so Steam is never
// initialised. Not the package.

public class SteamManager
{
    public static bool Initialized
    {
        get { return false; }
    }
}
