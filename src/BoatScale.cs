/// <summary>
/// Boat kinds as Simulation._boat_type holds them (BoatValues.boatType): 1 is a sailing boat.
/// </summary>
public enum BoatScale
{
    SailPrefab = 1,
}
