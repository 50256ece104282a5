/// <summary>
/// The two ways a flight is played: career levels or free flight.
/// </summary>
public enum GameMode
{
    CareerMode,
    FreeFlightMode
}
