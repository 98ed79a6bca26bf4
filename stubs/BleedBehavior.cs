// Stand-in for the screen blood overlay (not the effect): it keeps the amounts that the player's
// health sets; drawing them is a renderer's part and is not rebuilt.
public class BleedBehavior
{
    public static float BloodAmount;
    public static float minBloodAmount;
}
