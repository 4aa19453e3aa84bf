// The start: a headless host that builds the scenes in code and drives frames from typed commands.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
