/*
 * Heist subtype that adds the number of crew members required.
 */
namespace HeistGame
{
    public class CrewHeist : Heist
    {
        public int CrewMemebersRequired;

        public CrewHeist() { }
    }
}
