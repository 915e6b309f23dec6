/// <summary>
/// The game's prices and rates, shared by the service and the fuel station.
/// </summary>
public class consts
{
    // Money per missing hp at the service.
    public static float StoimRemont = 20;
    // Litres a second at the fuel station.
    public static float SpeedZapravki = 5;
    // Money per litre.
    public static float StoimBenzLitr = 10;
}
