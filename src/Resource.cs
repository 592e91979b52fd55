/*
 * A passive unit fixed at its ring position, starting with baseMassEnergy (20) mass and energy;
 * its update is the base no-op.
 */
using System;

namespace Tierrai
{
    class Resource : Unit
    {
        public Resource(int position)
        {
            this.position = position;
            mass = Definitions.baseMassEnergy;
            energy = Definitions.baseMassEnergy;
        }

        public override string ToString()
        {
            return String.Format("[{0:D2}] M:{1} E:{2}", position, mass, energy);
        }
    }
}
