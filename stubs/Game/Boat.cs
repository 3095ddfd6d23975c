// Stand-in for the game's Boat.
public class Boat
{
    public static bool IsDrivingLocally;
}
