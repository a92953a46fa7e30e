using System.Collections.Generic;

namespace MeldaLix.ConceptClasses.Container
{
    //+*****************
    //+Summary:
    //+ Singleton that holds the stone catalogue in memory: every calcium silicate stone read from the
    //+ database, and those of them that are marked as favorite
    //+*****************
    public class BasicStoneContainer
    {
        public static BasicStoneContainer Instance { get; } = new BasicStoneContainer();

        private List<CalciumSilicateStone> calciumSilicateStones = new List<CalciumSilicateStone>();
        private List<CalciumSilicateStone> favoriteCalciumSilicateStones = new List<CalciumSilicateStone>();

        private BasicStoneContainer()
        {
        }

        public List<CalciumSilicateStone> getCalciumSilicateStonesContainer()
        {
            return calciumSilicateStones;
        }

        public List<CalciumSilicateStone> getFavoriteCalciumSilicateStonesContainer()
        {
            return favoriteCalciumSilicateStones;
        }

        public void addCalciumSilicateStone(CalciumSilicateStone stone)
        {
            calciumSilicateStones.Add(stone);
            if (stone.isFavorite)
            {
                favoriteCalciumSilicateStones.Add(stone);
            }
        }

        public void clearAllContainers()
        {
            calciumSilicateStones.Clear();
            favoriteCalciumSilicateStones.Clear();
        }
    }
}
