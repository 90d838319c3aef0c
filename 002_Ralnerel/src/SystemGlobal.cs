/// <summary>
/// Values the whole app shares. SOLVEREL_S is the season of this app (the package is ...solverel.s2);
/// firstMainLanding is true while the main scene is reached for the first time after start.
/// </summary>
public static class SystemGlobal
{
    public static int SOLVEREL_S = 2;
    public static bool firstMainLanding = false;
}
