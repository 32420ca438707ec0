/// <summary>
/// The player's stock, shared by every scene. A new player can buy a first thruster and fill it.
/// </summary>
public static class DataRepo
{
    public static int scrap = 0;
    public static int money = 100;
    public static int fuel = 1000;
    public static int vodka = 0;
}
