/// <summary>
/// The start: does the engine's part.
/// </summary>
public static class Program
{
    static void Main(string[] args)
    {
    }
}
