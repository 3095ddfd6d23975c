// Stand-in for the game's record of what a player holds.
public class PlayerHolding
{
    public Item HeldItem;
}
