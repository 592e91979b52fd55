/*
 * Static simulation settings; nResourcesStart is computed once from arenaSize at class
 * initialization, 1000 / 4 = 250.
 */
namespace Tierrai
{
    class Definitions
    {
        public static int arenaSize = 1000;
        public static int nResourcesStart = arenaSize / 4;
        public static int nEntitiesStart = 1;
        public static int baseMassEnergy = 20;
        public static double pMutateRate = 0.333;
        public static int timerInterval = 10;
    }
}
